/*
 * Shows one login bonus item through the content view model, under a title formatted with the day
 * number.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginBonusDialogView : PlainView
{
    [SerializeField]
    UILabel title;

    [SerializeField]
    ContentViewModel contentViewModel;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/MyPage/LoginBonusDialogView");
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize(Dictionary<string, Asset> assetDictionary, Content content, int day)
    {
        contentViewModel.BindEntityToView(assetDictionary, content);
        // The day is put into LoginBonusDialogTitleFormat as its {0} argument.
        title.text = string.Format(AppLocalization.Dictionary.LoginBonusDialogTitleFormat, day);
    }
}
