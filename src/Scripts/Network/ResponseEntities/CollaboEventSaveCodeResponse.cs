/*
 * Reads a collaboration event and the user's event record from a server response and copies both
 * entries as they are read.
 */
using System.Collections;
using System.Collections.Generic;

public class CollaboEventSaveCodeResponse : ServerResponse {
	#region Property

	public CollaboEvent CollaboEvent { get; private set; }

	public CollaboEventUser CollaboEventUser { get; private set; }
	#endregion
	
	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
	}
	
	#region ValueKey
	
	/// <summary>
	/// Key names match those of the other collaboration event responses.
	/// </summary>
	class ValueKey{
		public static readonly string CollaboEvent					= "collabo_event";
		public static readonly string CollaboEventUser				= "collabo_event_user";
	}
	
	#endregion
}
