/*
 * Plain data for one filter option. It holds the filter kind, an index, a name and whether a
 * select-all choice is included. It also holds int-keyed maps of choices for segment text,
 * characters, units, text tags, appearance conditions and text. All fields are public and set by
 * callers.
 */
using UnityEngine;
using System.Collections.Generic;

public class FilteringOption
{
    public FilteringType Type;
    public int Index;
    public string Name;
    public bool IsContainSelectAll;
    public Dictionary<int, string> SegmentTextMap;
    public Dictionary<int, CharacterForList> CharacterMap;
    public Dictionary<int, Unit> UnitMap;
    public Dictionary<int, FilteringTextTag> FilteringTextTagMap;
    public Dictionary<int, int> AppearanceConditionMap;
    public Dictionary<int, string> FilteringTextMap;
    public enum FilteringType
    {
        Segmented, //セグメント
        CharacterOne, //キャラクター1選択フィルタリング
        CharacterMulti, //キャラクター複数選択フィルタリング
        UnitOne, //ユニット1選択フィルタリング
        TextTagOne, //テキストタグ1選択フィルタリング
        TextOne, //テキスト1選択フィルタリング
    }
}
