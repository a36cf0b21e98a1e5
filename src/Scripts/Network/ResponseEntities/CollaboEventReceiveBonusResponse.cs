/*
 * Reads a collaboration event, the user's event record and the event's present list from a server
 * response. AfterInitialize copies the three entries without deriving anything.
 */
using System.Collections;
using System.Collections.Generic;

public class CollaboEventReceiveBonusResponse : ServerResponse {
	#region Property

	/// <summary> コラボイベント </summary>
	public CollaboEvent CollaboEvent { get; private set; }

	/// <summary> コラボイベントユーザ </summary>
	public CollaboEventUser CollaboEventUser { get; private set; }

	/// <summary> 一覧情報配列 </summary>
	public List<CollaboEventPresent> CollaboEventPresents { get; private set; }

	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		// コラボイベント
		this.CollaboEvent			= dictionary.ConvertToEntity<CollaboEvent> (ValueKey.CollaboEvent);
        // コラボイベントユーザ
        this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		// 一覧情報
		this.CollaboEventPresents			= dictionary.ConvertToEntityList<CollaboEventPresent> (ValueKey.CollaboEventPresents);
	}
	#region ValueKey

	/// <summary>
	/// The present list uses the same key as CollaboEventPresentsResponse.
	/// </summary>
	class ValueKey{
		public static readonly string CollaboEvent					= "collabo_event";
		public static readonly string CollaboEventUser				= "collabo_event_user";
		public static readonly string CollaboEventPresents			= "collabo_event_presents";
	}

	#endregion
}
