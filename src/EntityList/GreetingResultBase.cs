/*
 * Reads a greeting result from a dictionary. Besides the int id, it carries a separate string
 * unique id, and its paragraphs-by-type map is built as a nested entity through ConvertToEntity.
 * AfterInitialize runs after all five properties are set.
 */
using System;
using System.Collections;
using GameKit;

public class GreetingResultBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string UniqueId = "unique_id";
		public static readonly string TypeIdParagraphsMap = "type_id_paragraphs_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
	}

	public int Id
	{
		get;
		set;
	}

	public string UniqueId
	{
		get;
		set;
	}

	public TypeIdParagraphsMap TypeIdParagraphsMap
	{
		get;
		set;
	}

	public DateTime CreatedAt
	{
		get;
		set;
	}

	public DateTime UpdatedAt
	{
		get;
		set;
	}

	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		UniqueId = dictionary.Value<string>(ValueKey.UniqueId);
		// Only this property goes through ConvertToEntity; the others are plain value conversions.
		TypeIdParagraphsMap = dictionary.ConvertToEntity<TypeIdParagraphsMap>(ValueKey.TypeIdParagraphsMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
