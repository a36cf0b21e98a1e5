/*
 * Shows the shared loading overlay on the LoadingLayer depth. Show and Hide are counted, so only
 * the last matching Hide closes the view. OnShow fires on the first Show of a run and OnHide when
 * the count returns to zero. Initialize forces the count to zero and closes the view immediately.
 */
using System;
using GameKit;
using UnityEngine;

/// <summary>
/// ローディング表示
/// Show / Hide は入れ子で呼ばれるので回数を数え、0 になった時に閉じる
/// </summary>
public class Loading : SingletonGameObject<Loading>
{
	public enum LoadingViewType
	{
		None,
		Normal,
		Mini,
		Hint,
	}

	public Action OnShow { get; set; }
	public Action OnHide { get; set; }

	public UILayerView viewInstance;

	/// <summary>
	/// The number of Show calls not yet matched by Hide. Hide keeps it from going below 0.
	/// </summary>
	private int showCount;
	private LoadingViewType viewType;

	public void Show(LoadingViewType loadingViewType = LoadingViewType.Normal)
	{
		// The count rises on every Show, even when the requested view is already on screen.
		showCount++;

		// 同じ種類が表示中ならそのまま、違う種類なら差し替える
		if (viewInstance == null || viewType != loadingViewType)
		{
			CloseView();
			viewType = loadingViewType;
			viewInstance = GKUILayerUI.Create<UILayerView>(SingletonGameObject<GKApplication>.SharedInstance.RootGameObject, GetPrefab(loadingViewType), (int)LayerDefine.LayerDepth.LoadingLayer, true);
			viewInstance.Show();
		}

		// OnShow fires only on the transition from 0 to 1. A nested Show that swaps the view type
		// does not fire it again.
		if (showCount == 1 && OnShow != null)
		{
			OnShow();
		}
	}

	public void Hide()
	{
		// An extra Hide with nothing showing is ignored, so a surplus Hide cannot cancel a later
		// Show.
		if (showCount <= 0)
		{
			return;
		}

		showCount--;
		if (showCount == 0)
		{
			CloseView();
			if (OnHide != null)
			{
				OnHide();
			}
		}
	}

	public void Initialize()
	{
		// Discards any outstanding Show calls and calls OnHide even if nothing was shown.
		showCount = 0;
		CloseView();
		if (OnHide != null)
		{
			OnHide();
		}
	}

	private void CloseView()
	{
		if (viewInstance != null)
		{
			viewInstance.Close();
		}
		viewInstance = null;
	}

	private static GameObject GetPrefab(LoadingViewType loadingViewType)
	{
		GameObject prefab = null;
		switch (loadingViewType)
		{
			case LoadingViewType.Normal:
				prefab = Resources.Load<GameObject>("Prefabs/Common/LoadingView");
				break;
			case LoadingViewType.Mini:
				prefab = Resources.Load<GameObject>("Prefabs/Common/MiniLoadingView");
				break;
			case LoadingViewType.Hint:
				prefab = HintLoadingView.Prefab;
				break;
		}
		// None は見えないタッチ防止のみ
		return prefab != null ? prefab : PlainView.Prefab;
	}
}
