/*
 * Collects the server's reply at the end of a quest: progress before and after, experience and
 * produce points earned, bonus jewel counts, the unit, card event summaries, several present
 * lists, growth totals, the next_level_exps integer list and campaign data. AfterInitialize reads
 * each field in turn from the keys in ValueKey. It then calls SetBonusJewelsCountMap, which
 * rebuilds the one field whose server form needs converting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class QuestResultResponse : ServerResponse
{
	public UserCurrentQuest UserCurrentQuest { get; private set; }
	public Quest Quest { get; private set; }
	public UserQuest UserQuest { get; private set; }
	/// <summary>
	/// Unlike the rest of the fields, BeforeUserQuest, MissionPresents and EventPresents have
	/// public setters, so callers can replace them after parsing.
	/// </summary>
	public UserQuest BeforeUserQuest { get; set; }
	public int GotUserExp { get; private set; }
	public int GotProducePoint { get; private set; }
	public int JewelBonusProducePoint { get; private set; }
	/// <summary>
	/// This stays null when the reply has no bonus map; otherwise SetBonusJewelsCountMap builds it.
	/// </summary>
	public Dictionary<Jewel.Type, int> BonusJewelsCountMap { get; private set; }
	public Unit Unit { get; private set; }
	public List<QuestCardEventSummary> CardEventSummaries { get; private set; }
	public List<Present> MissionPresents { get; set;}
	public List<Present> EventPresents { get; set; }
	public GrowthTotalPoint GrowthTotalPoints { get; private set; }
	/// <summary>
	/// These are kept as raw integers through List&lt;int&gt;, not as entities.
	/// </summary>
	public List<int> NextLevelExps { get; private set; }
	public Present ElectionTicket { get; private set; }
	public Character QuestCharacter { get; private set; }
	public string CampaignPresentViewTitle { get; private set; }
	public List<Present> CampaignPresents { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
    {
		UserCurrentQuest = dictionary.ConvertToEntity<UserCurrentQuest>(ValueKey.UserCurrentQuest);
		Quest = dictionary.ConvertToEntity<Quest>(ValueKey.Quest);
		UserQuest = dictionary.ConvertToEntity<UserQuest>(ValueKey.UserQuest);
		BeforeUserQuest = dictionary.ConvertToEntity<UserQuest>(ValueKey.BeforeUserQuest);
		GotUserExp = dictionary.Value<int>(ValueKey.GotUserExp);
		GotProducePoint = dictionary.Value<int>(ValueKey.GotProducePoint);
		JewelBonusProducePoint = dictionary.Value<int>(ValueKey.JewelBonusProducePoint);
		Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
		CardEventSummaries = dictionary.ConvertToEntityList<QuestCardEventSummary>(ValueKey.CardEventSummaries);
		MissionPresents = dictionary.ConvertToEntityList<Present>(ValueKey.MissionPresents);
		EventPresents = dictionary.ConvertToEntityList<Present>(ValueKey.EventPresents);
		GrowthTotalPoints = dictionary.ConvertToEntity<GrowthTotalPoint>(ValueKey.GrowthTotalPoints);
		NextLevelExps = dictionary.List<int>(ValueKey.NextLevelExps);
		ElectionTicket = dictionary.ConvertToEntity<Present>(ValueKey.ElectionTicket);
		QuestCharacter = dictionary.ConvertToEntity<Character>(ValueKey.QuestCharacter);
		CampaignPresentViewTitle = dictionary.Value<string>(ValueKey.CampaignPresentViewTitle);
		CampaignPresents = dictionary.ConvertToEntityList<Present>(ValueKey.CampaignPresents);
		// This call runs after the other reads. It touches only BonusJewelsCountMap, so its place
		// in the sequence does not affect the other fields.
		SetBonusJewelsCountMap(dictionary);
    }
    
    /// <summary>
    /// Converts the server's string-keyed jewel map into a map keyed by Jewel.Type. Each key is
    /// parsed as an integer and cast to the enum; for example, an entry "3": 5 becomes
    /// (Jewel.Type)3 mapped to 5.
    /// </summary>
    private void SetBonusJewelsCountMap(IDictionary dictionary)
    {
	    var beforeMap = dictionary.Dictionary<int>(ValueKey.BonusJewelsCountMap);
	    // When the key is absent, the property is left null instead of becoming an empty map, so
	    // readers must check for null.
	    if(beforeMap != null) {
		    BonusJewelsCountMap = new Dictionary<Jewel.Type, int>();
		    foreach(var pair in beforeMap) {
				// int.Parse throws FormatException on a non-numeric key. Add throws
				// ArgumentException if two keys parse to the same number, such as "1" and "01".
				// Either exception stops the rest of the conversion.
				BonusJewelsCountMap.Add((Jewel.Type)(int.Parse(pair.Key)), pair.Value);
		    }
	    }
    }

    private class ValueKey
    {
        public static readonly string UserCurrentQuest = "user_current_quest";
        public static readonly string Quest = "quest";
        public static readonly string UserQuest = "user_quest";
        public static readonly string BeforeUserQuest = "before_user_quest";
        public static readonly string GotUserExp = "got_user_exp";
        public static readonly string GotProducePoint = "got_produce_point";
        public static readonly string JewelBonusProducePoint = "jewel_bonus_produce_point";
        public static readonly string BonusJewelsCountMap = "bonus_jewels_count_map";
        public static readonly string Unit = "unit";
        public static readonly string CardEventSummaries = "card_event_summaries";
        public static readonly string MissionPresents = "mission_presents";
        public static readonly string EventPresents = "event_presents";
        public static readonly string GrowthTotalPoints = "growth_total_points";
        public static readonly string NextLevelExps = "next_level_exps";
        public static readonly string ElectionTicket = "election_ticket";
	    public static readonly string QuestCharacter = "quest_character";
	    public static readonly string CampaignPresentViewTitle = "campaign_present_view_title";
	    public static readonly string CampaignPresents = "campaign_presents";
    }
}
