/*
 * Button state read from a dictionary: whether receiving is allowed, plus the button label and the
 * confirmation text.
 */
using System.Collections.Generic;
using GameKit;

public class ReceiveButtonStatus : IEntity
{
	#region ValueKey
	/// <summary>
	/// Protected so that subclasses can reuse these key names.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string Receivable = "receivable";
		public static readonly string ButtonText = "button_text";
		public static readonly string ConfirmText = "confirm_text";
	}
	#endregion

	#region Public Class Mehtods

	public void Initialize(System.Collections.IDictionary dictionary)
	{
		Receivable = dictionary.Value<bool>(ValueKey.Receivable);
		ButtonText = dictionary.Value<string>(ValueKey.ButtonText);
		ConfirmText = dictionary.Value<string>(ValueKey.ConfirmText);
	}
	#endregion

	#region Properties
	/// <summary>
	/// These properties are set only by Initialize.
	/// </summary>
	public bool Receivable
	{
		get;
		private set;
	}
	public string ButtonText
	{
		get;
		private set;
	}
	public string ConfirmText
	{
		get;
		private set;
	}
	#endregion
}
