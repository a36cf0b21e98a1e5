/*
 * Maps the top screen response of a separate collaboration event. It fills the shared CollaboEvent
 * and CollaboEventUser entities, a list of CollaboEventPresent entities, a received-today flag and
 * two message strings, all read in AfterInitialize.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboWinterFes2017TopResponse : ServerResponse
{
	public CollaboEvent CollaboEvent { get; private set; }
	public CollaboEventUser CollaboEventUser { get; private set; }
	public List<CollaboEventPresent> CollaboEventPresents { get; private set; }
	/// <summary>
	/// Read from the key received_today with Value&lt;bool&gt;; the property name adds an Is prefix
	/// that the key does not have.
	/// </summary>
	public bool IsReceivedToday { get; private set; }
	public string ReceivedTodayMessage { get; private set; }
	/// <summary>
	/// The two messages are separate strings, one for the received-today case and one for when no
	/// presents are receivable, and choosing between them is left to the caller.
	/// </summary>
	public string NoReceivablePresentsMessage { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		this.CollaboEventPresents = dictionary.ConvertToEntityList<CollaboEventPresent>(ValueKey.CollaboEventPresents);
		this.IsReceivedToday = dictionary.Value<bool>(ValueKey.ReceivedToday);
		this.ReceivedTodayMessage = dictionary.Value<string>(ValueKey.ReceivedTodayMessage);
		this.NoReceivablePresentsMessage = dictionary.Value<string>(ValueKey.NoReceivablePresentsMessage);
	}

	private class ValueKey
	{
		public static readonly string CollaboEvent = "collabo_event";
		public static readonly string CollaboEventUser = "collabo_event_user";
		public static readonly string CollaboEventPresents = "collabo_event_presents";
		public static readonly string ReceivedToday = "received_today";
		public static readonly string ReceivedTodayMessage = "received_today_message";
		public static readonly string NoReceivablePresentsMessage = "no_receivable_presents_message";
	}
}
