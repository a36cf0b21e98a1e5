/*
 * On click, plays the open sound and presents GlobalMenuView modally on the nearest parent
 * controller. Without a controller it does nothing.
 */
using UnityEngine;

/// <summary>
/// グローバルメニューを開くボタン
/// タップで今の画面の上にグローバルメニュー (GlobalMenuView) を開く
/// </summary>
public class GlobalMenuButton : MonoBehaviour
{
    void OnClick()
    {
        OnClickGlobalMenu();
    }

    public void OnClickGlobalMenu()
    {
        var controller = this.ParentController();
        if (controller == null)
        {
            return;
        }
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
        controller.PresentModalView<GlobalMenuView>(GlobalMenuView.Prefab, true);
    }
}
