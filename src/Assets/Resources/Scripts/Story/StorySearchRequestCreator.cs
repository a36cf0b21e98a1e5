/*
 * Holds the story search filters (kind, season, cast ids, unread-only) together with a cached
 * character map and asset dictionary. Initialize restores them from a ControllerParameter, and
 * CreateControllerParameter writes them back, so the state can be carried between controllers.
 * ShowFilteringView fetches the character list when either cache is empty. It then opens
 * FilteringView preselected from the current filters. On confirm, UpdateParameterBy rebuilds the
 * filters and onRequest receives a fresh parameter. CreateRequest turns the same filters into the
 * server search request.
 */
using System.Collections.Generic;

public class StorySearchRequestCreator : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// These keys are shared by Initialize and CreateControllerParameter, so a key and the type
    /// stored under it must match in both places.
    /// </summary>
    public static class ParameterKey
    {
        public static readonly string SearchType = "SearchType";
        public static readonly string SearchSeasonType = "SearchSeasonType";
        public static readonly string CharacterIds = "CharacterIds";
        public static readonly string UnreadOnly = "UnreadOnly";
        public static readonly string CharacterMap = "CharacterMap";
        public static readonly string Assets = "Assets";
    }

    /// <summary>
    /// A null filter means nothing has been chosen for it. After a confirm in the filtering view,
    /// searchType and searchSeasonType are set to All instead of null.
    /// </summary>
    private System.Nullable<Story.SearchType> searchType = null;
    private System.Nullable<Story.SearchSeasonType> searchSeasonType = null;
    private List<int> characterIds = null;
    private System.Nullable<bool> unreadOnly = null;
    private System.Action<GameKit.ControllerParameter> onRequest;

    private Dictionary<int, CharacterForList> characterMap = null;
    private Dictionary<string, Asset> assetDictionary = null;

    /// <summary>
    /// These values must equal the Index given to the kind and season options in
    /// CreateFilteringOptions, which is 1 and 2. Both selection maps dispatch on them to tell those
    /// two TextTagOne options apart.
    /// </summary>
    private enum FilteringTextTagIndex
    {
        SearchType = 1,
        SearchSeasonType = 2
    }

    /// <summary>
    /// The segment ids match the keys 0 and 1 of the unread option's SegmentTextMap.
    /// </summary>
    private enum FilterUnread
    {
        NotOnly = 0,
        Only = 1
    }

    /// <summary>
    /// With a null parameter every filter and cache stays null, but onRequest is still stored.
    /// </summary>
    public void Initialize(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.ControllerParameter> onRequest)
    {
        if (controllerParameter != null)
        {
            searchType = controllerParameter.GetValue<System.Nullable<Story.SearchType>>(ParameterKey.SearchType);
            searchSeasonType = controllerParameter.GetValue<System.Nullable<Story.SearchSeasonType>>(ParameterKey.SearchSeasonType);
            characterIds = controllerParameter.GetValue<List<int>>(ParameterKey.CharacterIds);
            unreadOnly = controllerParameter.GetValue<System.Nullable<bool>>(ParameterKey.UnreadOnly);
            characterMap = controllerParameter.GetValue<Dictionary<int, CharacterForList>>(ParameterKey.CharacterMap);
            assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.Assets);
        }
        this.onRequest = onRequest;
    }

    public void ShowFilteringView()
    {
        // A missing or empty cache triggers a fetch of the character list with icon assets. Both
        // caches are then replaced from the response before the view opens.
        if (DictionaryUtil.IsNullOrEmpty(characterMap) || DictionaryUtil.IsNullOrEmpty(assetDictionary))
        {
            var request = new CharacterForListsRequest();
            request.AssetTypes = new List<CharacterForList.AssetType>
            {
                CharacterForList.AssetType.CharacterIcon,
                CharacterForList.AssetType.CharacterUnitIcon
            };
            this.ParentController().CommunicateServer(request, (_response) =>
            {
                var response = _response as CharacterForListsResponse;
                // Dictionary.Add throws on a repeated key, so the response's character ids must be
                // unique.
                characterMap = new Dictionary<int, CharacterForList>();
                foreach (var characterForList in response.CharacterForLists)
                {
                    characterMap.Add(characterForList.Id, characterForList);
                }
                assetDictionary = response.AssetDictionary;
                SetupFilteringView();
            });
        }
        else
        {
            SetupFilteringView();
        }
    }

    private void SetupFilteringView()
    {
        var options = CreateFilteringOptions();
        var initSelectedMap = CreateSelectedMap(options);

        // The callback runs with the user's selection. The filters are replaced first, so the
        // parameter passed to onRequest reflects the new choice.
        var filteringView = this.ParentController().PresentModalView<FilteringView>(FilteringView.Prefab, isTween: true);
        filteringView.Initialize(options, initSelectedMap, assetDictionary, (selectedMap) =>
        {
            UpdateParameterBy(selectedMap);
            if (onRequest != null)
            {
                onRequest(CreateControllerParameter());
            }
        });
    }

    /// <summary>
    /// Builds four options in order: unread (segmented), kind, season and cast. Only the kind and
    /// season options get an Index, because both share the TextTagOne type.
    /// </summary>
    private List<FilteringOption> CreateFilteringOptions()
    {
        List<FilteringOption> result = new List<FilteringOption>();

        var option = new FilteringOption();
        option.Type = FilteringOption.FilteringType.Segmented;
        option.Name = AppLocalization.Dictionary.StoryFilterUnread;
        option.SegmentTextMap = new Dictionary<int, string>();
        option.SegmentTextMap.Add(0, AppLocalization.Dictionary.StoryFilterAll);
        option.SegmentTextMap.Add(1, AppLocalization.Dictionary.StoryShowOnlyNotYetRead);
        result.Add(option);

        var searchTypeOption = new FilteringOption();
        searchTypeOption.Index = 1;
        searchTypeOption.Type = FilteringOption.FilteringType.TextTagOne;
        searchTypeOption.Name = AppLocalization.Dictionary.Kind;
        searchTypeOption.IsContainSelectAll = true;
        // Tag ids are the SearchType values cast to int, so UpdateParameterBy can cast the
        // selected int straight back.
        searchTypeOption.FilteringTextTagMap = FilteringUtil.FilteringTextTagMap(CreateFilteringStorySearchTypeTextTags());
        result.Add(searchTypeOption);

        var searchSeasonTypeOption = new FilteringOption();
        searchSeasonTypeOption.Index = 2;
        searchSeasonTypeOption.Type = FilteringOption.FilteringType.TextTagOne;
        searchSeasonTypeOption.Name = AppLocalization.Dictionary.StorySeason;
        searchSeasonTypeOption.IsContainSelectAll = true;
        searchSeasonTypeOption.FilteringTextTagMap = FilteringUtil.FilteringTextTagMap(CreateFilteringStorySearchSeasonTypeTextTags());
        result.Add(searchSeasonTypeOption);

        var characterOption = new FilteringOption();
        characterOption.Type = FilteringOption.FilteringType.CharacterMulti;
        characterOption.Name = AppLocalization.Dictionary.StoryCast;
        // The cast option lists the cached characters, so it is empty if the cache was never
        // filled.
        characterOption.CharacterMap = characterMap;
        result.Add(characterOption);
        
        return result;
    }

    /// <summary>
    /// Lists the selectable kinds and excludes All. If the kind option returns no selection,
    /// UpdateParameterBy falls back to All.
    /// </summary>
    private List<FilteringTextTag> CreateFilteringStorySearchTypeTextTags()
    {
        return new List<FilteringTextTag>()
        {
            CreateFilteringTextTag((int)Story.SearchType.Main, AppLocalization.Dictionary.StoryMainChapter),
            CreateFilteringTextTag((int)Story.SearchType.Event, AppLocalization.Dictionary.StoryEventChapter),
            CreateFilteringTextTag((int)Story.SearchType.Character, AppLocalization.Dictionary.StoryCharacterChaper),
            CreateFilteringTextTag((int)Story.SearchType.Gacha, AppLocalization.Dictionary.StoryGachaChapter),
        };
    }

    /// <summary>
    /// Lists the selectable seasons, with All handled the same way as for kinds.
    /// </summary>
    private List<FilteringTextTag> CreateFilteringStorySearchSeasonTypeTextTags()
    {
        return new List<FilteringTextTag>()
        {
            CreateFilteringTextTag((int)Story.SearchSeasonType.Spring, AppLocalization.Dictionary.StorySeasonSpring),
            CreateFilteringTextTag((int)Story.SearchSeasonType.Summer, AppLocalization.Dictionary.StorySeasonSummer),
            CreateFilteringTextTag((int)Story.SearchSeasonType.Autumn, AppLocalization.Dictionary.StorySeasonAutumn),
            CreateFilteringTextTag((int)Story.SearchSeasonType.Winter, AppLocalization.Dictionary.StorySeasonWinter),
            CreateFilteringTextTag((int)Story.SearchSeasonType.Past, AppLocalization.Dictionary.StorySeasonPast)
        };
    }

    private FilteringTextTag CreateFilteringTextTag(int id, string name)
    {
        return new FilteringTextTag()
        {
            Id = id,
            Name = name
        };
    }

    /// <summary>
    /// Builds the initial selection from the current filters. An option gets an entry only when its
    /// filter is set. For example, unreadOnly = true maps the unread option to [1], and a null
    /// searchType leaves the kind option out. The cast entry holds the characterIds list itself.
    /// </summary>
    private Dictionary<FilteringOption, List<int>> CreateSelectedMap(List<FilteringOption> filteringOptions)
    {
        var result = new Dictionary<FilteringOption, List<int>>();

        foreach (var filteringOption in filteringOptions)
        {
            switch (filteringOption.Type)
            {
                case FilteringOption.FilteringType.Segmented:
                    if (unreadOnly.HasValue)
                    {
                        var segment = unreadOnly.Value == true ? FilterUnread.Only : FilterUnread.NotOnly;
                        result.Add(filteringOption, new List<int>() { (int)segment });
                    }
                    break;
                case FilteringOption.FilteringType.TextTagOne:
                    switch (filteringOption.Index)
                    {
                        case (int)FilteringTextTagIndex.SearchType:
                            if (searchType.HasValue)
                            {
                                // HasValue was checked, so the explicit cast unwraps the nullable
                                // to its int value.
                                result.Add(filteringOption, new List<int>() { (int)searchType });
                            }
                            break;
                        case (int)FilteringTextTagIndex.SearchSeasonType:
                            if (searchSeasonType.HasValue)
                            {
                                result.Add(filteringOption, new List<int>() { (int)searchSeasonType });
                            }
                            break;
                    }
                    break;
                case FilteringOption.FilteringType.CharacterMulti:
                    if (!ListUtil.IsNullOrEmpty(characterIds))
                    {
                        result.Add(filteringOption, characterIds);
                    }
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Rebuilds every filter from the selection map, starting from all null. Empty entries are
    /// skipped. Segmented and TextTagOne options read only the first selected id, while the cast
    /// option keeps the whole list. For example, {unread: [0], cast: [3, 7]} gives unreadOnly =
    /// false, characterIds = [3, 7], and both kind and season set to All.
    /// </summary>
    private void UpdateParameterBy(Dictionary<FilteringOption, List<int>> selectedMap)
    {
        searchSeasonType = null;
        searchType = null;
        characterIds = null;
        unreadOnly = null;
        foreach (var record in selectedMap)
        {
            if (ListUtil.IsNullOrEmpty(record.Value))
            {
                continue;
            }
            var option = record.Key;
            var selected = record.Value[0];
            switch (option.Type)
            {
                case FilteringOption.FilteringType.Segmented:
                    // Any id other than 1 counts as not-only-unread.
                    unreadOnly = selected == (int)FilterUnread.Only;
                    break;
                case FilteringOption.FilteringType.TextTagOne:
                    switch (option.Index)
                    {
                        case (int)FilteringTextTagIndex.SearchType:
                            searchType = (Story.SearchType)selected;
                            break;
                        case (int)FilteringTextTagIndex.SearchSeasonType:
                            searchSeasonType = (Story.SearchSeasonType)selected;
                            break;
                    }
                    break;
                case FilteringOption.FilteringType.CharacterMulti:
                    characterIds = record.Value;
                    break;
            }
            
        }

        // 期間、種類:「すべて」がデフォルト選択
        if (!searchType.HasValue)
        {
            searchType = Story.SearchType.All;
        }
        if (!searchSeasonType.HasValue)
        {
            searchSeasonType = Story.SearchSeasonType.All;
        }
    }

    /// <summary>
    /// Adds only values that are set or non-empty, so a parameter built before any filter is chosen
    /// carries no keys for those filters.
    /// </summary>
    public GameKit.ControllerParameter CreateControllerParameter()
    {
        var parameter = new GameKit.ControllerParameter();
        if (searchSeasonType.HasValue)
        {
            parameter.Add(ParameterKey.SearchSeasonType, searchSeasonType);
        }
        if (searchType.HasValue)
        {
            parameter.Add(ParameterKey.SearchType, searchType);
        }
        if (!ListUtil.IsNullOrEmpty(characterIds))
        {
            parameter.Add(ParameterKey.CharacterIds, characterIds);
        }
        if (unreadOnly.HasValue)
        {
            parameter.Add(ParameterKey.UnreadOnly, unreadOnly);
        }
        if (!DictionaryUtil.IsNullOrEmpty(characterMap))
        {
            parameter.Add(ParameterKey.CharacterMap, characterMap);
        }
        if (!DictionaryUtil.IsNullOrEmpty(assetDictionary))
        {
            parameter.Add(ParameterKey.Assets, assetDictionary);
        }
        return parameter;
    }

    /// <summary>
    /// The nullable kind, season and cast values are copied as they are. UnreadOnly is assigned
    /// only when set; otherwise the request keeps its own default.
    /// </summary>
    public StorySearchRequest CreateRequest()
    {
        var request = new StorySearchRequest();
        request.SearchType = searchType;
        request.SearchSeasonType = searchSeasonType;
        request.CharacterIds = characterIds;
        if (unreadOnly.HasValue)
        {
            request.UnreadOnly = unreadOnly.Value;
        }
        return request;
    }
}
