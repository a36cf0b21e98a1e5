/*
 * Fills an item record from a dictionary. Text fields, a usable flag, a sort number, a began/ended
 * window, a type id, a type model id and a suffix are each read by their ValueKey string, while
 * the asset map is built as a nested entity. AfterInitialize runs last, so a subclass sees every
 * one of these values already set.
 */
using System;
using System.Collections;
using GameKit;

public class ItemBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string Name = "name";
		public static readonly string Description = "description";
		public static readonly string Usable = "usable";
		public static readonly string OrderNum = "order_num";
		public static readonly string BeganAt = "began_at";
		public static readonly string EndedAt = "ended_at";
		public static readonly string AssetCodeMap = "asset_code_map";
		public static readonly string CreatedAt = "created_at";
		public static readonly string UpdatedAt = "updated_at";
		public static readonly string TypeId = "type_id";
		public static readonly string TypeModelId = "type_model_id";
		/// <summary>
		/// TypeId, TypeModelId and Suffix sit after the timestamps here and are read in that same
		/// position in Initialize.
		/// </summary>
		public static readonly string Suffix = "suffix";
	}

	public int Id
	{
		get;
		set;
	}

	public string Name
	{
		get;
		set;
	}

	public string Description
	{
		get;
		set;
	}

	public bool Usable
	{
		get;
		set;
	}

	public int OrderNum
	{
		get;
		set;
	}

	public DateTime BeganAt
	{
		get;
		set;
	}

	public DateTime EndedAt
	{
		get;
		set;
	}

	public AssetCodeMap AssetCodeMap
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

	public int TypeId
	{
		get;
		set;
	}

	public int TypeModelId
	{
		get;
		set;
	}

	public string Suffix
	{
		get;
		set;
	}

	public void Initialize(IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Name = dictionary.Value<string>(ValueKey.Name);
		Description = dictionary.Value<string>(ValueKey.Description);
		// This is the only field in the record converted to bool; the other non-text, non-date
		// fields are ints.
		Usable = dictionary.Value<bool>(ValueKey.Usable);
		// The order number is stored as given, and this class does no sorting by it.
		OrderNum = dictionary.Value<int>(ValueKey.OrderNum);
		BeganAt = dictionary.Value<DateTime>(ValueKey.BeganAt);
		EndedAt = dictionary.Value<DateTime>(ValueKey.EndedAt);
		AssetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
		CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
		UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
		TypeId = dictionary.Value<int>(ValueKey.TypeId);
		TypeModelId = dictionary.Value<int>(ValueKey.TypeModelId);
		Suffix = dictionary.Value<string>(ValueKey.Suffix);
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(IDictionary dictionary)
	{
	}
}
