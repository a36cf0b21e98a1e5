/*
 * One gacha entry. It binds the gacha to its view model and, when clicked, passes the same gacha
 * to the callback, or skips the call if no callback was given.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GachaListViewItem : MonoBehaviour {

    [SerializeField]
    private GachaViewModel viewModel;
    private Gacha gacha;
    private Action<Gacha> onClick;

    public void Initialize(Gacha gacha, Dictionary<string, Asset> assetDictionary, Action<Gacha> onClick) {
        this.gacha = gacha;
        this.onClick = onClick;

        viewModel.BindEntityToView(assetDictionary, gacha);
    }

    public void OnClick() {
        if (onClick != null) {
            onClick(gacha);
        }
    }
}
