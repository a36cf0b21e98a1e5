/*
 * Describes one bullet by its body texture asset code, scale, position, direction, thrust and
 * delay. Initialize reads all of these from a dictionary under snake_case keys. Every value except
 * the texture code is a float. Each Initialize call overwrites all eight properties.
 */
using System.Collections;
using UnityEngine;

public class ShootingGameBullet : IEntity
{
	/// <summary>
	/// Key names must match the dictionary's field names exactly; the nested class is protected, so
	/// subclasses can reuse the keys.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string BodyTextureAssetCode = "body_texture_asset_code";
		public static readonly string Scale = "scale";
		public static readonly string PositionX = "position_x";
		public static readonly string PositionY = "position_y";
		public static readonly string DirectionX = "direction_x";
		public static readonly string DirectionY = "direction_y";
		public static readonly string Thrust = "thrust";
		public static readonly string Delay = "delay";
	};

	public string BodyTextureAssetCode { get; set; }

	public float Scale { get; set; }

	public float PositionX { get; set; }

	public float PositionY { get; set; }

	public float DirectionX { get; set; }

	public float DirectionY { get; set; }

	public float Thrust { get; set; }

	public float Delay { get; set; }

	public void Initialize(IDictionary dictionary)
	{
		BodyTextureAssetCode = dictionary.Value<string>(ValueKey.BodyTextureAssetCode);
		Scale = dictionary.Value<float>(ValueKey.Scale);
		PositionX = dictionary.Value<float>(ValueKey.PositionX);
		PositionY = dictionary.Value<float>(ValueKey.PositionY);
		DirectionX = dictionary.Value<float>(ValueKey.DirectionX);
		DirectionY = dictionary.Value<float>(ValueKey.DirectionY);
		Thrust = dictionary.Value<float>(ValueKey.Thrust);
		Delay = dictionary.Value<float>(ValueKey.Delay);
	}
}
