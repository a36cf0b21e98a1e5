/*
 * Maps one user-costume record from a key/value dictionary onto typed properties. Initialize reads
 * each field with the GameKit Value extension under the key strings in ValueKey. It then calls
 * AfterInitialize so that a derived class can read extra data once every property is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserCostumeBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserCostumeBase : IEntity
{
	/// <summary>
	/// Each string is the dictionary key that its like-named property is read from. The table is
	/// protected so that an override of AfterInitialize can look up the same entries.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string CostumeId = "costume_id";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string UserId { get; set; }
	public int CostumeId { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		CostumeId = dictionary.Value<int>(ValueKey.CostumeId);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
