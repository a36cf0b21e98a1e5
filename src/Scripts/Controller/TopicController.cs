/*
 * Shows a topic's posts. Before appearing, it reads a Topic from the controller parameter, asks
 * the server for that topic's detail by id, stores the returned topic and posts, builds the scroll
 * list and then completes the transition. The post button opens a modal post view for the stored
 * topic.
 */
using System;
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class TopicController : AppPrefabController
{
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Topic";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "TopicController";
        }
    }

    [SerializeField] private GKUIScrollView scrollView;

    private Topic topic;

    private List<Post> posts;

    public class ParameterKey
    {
        /// <summary>
        /// The key is the Topic type name, so callers must store the topic under that exact string.
        /// </summary>
        public static readonly string Topic = typeof(Topic).Name;
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Only the id of the passed topic is used; the topic field later holds the server's copy.
        var _topic = controllerParameter.GetValue<Topic>(ParameterKey.Topic);
        var request = new TopicDetailRequest(_topic.Id);

        CommunicateServerOnWillAppear(request, (_response) =>
        {
            var response = _response as TopicDetailResponse;
            topic = response.Topic;
            posts = response.Posts;

            // Items are built before completion, so the list is already filled when the screen
            // appears.
            SetUpScrollView();
            completion(ControllerTransitionStatus.Completed);

        }, completion);
    }

    public override void onAppear()
    {
    }

    private void SetUpScrollView()
    {
        var scrollViewItems = new List<ScrollViewItem>();
        foreach (var post in posts)
        {
            scrollViewItems.Add(CreateScrollViewItem(post));
        }

        scrollView.Initialize(scrollViewItems);
    }

    private ScrollViewItem CreateScrollViewItem(Post post)
    {
        var prefab = scrollView.ScrollViewItemPrefab;
        var item = GameObjectUtil.CreateGameObject(prefab, gameObject);
        var postViewModel = ComponentUtil.GetComponent<PostViewModel>(item);
        postViewModel.BindEntityToView(post);

        var scrollViewItemComponent = item.GetComponent<ButtonScrollViewItem>();

        return scrollViewItemComponent;
    }

    public void OnClickPost()
    {
        var topicPostView = PresentModalView<TopicPostView>(TopicPostView.Prefab);
        topicPostView.Initialize(topic);
    }
}
