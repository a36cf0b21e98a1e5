/*
 * One day slot on the board: it shows the bonus count and a received stamp for days before the
 * latest one.
 */
using UnityEngine;

public class LoginBonusContentView : MonoBehaviour
{
    /// <summary>
    /// ボーナス数
    /// </summary>
    [SerializeField]
    UILabel contentsCount;

    /// <summary>
    /// 受け取り済みのスタンプ
    /// </summary>
    [SerializeField]
    UISprite stamp;

    public void Initialize(Content content, int index, int receivedCount)
    {

        // Counts of 1 or less leave the label blank; a count of 3 shows "x3".
        if (content.ContentsCount > 1)
        {
            this.contentsCount.text = "x" + content.ContentsCount.ToString();
        }
        else
        {
            this.contentsCount.text = string.Empty;
        }

        GameKit.UIUtil.TrySetActive(this.stamp, false);

        // ボーナスを受け取った日数
        if (index < receivedCount - 1)
        {
            PutStamp();
        }
    }

    /// <summary>
    /// スタンプをつける
    /// </summary>
    public void PutStamp()
    {
        GameKit.UIUtil.TrySetActive(this.stamp, true);
    }
}
