/*
 * Lists topics of one type. Initialize sets the header and the handler that opens a topic's posts.
 * Either Refresh overload stores topics and assets, one fetched from the server for the current
 * type and the other passed in, and then rebuilds the scroll view. The view gets one item per
 * topic plus a trailing bottom item. Clicking an item passes its Topic to showPostListView.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameKit;

public class TopicListView : PlainView
{
    [SerializeField] private UILabel header;
    [SerializeField] private GKUIScrollView scrollView;
    [SerializeField] private GameObject postScrollViewItemPrefab;
    [SerializeField] private ScrollViewItem postScrollViewItemBottomPrefab;

    private Topic.TopicType topicType;
    private List<Topic> topics;
    private Dictionary<string, Asset> assetMap;
    System.Action<Topic> showPostListView;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Topic/TopicListView"); }
    }

    public void Initialize(Topic.TopicType topicType, System.Action<Topic> showPostListView)
    {
        this.topicType = topicType;
        this.showPostListView = showPostListView;
        string headerText = string.Empty;
        // Event and any unlisted type share the event header.
        switch (topicType)
        {
            case Topic.TopicType.General:
                headerText = AppLocalization.Dictionary.TopicTypeGeneral;
                break;
            case Topic.TopicType.Character:
                headerText = AppLocalization.Dictionary.TopicTypeCharacter;
                break;
            case Topic.TopicType.Event:
            default:
                headerText = AppLocalization.Dictionary.TopicTypeEvent;
                break;
        }
        header.TrySetText(headerText);
    }

    /// <summary>
    /// Must run after a Refresh overload sets topics, because a null list throws in the foreach.
    /// Each call builds new items from scratch.
    /// </summary>
    public void SetUpScrollView()
    {
        List<ScrollViewItem> postItems = new List<ScrollViewItem>();
        foreach (var topic in topics)
        {
            postItems.Add(CreateScrollViewItem(topic));
        }
        // The bottom item comes from its own prefab and always sits after every topic.
        postItems.Add(postScrollViewItemBottomPrefab.gameObject.CreateGameObject(gameObject).GetComponent<ScrollViewItem>());
        scrollView.Initialize(postItems, 8);
    }

    private ScrollViewItem CreateScrollViewItem(Topic topic)
    {
        var newGameObject = scrollView.ScrollViewItemPrefab.CreateGameObject(gameObject);
        var scrollViewItem = newGameObject.GetComponent<TopicScrollViewItem>();

        scrollViewItem.Initialize(topic, assetMap);
        // The topic is read back from the clicked item's component at click time rather than
        // captured here.
        scrollViewItem.onClick = (_item => 
        {
            showPostListView(_item.GetComponent<TopicScrollViewItem>().Topic);
        });

        return scrollViewItem;
    }

    public void Refresh()
    {
        this.ParentController().CommunicateServer(new TopicListRequest(topicType), (_response) =>
        {
            var response = _response as TopicListResponse;
            this.topics = response.Topics;
            this.assetMap = response.AssetDictionary;
            SetUpScrollView();
        });
    }

    public void Refresh(List<Topic> topics, Dictionary<string, Asset> assetMap)
    {
        this.topics = topics;
        this.assetMap = assetMap;
        SetUpScrollView();
    }

    /// <summary>
    /// The refresh button always fetches again from the server for the type given to Initialize.
    /// </summary>
    public void OnClickRefresh()
    {
        Refresh();
    }
}
