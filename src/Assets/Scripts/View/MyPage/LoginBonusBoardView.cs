/*
 * Shows a login bonus board: a title, an end-date period, and a fixed, serialized set of day
 * slots, one per bonus, with unused slots hidden. DayCount is one-based, so the latest received
 * slot is at index DayCount - 1 and the next one at index DayCount. Both accessors return null
 * before Initialize or when the index falls outside the slots.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LoginBonusBoardView : TweenView
{
    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel period;

    /// <summary>
    /// 日めくり型のスタンプ＋ボーナスアイテム一覧
    /// </summary>
    [SerializeField]
    private List<LoginBonusContentView> loginBonusContentViews;

    private UserLoginBonus userLoginBonus;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/LoginBonus/LoginBonusBoardView");
        }
    }

    /// <summary>
    /// 最新の受け取りボーナス情報
    /// </summary>
    public LoginBonusContentView LatestLoginBonusContentView
    {
        get
        {
            if (this.userLoginBonus == null) return null;

            // With DayCount 3 and seven slots this returns the third slot, at index 2; a DayCount
            // of 0 gives index -1 and null.
            var index = this.userLoginBonus.DayCount - 1;
            if (ListUtil.IsIndexInside(this.loginBonusContentViews, index))
            {
                return this.loginBonusContentViews[index];
            }

            return null;
        }
    }

    /// <summary>
    /// 次に受け取れるボーナス情報
    /// </summary>
    public LoginBonusContentView NextLoginBonusContentView
    {
        get
        {
            if (this.userLoginBonus == null) return null;

            // With DayCount 3 this returns index 3, the fourth slot; on the last day of a
            // seven-slot board, index 7 is out of range and gives null.
            var index = this.userLoginBonus.DayCount;
            if (ListUtil.IsIndexInside(this.loginBonusContentViews, index))
            {
                return this.loginBonusContentViews[index];
            }

            return null;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(UserLoginBonus userLoginBonus, Dictionary<string, Asset> assets)
    {
        this.userLoginBonus = userLoginBonus;

        GameKit.UIUtil.TrySetText(this.title, userLoginBonus.LoginBonus.Name);
        GameKit.UIUtil.TrySetText(this.period, string.Format(AppLocalization.Dictionary.LoginBonusPeriodFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(userLoginBonus.LoginBonus.EndedOn)));

        // Every slot is hidden first and shown again only if a bonus exists for it; bonuses beyond
        // the slot count are ignored.
        for (var i = 0; i < this.loginBonusContentViews.Count; i++)
        {
            GameKit.UIUtil.TrySetActive(this.loginBonusContentViews[i], false);

            if (i < userLoginBonus.LoginBonus.Bonuses.Count)
            {
                var bonus = userLoginBonus.LoginBonus.Bonuses[i];

                // ボーナスモデルの初期化
                this.loginBonusContentViews[i].Initialize(bonus, i, userLoginBonus.DayCount);
                // ボーナスViewの初期化
                this.loginBonusContentViews[i].GetComponent<ContentViewModel>().BindEntityToView(assets, bonus);

                GameKit.UIUtil.TrySetActive(this.loginBonusContentViews[i], true);
            }
        }
    }

}
