/*
 * Holds notice counts per type. Initialize replaces NoticeMap with a fresh map holding only the
 * "love" count, then calls the virtual AfterInitialize hook.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class UserCharacterNotice : IEntity
{
	public enum Type
	{
		Love
	}

	protected class ValueKey
	{
		public static readonly string Love = "love";
	}

	public Dictionary<Type, int> NoticeMap { get; set; }

	/// <summary>
	/// Sums every count in the map, so NoticeMap must be set by Initialize first.
	/// </summary>
	public int NoticeCount => NoticeMap.Values.Sum();

	public void Initialize(IDictionary dictionary)
	{
		NoticeMap = new Dictionary<Type, int>();
		NoticeMap.Add(Type.Love, dictionary.Value<int>(ValueKey.Love));
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
