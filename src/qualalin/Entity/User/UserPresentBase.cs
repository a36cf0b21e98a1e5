/*
 * Maps one present entry from a dictionary: its own string id, the owning user id, a content type
 * id with a content id and count, a description and two timestamps. Initialize reads each of these
 * through Value<T> under the keys in ValueKey and finishes with AfterInitialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserPresentBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserPresentBase : IEntity
{
	/// <summary>
	/// Id and UserId use separate keys, so the present's own id is never taken from user_id. The
	/// table is protected for subclasses.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string UserId = "user_id";
		public static readonly string ContentTypeId = "content_type_id";
		public static readonly string ContentId = "content_id";
		public static readonly string ContentsCount = "contents_count";
		public static readonly string Description = "description";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string CreatedAt = "created_at";
	}

	#region Properties

	public string Id { get; set; }
	public string UserId { get; set; }
	/// <summary>
	/// ContentTypeId, ContentId and ContentsCount are read independently; this class does not
	/// combine them or check them against each other.
	/// </summary>
	public int ContentTypeId { get; set; }
	public int ContentId { get; set; }
	public int ContentsCount { get; set; }
	public string Description { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime CreatedAt { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<string>(ValueKey.Id);
		UserId = dictionary.Value<string>(ValueKey.UserId);
		ContentTypeId = dictionary.Value<int>(ValueKey.ContentTypeId);
		ContentId = dictionary.Value<int>(ValueKey.ContentId);
		ContentsCount = dictionary.Value<int>(ValueKey.ContentsCount);
		Description = dictionary.Value<string>(ValueKey.Description);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		// AfterInitialize runs after all eight properties are set.
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
