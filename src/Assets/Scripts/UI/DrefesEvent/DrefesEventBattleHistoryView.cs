/*
 * Popup that lists one battle history row per entry for the player's leader card. When the list is
 * empty, it shows a no-history message and hides the scroll bar instead.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class DrefesEventBattleHistoryView : TweenView
{
	[SerializeField]
	private DrefesEventBattleHistoryScrollViewItem scrollViewItemPrefab;
	[SerializeField]
	private ListScrollView scrollView;
	[SerializeField]
	private UIScrollBar scrollBar;
	[SerializeField]
	private UILabel noHistoryMessage;

	public static GameObject Prefab
		=> Resources.Load<GameObject>("Prefabs/DrefesEvent/DrefesEventBattleHistoryView");

	public void Initialize(UserCard leaderUserCard, List<DrefesEventBattleHistory> drefesEventBattleHistories, Dictionary<string, Asset> assetDictionary)
	{
		if (drefesEventBattleHistories.Count > 0)
		{
			UIUtil.TrySetActive(this.noHistoryMessage, false);
			UIUtil.TrySetActive(this.scrollBar, true);

			var list = new List<UIWidget>();
			foreach (var history in drefesEventBattleHistories)
			{
				// Each row is created under this view's own object and initialized before its
				// widget is added to the list given to the scroll view.
				var item = GameObjectUtil.CreateGameObject(this.scrollViewItemPrefab.gameObject, this.gameObject).GetComponent<DrefesEventBattleHistoryScrollViewItem>();
				item.Initialize(leaderUserCard, history, assetDictionary);
				list.Add(item.GetComponent<UIWidget>());
			}
			this.scrollView.Initialize(list, null);
		}
		else
		{
			UIUtil.TrySetActive(this.noHistoryMessage, true);
			UIUtil.TrySetActive(this.scrollBar, false);
		}
	}
}
