/*
 * Story event entity that Initialize fills from a dictionary. Paragraphs and choice texts are
 * personalized with the current user's StoryName from Service<UserService>, so the user service
 * must already hold a user. After all base fields are set, Initialize calls the virtual
 * AfterInitialize so subclasses can read extra keys. GetIconSpriteName maps an IconType to a
 * sprite name, and StokeEventChoiceValue parses a JSON string holding a touch position, a
 * threshold and a motion name.
 */
using System.Collections.Generic;
using GameKit;
using MiniJSON;

public class QuestEvent : IEntity
{
	#region Enum
	public enum EventCategory
	{
		Card = 1,
		Character = 2,
	}
	public enum EventType
	{
		Normal = 1, 
		Touch = 2,
		Stroke = 3,
	}
	public enum IconType
	{
		Blank = 1,
		NormalMono,
		Normal,
		RareMono,
		Rare,
	}
	public enum EventTouchPosition
	{
		Hair = 1,
		Face,
		Chest,
		Stomach,
		RightArm,
		LeftArm,
		Mademoiselle,
	}
	#endregion

	#region Value Key
	private static class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string EventCategoryId = "event_category_id";
		public static readonly string TypeId = "type_id";
		public static readonly string Paragraphs = "paragraphs";
		public static readonly string ChoicesMap = "choices_map";
		public static readonly string Summary = "summary";
		public static readonly string Num = "num";
		public static readonly string CharacterId = "character_id";
		public static readonly string HappenRatio = "happen_ratio";
		public static readonly string Name = "name";
	}
	#endregion

	#region IEntity
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		Category = (EventCategory)dictionary.Value<int>(ValueKey.EventCategoryId);
		Type = (EventType)dictionary.Value<int>(ValueKey.TypeId);
		SetParagraphs(dictionary);
        // The keys are copied into a list first, because assigning through the indexer while
        // enumerating ChoicesMap.Keys would invalidate the enumerator and throw.
        this.ChoicesMap = dictionary.Dictionary<string>(ValueKey.ChoicesMap);
        var keys = new List<string>(this.ChoicesMap.Keys);
        foreach (var key in keys)
        {
			// When StoryName is null, each choice text keeps the placeholder unchanged.
			if (Service<UserService>.SharedInstance.User.StoryName != null)
				this.ChoicesMap[key] = this.ChoicesMap[key].Replace(UserStorySetting.UserNamePlaceHolder, Service<UserService>.SharedInstance.User.StoryName);
        }
		Summary = dictionary.ConvertToEntity<QuestCardEventSummary>(ValueKey.Summary);
		Num = dictionary.Value<int>(ValueKey.Num);
		CharacterId = dictionary.Value<int>(ValueKey.CharacterId);
		// Read as an int here, while QuestCardEventSummary reads happen_ratio as a float.
		HappenRatio = dictionary.Value<int>(ValueKey.HappenRatio);
		Name = dictionary.Value<string>(ValueKey.Name);

		// Called last, so overrides see every property already set.
		AfterInitialize(dictionary);
	}

	/// <summary>
	/// A no-op hook that subclasses can override to read extra keys.
	/// </summary>
	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{

	}
	#endregion

	#region Private Calss methods
	/// <summary>
	/// Wraps each list element in a StoryParagraph that carries the user's StoryName. Every element
	/// must be an IDictionary, or the foreach cast throws. Paragraphs stays null when the key is
	/// absent.
	/// </summary>
	private void SetParagraphs(System.Collections.IDictionary dictionary)
	{
		var paragraphObject = dictionary.Value<System.Collections.IList>(ValueKey.Paragraphs);
		if (paragraphObject != null)
		{
			Paragraphs = new List<Paragraph>();
			foreach (System.Collections.IDictionary item in paragraphObject)
			{
				Paragraphs.Add(new StoryParagraph(item, Service<UserService>.SharedInstance.User.StoryName));
			}
		}
	}
	#endregion

	#region Public Class Methods
	/// <summary>
	/// Any value outside the enum falls through to the same hidden-ribbon sprite as Blank.
	/// </summary>
	public static string GetIconSpriteName(IconType iconType)
	{
		switch (iconType)
		{
			case IconType.Blank:
				return "icon_eventlRibbon_hide";
			case IconType.NormalMono:
				return "icon_eventlRibbon_normal_mono";
			case IconType.Normal:
				return "icon_eventlRibbon_normal";
			case IconType.RareMono:
				return "icon_eventlRibbon_special_mono";
			case IconType.Rare:
				return "icon_eventlRibbon_special";
		}
		return "icon_eventlRibbon_hide";
	}
	#endregion

	#region Public Properties
	public int Id
	{
		get;
		private set;
	}
	public EventCategory Category
	{
		get;
		private set;
	}
	public EventType Type
	{
		get;
		private set;
	}
	public List<Paragraph> Paragraphs
	{
		get;
		private set;
	}
	public Dictionary<string, string> ChoicesMap
	{
		get;
		private set;
	}
	public QuestCardEventSummary Summary
	{
		get;
		private set;
	}
	public int Num
	{
		get;
		private set;
	}
	public int CharacterId
	{
		get;
		private set;
	}
	public int HappenRatio
	{
		get;
		private set;
	}

	public bool IsCardEvent
	{
		get
		{
			return Category == EventCategory.Card;
		}
	}
	public bool IsCharacterEvent
	{
		get
		{
			return Category == EventCategory.Character;
		}
	}

	public string Name
	{
		get;
		private set;
	}
	#endregion

	#region Sub Classes
	/// <summary>
	/// Callers build this from a JSON string, not through Initialize, and its properties are set
	/// only in the constructor.
	/// </summary>
	public class StokeEventChoiceValue
	{
		#region Public Properties
		public string TouchPositionTypeId
		{
			get;
			private set;
		}
		public int Threshold
		{
			get;
			private set;
		}
		public string MotionName
		{
			get;
			private set;
		}
		#endregion

		#region Public Class Methods
		public StokeEventChoiceValue(string json)
		{
			// The JSON must be an object; an array or a scalar fails this cast.
			var dictionary = (System.Collections.IDictionary)Json.Deserialize(json);
			TouchPositionTypeId = dictionary.Value<string>(ValueKey.TouchPositionTypeId);
			Threshold = dictionary.Value<int>(ValueKey.Threshold);
			MotionName = dictionary.Value<string>(ValueKey.MotionName);
		}
		#endregion

		#region Value Keys
		/// <summary>
		/// Inside this class, ValueKey refers to this nested type and hides QuestEvent.ValueKey.
		/// </summary>
		private class ValueKey
		{
			public static readonly string TouchPositionTypeId = "touch_position_type_id";
			public static readonly string Threshold = "threshold";
			public static readonly string MotionName = "motion_name";
		}
		#endregion
	}
    #endregion
}
