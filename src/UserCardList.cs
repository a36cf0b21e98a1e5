/*
 * Sorts a user's card list in place by one of several named orders, each keyed by a localized
 * label. The constructor builds two things: a map from label to comparison, and the list of labels
 * to offer. ChangeSortOrderType records the chosen label and sorts the shared list with that
 * label's comparison. Each method in the nested Comparison class ranks cards by a primary key,
 * then breaks ties through a fixed chain of secondary keys that ends with card id, so cards with
 * distinct ids get a definite order.
 */
using System;
using System.Collections.Generic;

using GameKit;


public class UserCardList
{

	/// <summary>
	/// Labels offered for selection; this list leaves out the drefes and lesson skill orders,
	/// though the comparison map still accepts them.
	/// </summary>
	List<string> initialOrderType;
	/// <summary>
	/// Keys are the localized label strings themselves, so two labels with the same text make the
	/// initializer throw when the map is built.
	/// </summary>
	Dictionary<string, Comparison<UserCard>> comparisons;

    public UserCardList(List<UserCard> userCards)
	{
		// The list is kept by reference, so sorting here reorders the caller's list too.
		UserCards = userCards;
		comparisons = CreateComparisonDictionary();
		initialOrderType = CreateInitialOrderType();
	}
	
	/// <summary>
	/// A fresh copy on each access, so callers can edit it without changing the offered labels.
	/// </summary>
	public List<string> OrderTypes { get { return new List<string>(initialOrderType); } }
	/// <summary>
	/// Null until the first ChangeSortOrderType call.
	/// </summary>
	public string CurrentOrderType { get; private set; }

	Dictionary<string, Comparison<UserCard>> CreateComparisonDictionary()
	{		
		return new Dictionary<string, Comparison<UserCard>> ()
		{
			{ AppLocalization.Dictionary.CardSortRareOrderByDescending, Comparison.ByRareTypeDESC },
			{ AppLocalization.Dictionary.CardSortRareOrder, Comparison.ByRareTypeASC },
			{ AppLocalization.Dictionary.CardSortNewOrderByDescending, Comparison.ByNewDESC },
			{ AppLocalization.Dictionary.CardSortNewOrder, Comparison.ByNewASC },
			{ AppLocalization.Dictionary.CardSortLevelOrderByDescending, Comparison.ByLevelDESC },
			{ AppLocalization.Dictionary.CardSortLevelOrder, Comparison.ByLevelASC },
			{ AppLocalization.Dictionary.CardSortDanceOrderByDescending, Comparison.ByDanceDESC },
			{ AppLocalization.Dictionary.CardSortVocalOrderByDescending, Comparison.ByVocalDESC },
			{ AppLocalization.Dictionary.CardSortPerfOrderByDescending, Comparison.ByPerfDESC },
			{ AppLocalization.Dictionary.CardSortTotalPointOrder, Comparison.ByTotalPointDESC },
			{ AppLocalization.Dictionary.CardSortCardsCountOrder, Comparison.ByCardsCountDESC },
			{ AppLocalization.Dictionary.CardSortRoadProgressOrder, Comparison.ByRoadProgressDESC },
			{ AppLocalization.Dictionary.CardSortCharacterOrder, Comparison.ByCharacterASC },
            { AppLocalization.Dictionary.CardSortDrefesSkillOrder, Comparison.ByDrefesSkillASC },
            { AppLocalization.Dictionary.CardSortLessonSkillOrder, Comparison.ByLessonSkillDESC }
		};
	}

	List<string> CreateInitialOrderType()
	{
		return new List<string> () {
			AppLocalization.Dictionary.CardSortRareOrderByDescending,
			AppLocalization.Dictionary.CardSortRareOrder,
			AppLocalization.Dictionary.CardSortNewOrderByDescending,
			AppLocalization.Dictionary.CardSortNewOrder,
			AppLocalization.Dictionary.CardSortLevelOrderByDescending,
			AppLocalization.Dictionary.CardSortLevelOrder,
			AppLocalization.Dictionary.CardSortDanceOrderByDescending,
			AppLocalization.Dictionary.CardSortVocalOrderByDescending,
			AppLocalization.Dictionary.CardSortPerfOrderByDescending,
			AppLocalization.Dictionary.CardSortTotalPointOrder,
			AppLocalization.Dictionary.CardSortCardsCountOrder,
			AppLocalization.Dictionary.CardSortRoadProgressOrder,
			AppLocalization.Dictionary.CardSortCharacterOrder,
		};
	}

	public List<UserCard> UserCards { get; private set; }

	public List<UserCard> ChangeSortOrderType(string orderType)
	{
		// The label must be a key of the comparison map; otherwise the indexer on the next line
		// throws KeyNotFoundException after this assignment.
		CurrentOrderType = orderType;
		// List.Sort is not stable; the card-id tie-breaker at the end of every comparison keeps
		// the result deterministic for distinct ids.
		UserCards.Sort(comparisons[CurrentOrderType]);
		return UserCards;
	}
		
	/// <summary>
	/// Swapping the arguments reverses a key, so Compare(b, a) sorts it descending. Example for
	/// ByRareTypeDESC: for a with rarity 3 and b with rarity 5, b - a = 2 &gt; 0, so the rarity 5
	/// card comes first.
	/// </summary>
	public static class Comparison
	{
		public static int ByRareTypeDESC(UserCard a, UserCard b)
		{
			int ret = CompareByRareType(b, a);
			if (ret == 0) ret = CompareByLevel(b, a);
			// Idol type ascends while rarity, level and total point descend; card id ascends last.
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareByTotalPoint(b, a);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByRareTypeASC(UserCard a, UserCard b)
		{
			int ret = CompareByRareType(a, b);
			// Only rarity is flipped; the tie-breakers match ByRareTypeDESC, so level still
			// descends.
			if (ret == 0) ret = CompareByLevel(b, a);
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareByTotalPoint(b, a);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByNewDESC(UserCard a, UserCard b)
		{
			// The reversed CreatedAt comparison puts larger values first.
			int ret = CompareByCreatedAt(b, a);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByNewASC(UserCard a, UserCard b)
		{
			int ret = CompareByCreatedAt(a, b);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByLevelDESC(UserCard a, UserCard b)
		{
			int ret = CompareByLevel(b, a);
			if (ret == 0) ret = CompareByRareType(b, a);
			// In this chain idol type descends, because its arguments are swapped.
			if (ret == 0) ret = CompareByIdolType(b, a);
			if (ret == 0) ret = CompareByTotalPoint(b, a);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByLevelASC(UserCard a, UserCard b)
		{
			int ret = CompareByLevel(a, b);
			if (ret == 0) ret = CompareByRareType(b, a);
			// Level ascends, but ties still put higher rarity first.
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareByTotalPoint(b, a);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByTotalPointDESC(UserCard a, UserCard b)
		{
			// The primary key is Dance + Vocal + Perf; for example 100+80+70 = 250 ranks ahead of
			// 240.
			int ret = CompareByTotalPoint(b, a);
			if (ret == 0) ret = CompareByRareType(b, a);
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByCardsCountDESC(UserCard a, UserCard b)
		{
			// Higher CardsCount first, then rarity and level descending, then idol type and id
			// ascending.
			int ret = CompareByCardsCount(b, a);
			if (ret == 0) ret = CompareByRareType(b, a);
			if (ret == 0) ret = CompareByLevel(b, a);
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByRoadProgressDESC(UserCard a, UserCard b)
		{
			int ret = CompareByRoadProgress(b, a);
			if (ret == 0) ret = CompareByRareType(b, a);
			if (ret == 0) ret = CompareByLevel(b, a);
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByCharacterASC(UserCard a, UserCard b)
		{
			// Character id ascends, which groups each character's cards together, with rarer and
			// higher-level cards first within a group.
			int ret = CompareByCharacter(a, b);
			if (ret == 0) ret = CompareByRareType(b, a);
			if (ret == 0) ret = CompareByLevel(b, a);
			if (ret == 0) ret = CompareByIdolType(a, b);
            if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

        public static int ByLessonSkillDESC(UserCard a, UserCard b)
        {
			// Higher lesson skill OrderNum comes first; every card needs a non-null LessonSkill.
			int ret = CompareByLessonSkillOrderNum(b, a);
            if (ret == 0) ret = CompareByRareType(b, a);
            if (ret == 0) ret = CompareByIdolType(a, b);
            if (ret == 0) ret = CompareById(a, b);
            return ret;
        }

        public static int ByDrefesSkillASC(UserCard a, UserCard b)
        {
            // Drefes skill type ascends; within a type the higher effect rate comes first. Every
            // card needs a non-null DrefesSkill.
            int ret = CompareByDrefesSkillType(a, b);
			if (ret == 0) ret = CompareByDrefesSkillEffectRate(b, a);
            if (ret == 0) ret = CompareByRareType(b, a);
            if (ret == 0) ret = CompareByIdolType(a, b);
            if (ret == 0) ret = CompareById(a, b);
            return ret;
        }

		public static int ByVocalDESC(UserCard a, UserCard b)
		{
			// The three stat orders share one tie-break chain: rarity descending, idol type
			// ascending, then card id ascending.
			int ret = CompareByVocal(b, a);
			if (ret == 0) ret = CompareByRareType(b, a);
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByDanceDESC(UserCard a, UserCard b)
		{
			int ret = CompareByDance(b, a);
			if (ret == 0) ret = CompareByRareType(b, a);
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

		public static int ByPerfDESC(UserCard a, UserCard b)
		{
			int ret = CompareByPerf(b, a);
			if (ret == 0) ret = CompareByRareType(b, a);
			if (ret == 0) ret = CompareByIdolType(a, b);
			if (ret == 0) ret = CompareById(a, b);
			return ret;
		}

        static int CompareById(UserCard a, UserCard b)
        {
            // These comparers return the raw difference, and only its sign matters to Sort: ids 10
            // and 7 give 3, so 7 comes first.
            return a.CardId - b.CardId;
        }

		static int CompareByCreatedAt(UserCard a, UserCard b)
		{
			return a.CreatedAt.CompareTo(b.CreatedAt);
		}

		static int CompareByRareType(UserCard a, UserCard b)
		{
			return a.RareTypeId - b.RareTypeId;
		}

		static int CompareByLevel(UserCard a, UserCard b)
		{
			return a.Level - b.Level;
		}

		static int CompareByIdolType(UserCard a, UserCard b)
		{
			return a.IdolTypeId - b.IdolTypeId;
		}

		static int CompareByTotalPoint(UserCard a, UserCard b)
		{
            // Sums are compared, not the single stats, so 90+90+60 and 80+80+80 tie at 240.
            return (a.Dance + a.Vocal + a.Perf) - (b.Dance + b.Vocal + b.Perf);
		}

		static int CompareByDance(UserCard a, UserCard b)
		{
			return a.Dance - b.Dance;
		}

		static int CompareByVocal(UserCard a, UserCard b)
		{
			return a.Vocal - b.Vocal;
		}

		static int CompareByPerf(UserCard a, UserCard b)
		{
			return a.Perf - b.Perf;
		}

		static int CompareByCardsCount(UserCard a, UserCard b)
		{
			return a.CardsCount - b.CardsCount;
		}

		static int CompareByRoadProgress(UserCard a, UserCard b)
		{
			return a.RoadProgress - b.RoadProgress;
		}

		static int CompareByCharacter(UserCard a, UserCard b)
		{
			return a.CharacterId - b.CharacterId;
		}

		static int CompareByLessonSkillOrderNum(UserCard a, UserCard b)
		{
			return a.LessonSkill.OrderNum - b.LessonSkill.OrderNum;
		}

        static int CompareByDrefesSkillType(UserCard a, UserCard b)
        {
            return a.DrefesSkill.TypeId - b.DrefesSkill.TypeId;
        }

		static int CompareByDrefesSkillEffectRate(UserCard a, UserCard b)
		{
			return a.DrefesSkill.EffectRate.CompareTo(b.DrefesSkill.EffectRate);
		}
	}
}
