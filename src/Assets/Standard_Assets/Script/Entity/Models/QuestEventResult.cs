/*
 * Outcome of a quest event, filled by Initialize from a dictionary. It reads scalar fields, a
 * paragraph list, paragraph lists grouped under integer type ids, story actions, a follow-up
 * QuestEvent, heart and love entities, the result type and the max-love flags. Paragraph building
 * uses the current user's StoryName from Service<UserService>. Initialize ends by calling the
 * virtual AfterInitialize for subclasses.
 */
using System.Collections.Generic;
using GameKit;

public class QuestEventResult : IEntity
{
	#region Enum
	public enum ResultType
	{
		None = 0,
		Bad = 1,
		Good = 2,
		Great = 3,
	}
	#endregion

	#region Value Key
	private class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string UniqueId = "unique_id";
		public static readonly string Paragraphs = "paragraphs";
		public static readonly string TypeIdParagraphsMap = "type_id_paragraphs_map";
		public static readonly string StoryActions = "story_actions";
		public static readonly string NextEvent = "next_event";
		public static readonly string CharacterHeart = "character_heart";
		public static readonly string CharacterLove = "character_love";
		public static readonly string TypeId = "type_id";
		public static readonly string IsMaxCharacterLove = "is_max_character_love";
		public static readonly string IsMaxCharacterLoveNow = "is_max_character_love_now";
	}
	#endregion

	#region IEntity
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		UniqueId = dictionary.Value<string>(ValueKey.UniqueId);
		SetParagraphs(dictionary);
		SetTypeIdParagraphsMap(dictionary);
		StoryActions = dictionary.ConvertToEntityList<QuestStoryAction>(ValueKey.StoryActions);
		NextEvent = dictionary.ConvertToEntity<QuestEvent>(ValueKey.NextEvent);
		CharacterHeart = dictionary.ConvertToEntity<CharacterHeart>(ValueKey.CharacterHeart);
		CharacterLove = dictionary.ConvertToEntity<UserCharacterLove>(ValueKey.CharacterLove);
		// ResultType has None at 0, so an id of zero maps to None.
		Type = (ResultType)dictionary.Value<int>(ValueKey.TypeId);
		IsMaxCharacterLove = dictionary.Value<bool>(ValueKey.IsMaxCharacterLove);
		IsMaxCharacterLoveNow = dictionary.Value<bool>(ValueKey.IsMaxCharacterLoveNow);

		// Runs after every field above is set, so overrides can rely on them.
		AfterInitialize(dictionary);
	}

	protected virtual void AfterInitialize(System.Collections.IDictionary dictionary)
	{
	}
	#endregion

	#region Private Calss methods
	/// <summary>
	/// Works like QuestEvent.SetParagraphs: Paragraphs stays null when the key is absent, and every
	/// element must be an IDictionary.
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

	/// <summary>
	/// For {"2": [a, b]} this stores two StoryParagraphs under TypeIdParagraphsMap[2]. Keys must be
	/// strings that hold integers, and each value must be a list of dictionaries. Keys such as "2"
	/// and "02" both parse to 2, so the second Add throws. The map stays null when the key is
	/// absent.
	/// </summary>
	private void SetTypeIdParagraphsMap(System.Collections.IDictionary dictionary)
	{
		var typeIdParagraphsMapObject = dictionary.Value<System.Collections.IDictionary>(ValueKey.TypeIdParagraphsMap);
		if (typeIdParagraphsMapObject != null)
		{
			TypeIdParagraphsMap = new Dictionary<int, List<Paragraph>>();
			foreach (var key in typeIdParagraphsMapObject.Keys)
			{
				var paragraphs = new List<Paragraph>();
				foreach (System.Collections.IDictionary paragraph in (System.Collections.IList)typeIdParagraphsMapObject[key])
				{
					paragraphs.Add(new StoryParagraph(paragraph, Service<UserService>.SharedInstance.User.StoryName));
				}
				TypeIdParagraphsMap.Add(int.Parse((string)key), paragraphs);
			}
		}
	}
	#endregion


	#region Public Properties
	public int Id
	{
		get;
		private set;
	}
	public string UniqueId
	{
		get;
		private set;
	}
	public List<Paragraph> Paragraphs
	{
		get;
		private set;
	}
	public Dictionary<int, List<Paragraph>> TypeIdParagraphsMap
	{
		get;
		private set;
	}
	public List<QuestStoryAction> StoryActions
	{
		get;
		private set;
	}
	/// <summary>
	/// Unlike the properties above, this one and those below have public setters, so other code can
	/// overwrite them after Initialize.
	/// </summary>
	public QuestEvent NextEvent
	{
		get;
		set;
	}
	public CharacterHeart CharacterHeart
	{
		get;
		set;
	}
	public UserCharacterLove CharacterLove
	{
		get;
		set;
	}
	public ResultType Type
	{
		get;
		set;
	}
	public bool IsMaxCharacterLove
	{
		get;
		set;
	}
	public bool IsMaxCharacterLoveNow
	{
		get;
		set;
	}
	#endregion
}
