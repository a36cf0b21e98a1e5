/*
 * A dialog with a title and a ListScrollView whose contents are built by a callback from the
 * caller. Initialize sets the title and then hands the scroll view to that callback. OnClickClose
 * closes the dialog.
 */
using System;
using UnityEngine;

/// <summary>
/// タイトルと一列のスクロールリストを持つダイアログ
/// リストの項目は呼び出し側が Initialize に渡す処理で作って並べる
/// </summary>
public class ListScrollTweenView : TweenView
{
	[SerializeField]
	private UILabel title;

	[SerializeField]
	private ListScrollView scrollView;

	public static GameObject Prefab
	{
		get { return Resources.Load<GameObject>("Prefabs/Common/ListScrollTweenView"); }
	}

	/// <param name="title">タイトル</param>
	/// <param name="setupScrollView">スクロールビューに項目を作って並べる処理</param>
	public void Initialize(string title, Action<ListScrollView> setupScrollView)
	{
		GameKit.UIUtil.TrySetText(this.title, title);
		// The callback is skipped when it is null or when no scroll view is assigned.
		if (setupScrollView != null && scrollView != null)
		{
			setupScrollView(scrollView);
		}
	}

	public void OnClickClose()
	{
		Close();
	}
}
