/*
 * Holds two management flags for a card. It implements IEntity, so a caller fills it by passing a
 * keyed dictionary to Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;


public class CardManagementInfo : IEntity
{

	public bool InManagement { get; set; }

	public bool InLockedManagement { get; set; }

	public void Initialize(IDictionary dictionary)
	{
		this.InManagement = dictionary.Value<bool>(ValueKey.InManagement);
		this.InLockedManagement = dictionary.Value<bool>(ValueKey.InLockedManagement);
	}

	/// <summary>
	/// Holds the dictionary key strings that Initialize reads.
	/// </summary>
	protected class ValueKey
	{
		public static readonly String InManagement = "in_management";
		public static readonly String InLockedManagement = "in_locked_management";
	}
}
