/*
 * A layer view that shows debug text in a label. UpdateLable replaces the text and does nothing
 * when no label is assigned.
 */
using UnityEngine;

/// <summary>
/// デバッグビルドで画面にデバッグ情報の文字列を表示する
/// </summary>
public class DebugInfoView : UILayerView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/DebugInfoView"); }
    }

    [SerializeField]
    private UILabel infoLabel;

    public void UpdateLable(string text)
    {
        if (infoLabel != null)
        {
            infoLabel.text = text;
        }
    }
}
