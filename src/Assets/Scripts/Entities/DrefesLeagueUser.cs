/*
 * Adds points, max points and a unit to a league user, read in AfterInitialize, and loads the
 * league rank icon from Resources.
 */
using System.Collections;
using GameKit;
using UnityEngine;

public class DrefesLeagueUser : DrefesLeagueUserBase
{
	public int Point { get; set; }
	public int MaxPoint { get; set; }
	public Unit Unit { get; set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		Point = dictionary.Value<int>(ValueKey.Point);
		MaxPoint = dictionary.Value<int>(ValueKey.MaxPoint);
		Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
	}

	public Texture2D LoadLeagueRankIconTexture()
	{
		// Uses the inherited LeagueRank, so rank 2 loads
		// "Textures/Drefes/drefes_league_rank_icon2"; Resources.Load returns null when no texture
		// exists at that path.
		return Resources.Load<Texture2D>(string.Format("Textures/Drefes/drefes_league_rank_icon{0}", LeagueRank));
	}

	protected class ValueKey
	{
		public static readonly string Point = "point";
		public static readonly string MaxPoint = "max_point";
		public static readonly string Unit = "unit";
	}
}
