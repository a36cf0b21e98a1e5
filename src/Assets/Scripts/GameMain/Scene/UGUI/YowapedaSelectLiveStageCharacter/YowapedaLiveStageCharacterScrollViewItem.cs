/*
 * Displays one selectable character entry for a live stage. It binds the character to its view
 * model, sets the stage texture from the info's asset code, and passes the stage info back through
 * onSelect when the select button is clicked.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class YowapedaLiveStageCharacterScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private CharacterForListViewModel viewModel;

    [SerializeField]
    UITexture texture;

    [SerializeField]
    UIButton selectButton;

    [SerializeField]
    UILabel selectButtonLabel;

    YowapedaLiveStageInfo info;
    Action<YowapedaLiveStageInfo> onSelect;


    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Yowapeda/YowapedaLiveStageCharacterScrollViewItem");
        }
    }

    public void Initialize(CharacterForList character, YowapedaLiveStageInfo info, Dictionary<string, Asset> assetDictionary, Action <YowapedaLiveStageInfo> onSelect)
    {
        this.info = info;
        this.onSelect = onSelect;

        viewModel.BindEntityToView(assetDictionary, character);
        viewModel.LoadLazyAssets();

        GameKit.UIUtil.TrySetTexture(texture, assetDictionary, info.AssetCode);

        // Locked stages get a disabled, greyed button whose label shows the not-released text.
        // Unlocked stages leave the button as the prefab set it.
        if (!info.Unlocked)
        {
            selectButton.isEnabled = false;
            selectButtonLabel.color = new Color(0.8f, 0.8f, 0.8f);
            selectButtonLabel.effectStyle = UILabel.Effect.None;
            GameKit.UIUtil.TrySetText(selectButtonLabel, AppLocalization.Dictionary.FindConditionNotReleased);
        }
    }

    public void OnClickSelect()
    {
        if (onSelect != null)
        {
            onSelect(this.info);
        }
    }
}
