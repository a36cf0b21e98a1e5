/*
 * One BGM row in a picker. It binds the track to its view model, lets its trial button start and
 * stop preview playback through the shared player, and on select passes the bound track to the
 * callback that the list view supplied.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class ElectionSelectBgmScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private BgmViewModel bgmViewModel;
    [SerializeField]
    private BgmTrialPlayButton bgmTrialPlayButton;
    private Action<Bgm> onSelect;

    public void Initialize(Bgm bgm, Dictionary<string, Asset> assetDictionary, BgmTrialPlayer bgmTrialPlayer, Action<Bgm> onSelect)
    {
        this.onSelect = onSelect;
        bgmViewModel.BindEntityToView(assetDictionary, bgm);
        bgmTrialPlayButton.Initialize(bgm,
            (Bgm _bgm) => { bgmTrialPlayer.PlayTrial(_bgm, assetDictionary); },
            (Bgm _bgm) => { bgmTrialPlayer.StopTrial(_bgm); }
        );
    }

    public void OnClickSelect()
    {
        if (onSelect != null)
            onSelect(bgmViewModel.Entity);
    }
}
