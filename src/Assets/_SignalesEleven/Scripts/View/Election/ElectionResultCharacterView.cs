/*
 * Shows election ranking results as a scrolling list, or an empty-state panel when there are no
 * ranks. Initialize indexes the character list by Id, stores the ranks and asset map, and then
 * chooses which root to show. SetupScrollView clones one row per rank in the given order, and each
 * row looks up its candidate in the indexed map.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class ElectionResultCharacterView : TweenView
{
    [SerializeField]
    private ListScrollView scrollView;
    [SerializeField]
    private ElectionResultCharacterScrollViewItem scrollViewItemPrefab;
    [SerializeField]
    private UIWidget listRoot; //リスト
    [SerializeField]
    private UIWidget blankSlateRoot; //空表示

    private List<ElectionCurrentResultResponse.RankInfo> rankInfos;
    private Dictionary<int, Character> characters;
    private Dictionary<string, Asset> assetDictionary;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Election/ElectionResultCharacterView"); }
    }

    public void Initialize(List<ElectionCurrentResultResponse.RankInfo> rankInfos, List<Character> characters, Dictionary<string, Asset> assetDictionary)
    {
        this.rankInfos = rankInfos;
        // Dictionary.Add throws on a repeated key, so each character Id must appear only once in
        // the list.
        this.characters = new Dictionary<int, Character>();
        foreach (Character character in characters)
        {
            this.characters.Add(character.Id, character);
        }
        this.assetDictionary = assetDictionary;

        //表示切り替え
        UIUtil.TrySetActive(listRoot, false);
        // Both roots are switched off first so that exactly one ends up active. A null or empty
        // rank list shows only the blank slate.
        UIUtil.TrySetActive(blankSlateRoot, false);
        if (rankInfos != null && rankInfos.Count > 0)
        {
            UIUtil.TrySetActive(listRoot, true);
            SetupScrollView();
        }
        else
        {
            UIUtil.TrySetActive(blankSlateRoot, true);
        }
    }

    private void SetupScrollView()
    {
        List<UIWidget> list = new List<UIWidget>();

        foreach (ElectionCurrentResultResponse.RankInfo rankInfo in rankInfos)
        {
            UIWidget item = CreateScrollViewItem(rankInfo);
            list.Add(item);
        }

        // No item is passed for focus, unlike the BGM and character pickers.
        scrollView.Initialize(list, null);
    }

    private UIWidget CreateScrollViewItem(ElectionCurrentResultResponse.RankInfo rankInfo)
    {
        GameObject clone = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        ElectionResultCharacterScrollViewItem item = clone.GetComponent<ElectionResultCharacterScrollViewItem>();
        item.Initialize(rankInfo, characters, assetDictionary);
        return clone.GetComponent<UIWidget>();
    }
}
