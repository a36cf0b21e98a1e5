/*
 * Stores a string and copies it into the label whenever it is set. The getter returns the stored
 * value, not the label's text.
 */
using UnityEngine;

/// <summary>
/// 文字列を一つラベルに表示する ViewModel (選択肢などの項目)
/// </summary>
public class TextViewModel : MonoBehaviour
{
    [SerializeField]
    private UILabel label;

    private string text;

    public string Text
    {
        get { return text; }
        set
        {
            text = value;
            GameKit.UIUtil.TrySetText(label, value);
        }
    }
}
