/*
 * A footer whose two handlers either switch to MyPageController or open GlobalMenuView as a modal
 * on the parent controller. The prefab is loaded from Resources.
 */
using UnityEngine;

/// <summary>
/// 画面下のフッター: マイページへ戻るボタンとメニュー (GlobalMenuView) を開くボタン
/// </summary>
public class FooterView : PlainView
{
	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Common/FooterView");
		}
	}

	public void OnClickMyPage()
	{
		AppApplication.SwitchController<MyPageController>();
	}

	public void OnClickMenu()
	{
		this.ParentController().PresentModalView<GlobalMenuView>(GlobalMenuView.Prefab);
	}
}
