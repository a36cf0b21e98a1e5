/*
 * Modal dialog that shows one locked background-music entry with its unlock condition, an optional
 * button that runs a go action, and an optional caution line. Initialize fills the labels and
 * adjusts the layout, and OnClickGo runs the action and closes the dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class BgmUnlockConditionView : ModalView
{
    [SerializeField]
    BgmViewModel bgmViewModel = null;

    [SerializeField]
    UILabel conditionLabel = null;

    [SerializeField]
    UIButton goButton = null;

    [SerializeField]
    UILabel goButtonLabel = null;

    [SerializeField]
    UIButton cancelButton = null;

    [SerializeField]
    UILabel cautionLabel = null;

    Action goAction;

    /// <summary>
    /// Loaded from Resources on each access.
    /// </summary>
    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Bgm/BgmUnlockConditionView");
        }
    }

    public void Initialize(Bgm bgm, string conditionText, Action goAction, string goButtonText, string cautionText, Dictionary<string, Asset> assets)
    {
        this.goAction = goAction;

        bgmViewModel.BindEntityToView(assets, bgm);

        UIUtil.TrySetText(conditionLabel, conditionText);

        UIUtil.TrySetText(goButtonLabel, goButtonText);

        UIUtil.TrySetText(cautionLabel, cautionText);

        //goActionがnullだったら移動ボタンが存在しない
        if (goAction == null)
        {
            //移動ボタンを非表示にする
            UIUtil.TrySetActive(goButton, false);

            //戻るボタンを移動する
            PositionUtil.LocalPositionAtX(cancelButton.gameObject, 0f);

        }

        //cautionTextが空文字列なら注意文を非表示、そうでなければ条件文をずらす
        if (string.IsNullOrEmpty(cautionText))
        {
            //caution文を非表示にする
            UIUtil.TrySetActive(cautionLabel, false);
        }
        else
        {
            // A caution line is shown, so the condition text is moved to local y -10.
            PositionUtil.LocalPositionAtY(conditionLabel.gameObject, -10f);
        }
    }

    /// <summary>
    /// goAction may be null, in which case the dialog just closes.
    /// </summary>
    public void OnClickGo()
    {
        if (goAction != null)
        {
            goAction();
        }

        Close();
    }
}
