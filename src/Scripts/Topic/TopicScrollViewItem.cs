/*
 * A topic row. Initialize binds the topic and assets to the view model, and Topic reads the bound
 * entity back, which is how TopicListView learns which topic was clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopicScrollViewItem : ButtonScrollViewItem
{
    [SerializeField] private TopicViewModel topicViewModel;
    private Dictionary<string, Asset> assetMap;

    public Topic Topic
    {
        get { return topicViewModel.Entity; }
    }

    public void Initialize(Topic topic, Dictionary<string, Asset> assetMap)
    {
        topicViewModel.BindEntityToView(assetMap, topic);
    }
}
