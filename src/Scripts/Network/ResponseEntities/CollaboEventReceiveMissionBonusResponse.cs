/*
 * Reads a collaboration event, the user's event record and one event mission from a server
 * response. AfterInitialize copies the three entries without deriving anything.
 */
using System.Collections;
using System.Collections.Generic;

public class CollaboEventReceiveMissionBonusResponse : ServerResponse {
	#region Property

	/// <summary> コラボイベント </summary>
	public CollaboEvent CollaboEvent { get; private set; }

	/// <summary> コラボイベントユーザ </summary>
	public CollaboEventUser CollaboEventUser { get; private set; }

	/// <summary> コラボイベントミッション </summary>
	public CollaboEventMission CollaboEventMission { get; private set; }

	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		// コラボイベント
		this.CollaboEvent			= dictionary.ConvertToEntity<CollaboEvent> (ValueKey.CollaboEvent);
		// コラボイベントユーザ
		this.CollaboEventUser                   = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		// コラボイベントミッション
		this.CollaboEventMission			= dictionary.ConvertToEntity<CollaboEventMission> (ValueKey.CollaboEventMission);
	}
	#region ValueKey

	/// <summary>
	/// The event and user keys are the same as those used by the other collaboration event
	/// responses.
	/// </summary>
	class ValueKey{
		public static readonly string CollaboEvent					= "collabo_event";
		public static readonly string CollaboEventUser				= "collabo_event_user";
		public static readonly string CollaboEventMission			= "collabo_event_mission";
	}

	#endregion
}
