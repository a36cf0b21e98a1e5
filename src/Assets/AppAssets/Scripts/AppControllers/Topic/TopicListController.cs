/*
 * Lists topics of one type (general, character or event) with paging. onWillAppear takes the type
 * from the parameter, defaulting to General when there is none, and fetches the list. Tab changes
 * and page arrows send new TopicListRequests. Their responses replace the cached topics, assets
 * and pagination and refresh all three list views. Opening a topic passes its id and type to
 * TopicDetailController, along with a back action that rebuilds this screen on the same tab.
 */
using System;
using System.Collections.Generic;
using GameKit;

using UnityEngine;

using Type = System.Type;
using Random = UnityEngine.Random;

/// <summary>
/// スレッド一覧画面.
/// </summary>
public class TopicListController : AppPrefabController
{
	/// <summary>
	/// GoTopicDetail also writes these keys into the back action so this screen can be rebuilt.
	/// </summary>
	public class ParameterKey
	{
		public static readonly string PreviousTopicId = "PreviousTopicId";
		public static readonly string TopicType = typeof(Topic.TopicType).Name;
	}


	[SerializeField] TopicTypeNavigatorMenu navigation;
	[SerializeField] TopicListView          generalTopicListView;
	[SerializeField] TopicListView          characterTopicListView;
	[SerializeField] TopicListView          eventTopicListView;
	[SerializeField] PaginationViewModel    paginationViewModel;
	[SerializeField] ArrowButton            paginationButton;

	List<Topic>              topics;
	Dictionary<string, Asset> assetMap;
	Topic.TopicType          topicType;
	/// <summary>
	/// Stays null when the screen is entered without a parameter. It is set in onWillAppear and
	/// carried into the back action.
	/// </summary>
	int?                     previousTopicId = null;
	Pagination               currentPagination;

	public static string PrefabDirPath { get { return "Prefabs/Topic"; } }

	public static string PrefabName { get { return typeof(TopicListController).Name; } }

	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, System.Action<GameKit.IControllerTransitionStatus> completion)
	{
		if (controllerParameter == null)
		{
			this.topicType = Topic.TopicType.General;
		}
		else
		{
			this.topicType = controllerParameter.GetValue<Topic.TopicType>(ParameterKey.TopicType);
			this.previousTopicId = controllerParameter.GetValue<int>(ParameterKey.PreviousTopicId);
		}

		CommunicateServerOnWillAppear(new TopicListRequest(this.topicType),
		_response =>
		{
			this.UpdateData(_response as TopicListResponse);
			// This runs before onAppear has wired the list views and pagination button. onAppear
			// then fills the active list again.
			this.UpdateView();
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		paginationButton.Initialize(GoPreviousPage, GoNextPage);

		// History is cleared, and the back key goes to MapController.
		ClearTransitionHistory();

		Service<BackKeyService>.SharedInstance.AddControllerType(
			() =>
			{
				AppApplication.SwitchController<MapController>();
			});

		// Each tab handler calls ShowTopicList first, which records the new type, so the following
		// Refresh builds its request for the chosen tab.
		this.navigation.Initialize(
			() =>
			{
				ShowTopicList(Topic.TopicType.General);
				Refresh();
			},
			() =>
			{
				ShowTopicList(Topic.TopicType.Character);
				Refresh();
			},
			() =>
			{
				ShowTopicList(Topic.TopicType.Event);
				Refresh();
			},
			this.topicType);

		ShowTopicList(this.topicType);

		this.characterTopicListView.Initialize(Topic.TopicType.Character, GoTopicDetail);
		this.generalTopicListView.Initialize(Topic.TopicType.General, GoTopicDetail);
		this.eventTopicListView.Initialize(Topic.TopicType.Event, GoTopicDetail);

		// Only the active view is filled here. Later updates go through UpdateView, which fills
		// all three.
		switch (this.topicType)
		{
			case Topic.TopicType.General:
				this.generalTopicListView.Refresh(this.topics, this.assetMap);
				break;
			case Topic.TopicType.Character:
				this.characterTopicListView.Refresh(this.topics, this.assetMap);
				break;
			case Topic.TopicType.Event:
				this.eventTopicListView.Refresh(this.topics, this.assetMap);
				break;
		}
	}

	/// <summary>
	/// The back action reads this.topicType when it runs, not when it is created, so returning
	/// lands on the last shown tab.
	/// </summary>
	private void GoTopicDetail(Topic topic)
	{
		var parameter = new GameKit.ControllerParameter();
		parameter.BackKeyAction = () =>
		{
			AppApplication.SwitchController<TopicListController>(new ControllerParameter()
			{
				{ParameterKey.TopicType, this.topicType},
				{ParameterKey.PreviousTopicId, this.previousTopicId}
			});
		};

		parameter.Add(TopicDetailController.ParameterKey.TopicType, topicType);
		parameter.Add(TopicDetailController.ParameterKey.TopicId, topic.Id);
		AppApplication.SwitchController<TopicDetailController>(parameter);
	}

	/// <summary>
	/// Also records the type, which Refresh and GoToPage read to build the next request.
	/// </summary>
	private void ShowTopicList(Topic.TopicType topicType)
	{
		this.generalTopicListView.gameObject.SetActive(topicType == Topic.TopicType.General);
		this.characterTopicListView.gameObject.SetActive(topicType == Topic.TopicType.Character);
		this.eventTopicListView.gameObject.SetActive(topicType == Topic.TopicType.Event);
		this.topicType = topicType;
	}

	/// <summary>
	/// Does nothing on the last page.
	/// </summary>
	private void GoNextPage()
	{
		if (this.currentPagination.HasNext)
		{
			GoToPage(this.currentPagination.NextPage.Value);
		}
	}

	private void GoPreviousPage()
	{
		if (this.currentPagination.HasPrevious)
		{
			GoToPage(this.currentPagination.PreviousPage.Value);
		}
	}

	private void GoToPage(int pageNumber)
	{
		var request = new TopicListRequest(topicType);
		request.Page = pageNumber;
		Refresh(request);
	}

	private void Refresh(TopicListRequest request = null)
	{
		if (request == null)
		{
			request = new TopicListRequest(this.topicType);
		}

		this.ParentController().CommunicateServer(request, _response =>
		{
			UpdateData(_response as TopicListResponse);
			UpdateView();
		    Resources.UnloadUnusedAssets();
		});
	}

	private void UpdateData(TopicListResponse response)
	{
		this.topics = response.Topics;
		this.assetMap = response.AssetDictionary;
		this.currentPagination = response.Pagination;
	}

	/// <summary>
	/// All three views receive the same topics list, but only the active one is visible.
	/// </summary>
	private void UpdateView()
	{
		this.paginationViewModel.BindEntityToView(this.currentPagination);
		this.paginationButton.UpdateByPagination(this.currentPagination);

		ShowTopicList(this.topicType);
		this.generalTopicListView.Refresh(this.topics, this.assetMap);
		this.characterTopicListView.Refresh(this.topics, this.assetMap);
		this.eventTopicListView.Refresh(this.topics, this.assetMap);
	}
}
