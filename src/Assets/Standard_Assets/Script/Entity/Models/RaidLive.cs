/*
 * Raid live entity built on RaidLiveBase. Its AfterInitialize override adds finish and success
 * flags, the points before the live, and a nested Live entity.
 */
using System.Collections.Generic;
using GameKit;

public class RaidLive : RaidLiveBase
{
	#region ValueKey

	class ValueKey
	{
		public static readonly string IsFinished = "finished?";
		public static readonly string IsFinishedNow = "finished_now?";
		public static readonly string IsSuccess = "success?";
		public static readonly string BeforePt = "before_pt";
		public static readonly string SortedAppealUserPtMap = "sorted_appeal_user_pt_map";
		public static readonly string Live = "live";
	}
	
	#endregion

	#region Enum

	/// <summary>
	/// UnitType starts at 0 with Auto, while UseLPType starts at 1 with One.
	/// </summary>
	public enum UnitType
    {
        Auto = 0,
        Manual,
    }

    public enum UseLPType
    {
        One = 1,
        Two,
        Three,
    }
    #endregion

	#region Public Calss methods

	/// <summary>
	/// Reads only the keys in this class's ValueKey; the flag keys end in a question mark, as in
	/// "finished?".
	/// </summary>
	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		IsFinished = dictionary.Value<bool>(ValueKey.IsFinished);
		IsFinishedNow = dictionary.Value<bool>(ValueKey.IsFinishedNow);
		IsSuccess = dictionary.Value<bool>(ValueKey.IsSuccess);
		BeforePt = dictionary.Value<int>(ValueKey.BeforePt);
		Live = dictionary.ConvertToEntity<Live>(ValueKey.Live);
	}

	#endregion

	#region Properties
	public bool IsFinished
	{
		get;
		private set;
	}

	public bool IsFinishedNow
	{
		get;
		private set;
	}

	public bool IsSuccess
	{
		get;
		private set;
	}

	public int BeforePt
	{
		get;
		private set;
	}

	public Live Live
	{
		get;
		private set;
	}
	#endregion
}
