/*
 * Shows a point value between two labels and positions it by estimating each label's width as
 * character count times font size.
 */
using UnityEngine;


public class LiveExtraGameResultText : MonoBehaviour
{
    [SerializeField]
    private UILabel text;
    [SerializeField]
    private UILabel eventPoint;
    [SerializeField]
    private UILabel suffix;

    public void Initialize(int point)
    {
        eventPoint.text = point.ToString();

        var length = text.text.Length * text.fontSize + eventPoint.text.Length * eventPoint.fontSize + suffix.text.Length * suffix.fontSize;
        var half = length / 2f;
        // Example: widths 80, 90 and 40 give half 105, so x = 80 + 45 − 105 = 20.
        eventPoint.transform.localPosition = new Vector3(text.text.Length * text.fontSize + eventPoint.text.Length * eventPoint.fontSize / 2f - half, 0, 0);
    }
}
