/*
 * Turns lists of text tags and tag groups into lookup maps and builds filter options from them.
 * The intended order is: build the group map and the tag map, join them into a per-group tag map,
 * then build one single-choice option per group. A separate helper makes a fixed two-choice option
 * for release status. Null inputs give empty results at each step, so the chain does not fail on
 * missing data.
 */
using System.Collections.Generic;

/// <summary>
/// 絞り込み(フィルタリング)の条件の組み立て
/// サーバーから受け取ったテキストタグ・テキストタググループを引きやすい形にし、絞り込みの選択肢を作る
/// </summary>
public static class FilteringUtil
{
    /// <summary>
    /// テキストタググループの ID → グループ
    /// </summary>
    public static Dictionary<int, FilteringTextTagGroup> FilteringTextTagGroupMap(List<FilteringTextTagGroup> groups)
    {
        var map = new Dictionary<int, FilteringTextTagGroup>();
        if (groups == null)
        {
            return map;
        }
        foreach (var group in groups)
        {
            if (group != null)
            {
                // Null entries are skipped; when two groups share an ID the later one is kept.
                map[group.Id] = group;
            }
        }
        return map;
    }

    /// <summary>
    /// テキストタグの ID → タグ
    /// </summary>
    public static Dictionary<int, FilteringTextTag> FilteringTextTagMap(List<FilteringTextTag> tags)
    {
        var map = new Dictionary<int, FilteringTextTag>();
        if (tags == null)
        {
            return map;
        }
        foreach (var tag in tags)
        {
            if (tag != null)
            {
                // Null entries are skipped; when two tags share an ID the later one is kept.
                map[tag.Id] = tag;
            }
        }
        return map;
    }

    /// <summary>
    /// テキストタググループの ID → (そのグループに属するタグの ID → タグ)
    /// </summary>
    public static Dictionary<int, Dictionary<int, FilteringTextTag>> FilteringTextTagsMap(
        Dictionary<int, FilteringTextTagGroup> groupMap, Dictionary<int, FilteringTextTag> tagMap)
    {
        var map = new Dictionary<int, Dictionary<int, FilteringTextTag>>();
        if (groupMap == null)
        {
            return map;
        }
        foreach (var pair in groupMap)
        {
            var tags = new Dictionary<int, FilteringTextTag>();
            // Tag IDs listed by a group but absent from tagMap are dropped.
            if (pair.Value.TextTagIds != null && tagMap != null)
            {
                foreach (int tagId in pair.Value.TextTagIds)
                {
                    FilteringTextTag tag;
                    if (tagMap.TryGetValue(tagId, out tag))
                    {
                        tags[tagId] = tag;
                    }
                }
            }
            // Every group gets an entry, possibly empty, which FilteringTextTagOneList then skips.
            map[pair.Key] = tags;
        }
        return map;
    }

    /// <summary>
    /// 解放状況(0: 解放済み / 1: 未解放)の絞り込み条件
    /// </summary>
    public static FilteringOption FilteringReleasedStatus(int index)
    {
        var option = new FilteringOption();
        option.Index = index;
        option.Type = FilteringOption.FilteringType.Segmented;
        option.Name = AppLocalization.Dictionary.FindConditionReleasing;
        option.IsContainSelectAll = true;
        option.SegmentTextMap = new Dictionary<int, string>();
        // Segment keys 0 and 1 are the values the filter reports for released and not released.
        option.SegmentTextMap.Add(0, AppLocalization.Dictionary.FindConditionReleased);
        option.SegmentTextMap.Add(1, AppLocalization.Dictionary.FindConditionNotReleased);
        return option;
    }

    /// <summary>
    /// テキストタググループごとに、タグを1つ選ぶ絞り込み条件
    /// </summary>
    public static List<FilteringOption> FilteringTextTagOneList(
        Dictionary<int, Dictionary<int, FilteringTextTag>> tagsMap, Dictionary<int, FilteringTextTagGroup> groupMap)
    {
        var options = new List<FilteringOption>();
        if (tagsMap == null || groupMap == null)
        {
            return options;
        }
        // Options follow groupMap's enumeration order.
        foreach (var pair in groupMap)
        {
            Dictionary<int, FilteringTextTag> tags;
            // Groups with no matching tags produce no option.
            if (!tagsMap.TryGetValue(pair.Key, out tags) || tags.Count == 0)
            {
                continue;
            }
            var option = new FilteringOption();
            option.Type = FilteringOption.FilteringType.TextTagOne;
            option.Name = pair.Value.Name;
            option.IsContainSelectAll = true;
            option.FilteringTextTagMap = tags;
            options.Add(option);
        }
        return options;
    }
}
