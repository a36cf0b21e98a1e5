/*
 * Holds one entry of a shooting-game stage timeline, filled field by field from a dictionary using
 * the string keys in the nested ValueKey class. Initialize copies each value by its key.
 * MaxMovementIndex is derived from the movement-name list that Initialize sets, so it only works
 * after Initialize has run.
 */
using System.Collections.Generic;
using GameKit;

public class ShootingGameStageThing : IEntity
{
  public int Id { get; set; }
  public float TimelinePosition { get; set; }
  public int ShipId { get; set; }
  public int WeaponId { get; set; }
  public List<string> MovementNames { get; set; }
  public bool MovementLoop { get; set; }
  public float X { get; set; }
  public float Y { get; set; }
  public int Point { get; set; }
  public int DropItemId { get; set; }
  public bool IsBoss { get; set; }
  public float InvincibleTime { get; set; }
  public string Bgm { get; set; }
  public string PlayerVoice { get; set; }
  /// <summary>
  /// Last valid index into MovementNames: three names give 2 and an empty list gives -1. It reads
  /// the list directly, so it throws if MovementNames was never set.
  /// </summary>
  public int MaxMovementIndex
  {
    get { return MovementNames.Count - 1; }
  }

  public void Initialize(System.Collections.IDictionary dictionary)
  {
    Id = dictionary.Value<int>(ValueKey.Id);
    TimelinePosition = dictionary.Value<float>(ValueKey.TimelinePosition);
    ShipId = dictionary.Value<int>(ValueKey.ShipId);
    WeaponId = dictionary.Value<int>(ValueKey.WeaponId);
    // The movement names come as a list under one key, read with List rather than Value.
    MovementNames = dictionary.List<string>(ValueKey.MovementNames);
    MovementLoop = dictionary.Value<bool>(ValueKey.MovementLoop);
    X = dictionary.Value<float>(ValueKey.X);
    Y = dictionary.Value<float>(ValueKey.Y);
    Point = dictionary.Value<int>(ValueKey.Point);
    DropItemId = dictionary.Value<int>(ValueKey.DropItemId);
    IsBoss = dictionary.Value<bool>(ValueKey.IsBoss);
    InvincibleTime = dictionary.Value<float>(ValueKey.InvincibleTime);
    Bgm = dictionary.Value<string>(ValueKey.Bgm);
    PlayerVoice = dictionary.Value<string>(ValueKey.PlayerVoice);
  }

  /// <summary>
  /// The keys are protected, so derived classes can reuse them. IsBoss is read from the key boss,
  /// not from a key spelled like the property.
  /// </summary>
  protected class ValueKey
  {
    public static readonly string Id = "id";
    public static readonly string TimelinePosition = "timeline_position";
    public static readonly string ShipId = "ship_id";
    public static readonly string WeaponId = "weapon_id";
    public static readonly string MovementNames = "movement_names";
    public static readonly string MovementLoop = "movement_loop";
    public static readonly string X = "x";
    public static readonly string Y = "y";
    public static readonly string Point = "point";
    public static readonly string DropItemId = "drop_item_id";
    public static readonly string IsBoss = "boss";
    public static readonly string InvincibleTime = "invincible_time";
    public static readonly string Bgm = "bgm";
    public static readonly string PlayerVoice = "player_voice";
  }
}
