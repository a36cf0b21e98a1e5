/*
 * Fills a small box with the user's current experience, the next-level experience and the
 * difference, sets the gauge to their ratio, places the box offset from the given position and
 * plays the open sound.
 */
using UnityEngine;

public class ExpDetailView : TweenView
{
    #region SerializeField
    [SerializeField]
    UILabel expLabel;

    [SerializeField]
    UILabel nextExpLabel;

    [SerializeField]
    UILabel leftExpLabel;

    [SerializeField]
    UISlider expGauge;
    #endregion

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/MyPage/ExpDetailView");
        }
    }

    public void Initialize(User user, Vector3 localPosition)
    {
        GameKit.UIUtil.TrySetText(expLabel, TextUtil.NumberFormat(user.Exp));
        GameKit.UIUtil.TrySetText(nextExpLabel, TextUtil.NumberFormat(user.NextLevelExp));
        GameKit.UIUtil.TrySetText(leftExpLabel, TextUtil.NumberFormat(user.NextLevelExp - user.Exp));
        // Exp 300 of 1200 gives a gauge value of 0.25 and 900 remaining. A NextLevelExp of 0
        // yields infinity or NaN from the float division rather than an exception.
        expGauge.value = (float)user.Exp / (float)user.NextLevelExp;

        // 基本配置はExpDetailButtonの下、左よせだが、これだと右側にボックスがはみ出してしまう。
        // そのため、ボックスが右側にはみ出さない位置に表示する。

        localPosition.x -= 214;
        // Vector3 is a struct, so shifting it 214 left and 45 down changes only this copy, not the
        // caller's value.
        localPosition.y -= 45;
        this.transform.localPosition = localPosition;

        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
    }
}
