/*
 * Holds one page of quest categories, the player's per-category records and the paging data for
 * the list, each set once through private setters.
 */
using System.Collections;
using System.Collections.Generic;

public class QuestCategoryListResponse : ServerResponse
{
	public List<QuestCategory> QuestCategories { get; private set; }
	public List<UserQuestCategory> UserQuestCategories { get; private set; }
	public Pagination Pagination { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
    {
		QuestCategories = dictionary.ConvertToEntityList<QuestCategory>(ValueKey.QuestCategories);
		// This is kept as a separate list, and nothing here pairs each user record with its
		// category.
		UserQuestCategories = dictionary.ConvertToEntityList<UserQuestCategory>(ValueKey.UserQuestCategories);
		Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.Pagination);
    }
    
    private class ValueKey
    {
        public static readonly string QuestCategories = "quest_categories";
        public static readonly string UserQuestCategories = "user_quest_categories";
        /// <summary>
        /// The pagination sits under a category-specific server field, so the property name and the
        /// key string differ.
        /// </summary>
        public static readonly string Pagination = "quest_category_pagination";
    }
}
