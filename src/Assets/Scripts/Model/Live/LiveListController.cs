/*
 * Shows the live backstage screen. onWillAppear makes one server request that loads the current
 * event, raid live histories, raid lives and discovering users. It indexes them into lookup maps,
 * wires the two navigation tabs, and reports completion only after the pre-live assets are
 * preloaded. onAppear then shows either the event layers or the blank-slate layers. When an event
 * exists, it splits the histories by Finished into two scroll views and opens the on-stage tab.
 * Items open a detail controller whose back key returns here, and the two public buttons open a
 * modal of all lives or an event screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameKit;
using UnityEngine;

public class LiveListController : AppPrefabController
{
	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Live";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "LiveListController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMLiveBackstage;
		}
	}

	[SerializeField]
	private LiveNavigationMenu navigationMenu;

	[SerializeField]
	private GKUIScrollView nowPerformanceScrollView;

	[SerializeField]
	private EventInfoViewModel eventViewModel;

	[SerializeField]
	private GKUIScrollView endedScrollView;

	[SerializeField]
	private GKUILayer onStageLiveList;

	[SerializeField]
	private GKUILayer endedLiveList;

	[SerializeField]
	private List<GKUILayer> eventLayers;

	[SerializeField]
	private List<GKUILayer> blankSlateLayers;

	[SerializeField]
	private GameObject noLiveInstruction;

	[SerializeField]
	private UILabel revivalEventPeriod;

	private EventInfo eventInfo;

	private List<Live> lives;

	private Dictionary<int, Live> liveMap;

	private List<RaidLiveHistory> raidLiveHistories;

	private Dictionary<string, RaidLive> raidLiveMap;

	private Dictionary<RaidLiveHistory, User> discoverUserMap;

	private Dictionary<string, Asset> assets;

	private ScrollViewType scrollViewType;

	private RevivalEventUser activeRevivalEventUser;

	private string revivalEventPeriodText;

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		CommunicateServerOnWillAppear(new RaidLiveListRequest(), delegate(ServerResponse _response)
		{
			RaidLiveListResponse response = _response as RaidLiveListResponse;
			eventInfo = response.Event;
			lives = response.Lives;
			raidLiveHistories = response.RaidLiveHistories;
			activeRevivalEventUser = response.ActiveRevivalEventUser;
			revivalEventPeriodText = response.RevivalEventPeriodText;
			assets = response.AssetDictionary;
			// Dictionary.Add throws if the response holds two lives with the same Id; the raid
			// live map below has the same rule for raid live Ids.
			liveMap = new Dictionary<int, Live>();
			foreach (Live item in response.Lives)
			{
				liveMap.Add(item.Id, item);
			}
			raidLiveMap = new Dictionary<string, RaidLive>();
			foreach (RaidLive raidLife in response.RaidLives)
			{
				raidLiveMap.Add(raidLife.Id, raidLife);
			}
			// Keys are the history objects themselves, so later lookups work only with the same
			// instances held in raidLiveHistories. Find returns null when no user matches, so a
			// history can map to a null user.
			discoverUserMap = new Dictionary<RaidLiveHistory, User>();
			raidLiveHistories.ForEach(delegate(RaidLiveHistory _raidLive)
			{
				User value = response.DiscoverUsers.Find((User _user) => _user.Id == _raidLive.UserId);
				discoverUserMap.Add(_raidLive, value);
			});
			navigationMenu.Initialize(delegate
			{
				OnValueChanged(ScrollViewType.OnStage);
			}, delegate
			{
				OnValueChanged(ScrollViewType.Ended);
			});
			// completion is passed both as the success path and as the failure callback, so the
			// transition finishes either way.
			Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.BeforeLive, delegate(Dictionary<string, Asset> _assets)
			{
				completion(ControllerTransitionStatus.Completed);
			}, completion);
		}, completion);
	}

	public override void onAppear()
	{
		// With no event, only the blank-slate layers are shown and neither scroll view is built.
		bool isEventAvailable = eventInfo != null;
		eventLayers.ForEach(delegate(GKUILayer _layer)
		{
			_layer.gameObject.SetActive(isEventAvailable);
		});
		blankSlateLayers.ForEach(delegate(GKUILayer _layer)
		{
			_layer.gameObject.SetActive(!isEventAvailable);
		});
		if (isEventAvailable)
		{
			eventViewModel.BindEntityToView(assets, eventInfo);
			SetupOnStageLiveScrollView();
			SetupEndedLiveScrollView();
			OnValueChanged(ScrollViewType.OnStage);
		}
		if (!string.IsNullOrEmpty(revivalEventPeriodText))
		{
			UIUtil.TrySetText(revivalEventPeriod, revivalEventPeriodText);
		}
		// The instruction appears only when an event exists and there are no histories at all,
		// finished or not.
		if (isEventAvailable && raidLiveHistories.Count == 0)
		{
			noLiveInstruction.SetActive(true);
		}
		else
		{
			noLiveInstruction.SetActive(false);
		}
	}

	private void SetupOnStageLiveScrollView()
	{
		List<RaidLiveHistory> list = SelectByIsFinish(false);
		List<ScrollViewItem> list2 = new List<ScrollViewItem>();
		foreach (RaidLiveHistory item in list)
		{
			// The indexer throws KeyNotFoundException if a history's RaidLiveId has no raid live
			// in the response.
			list2.Add(CreateScrollViewItem(nowPerformanceScrollView, raidLiveMap[item.RaidLiveId], item, discoverUserMap[item]));
		}
		nowPerformanceScrollView.Initialize(list2);
	}

	private void SetupEndedLiveScrollView()
	{
		List<RaidLiveHistory> list = SelectByIsFinish(true);
		List<ScrollViewItem> list2 = new List<ScrollViewItem>();
		foreach (RaidLiveHistory item in list)
		{
			list2.Add(CreateScrollViewItem(endedScrollView, raidLiveMap[item.RaidLiveId], item, discoverUserMap[item]));
		}
		endedScrollView.Initialize(list2);
	}

	private ScrollViewItem CreateScrollViewItem(GKUIScrollView scrollView, RaidLive raidLive, RaidLiveHistory raidLiveHistory, User discoverUser)
	{
		GameObject original = scrollView.ScrollViewItemPrefab;
		// Each item is created under this controller's game object before the list is handed to
		// the scroll view's Initialize.
		GameObject gameObject = GameObjectUtil.CreateGameObject(original, base.gameObject);
		LiveScrollViewItem component = gameObject.GetComponent<LiveScrollViewItem>();
		component.Initialize(raidLive, raidLiveHistory, discoverUser, assets);
		component.OnClickDetailButton = delegate(LiveScrollViewItem _item)
		{
			// The id is read from the RaidLiveViewModel on the clicked item, not from the history
			// captured when the item was built.
			string raidLiveId = ComponentUtil.GetComponent<RaidLiveViewModel>(_item.gameObject).RaidLiveHistory.RaidLiveId;
			ControllerParameter controllerParameter = new ControllerParameter();
			// The back key switches to a new LiveListController, which reloads the list through
			// onWillAppear.
			controllerParameter.BackKeyAction = delegate
			{
				AppApplication.SwitchController<LiveListController>();
			};
			controllerParameter.Add(LiveDetailController.ParameterKey.RaidLiveId, raidLiveId);
			AppApplication.SwitchController<LiveDetailController>(controllerParameter);
		};
		CardViewModel component2 = gameObject.GetComponent<CardViewModel>();
		component2.AssetDictionary = assets;
		component2.Card = raidLive.Live.Card;
		return component;
	}

	private List<RaidLiveHistory> SelectByIsFinish(bool isFinish)
	{
		// Finished false feeds the on-stage list and true feeds the ended list; the response order
		// is kept.
		IEnumerable<RaidLiveHistory> source = raidLiveHistories.Where((RaidLiveHistory item) => item.Finished == isFinish);
		return source.ToList();
	}

	private void OnValueChanged(ScrollViewType scrollViewType)
	{
		// Both lists are hidden first and then one is shown, so exactly one is visible for each
		// known tab value.
		onStageLiveList.gameObject.SetActive(false);
		endedLiveList.gameObject.SetActive(false);
		switch (scrollViewType)
		{
		case ScrollViewType.OnStage:
			onStageLiveList.gameObject.SetActive(true);
			break;
		case ScrollViewType.Ended:
			endedLiveList.gameObject.SetActive(true);
			break;
		}
	}

	public void OnClickLiveAll()
	{
		CommunicateServer(new LiveListRequest(), delegate(ServerResponse _response)
		{
			LiveListResponse liveListResponse = _response as LiveListResponse;
			LiveAllListView liveAllListView = this.PresentModalView<LiveAllListView>(LiveAllListView.Prefab);
			liveAllListView.Initialize(liveListResponse.Lives, liveListResponse.UserSession, liveListResponse.AssetDictionary);
		});
	}

	public void OnClickEvent()
	{
		ControllerParameter controllerParameter = CreateControllerParameterAddedReturnAction();
		// An active revival event takes precedence over the normal event. When neither exists, the
		// click does nothing.
		if (activeRevivalEventUser == null)
		{
			if (eventInfo != null)
			{
				controllerParameter.Add(EventNormalController.ParameterKey.EventId, eventInfo.Id);
				AppApplication.SwitchController<EventNormalController>(controllerParameter);
			}
		}
		else
		{
			controllerParameter.Add(RevivalEventController.ParameterKey.RevivalEventId, activeRevivalEventUser.RevivalEventId);
			AppApplication.SwitchController<RevivalEventController>(controllerParameter);
		}
	}

	private enum ScrollViewType
	{
		OnStage,
		Ended
	}
}
