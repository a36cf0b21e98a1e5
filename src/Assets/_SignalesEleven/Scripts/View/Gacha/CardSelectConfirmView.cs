/*
 * Confirmation modal for one chosen card. It shows the card, and on submit passes the card's ID to
 * the caller and closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class CardSelectConfirmView : TweenView {
    [SerializeField]
    private CardViewModel cardViewModel;
    [SerializeField]
    private UILabel name;
    
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Gacha/CardSelectConfirmView"); }
    }

    private Action<int> onSubmit;

    public void Initialize(Card card, Dictionary<string, Asset> assetDictionary, Action<int> onSubmit)
    {
        cardViewModel.AssetDictionary = assetDictionary;
        cardViewModel.Card = card;
        this.onSubmit = onSubmit;

        // When the card has no title, the name label is moved to the local origin of its parent.
        if (string.IsNullOrEmpty(cardViewModel.Card.Title))
        {
            name.transform.localPosition = Vector3.zero;
        }
    }

    public void OnClickSubmit()
    {
        // The ID is read from the view model, which holds the card set in Initialize.
        if (onSubmit != null)
            onSubmit(cardViewModel.Card.ID);
        Close();
    }
}
