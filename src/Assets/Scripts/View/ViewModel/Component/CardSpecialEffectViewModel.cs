/*
 * Binds a card special effect to three labels and keeps the entity for the Entity getter. The user
 * description is wrapped in the localized BBCodeText format before display, while the global
 * description and end time are shown as given.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カード編成画面で利用するスペシャルエフェクト ViewModel
/// </summary>
public class CardSpecialEffectViewModel : MonoBehaviour
{
    protected Dictionary<string, Asset> assetDictionary;

    protected CardSpecialEffect entity;

    [SerializeField]
    private UILabel userDescription = null;

    [SerializeField]
    private UILabel globalDescription = null;

    [SerializeField]
    private UILabel endedAt = null;  // Maximum Possible Effectでは期限を表示しないので、効果大幅UPで利用

    public CardSpecialEffect Entity
    {
        get
        {
            return this.entity;
        }
    }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, CardSpecialEffect entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        GameKit.UIUtil.TrySetText(this.userDescription, string.Format(AppLocalization.Dictionary.BBCodeText, entity.UserDescription));
        GameKit.UIUtil.TrySetText(this.globalDescription, entity.GlobalDescription);
        GameKit.UIUtil.TrySetText(this.endedAt, entity.EndedAt);
    }

    public void BindEntityToView(CardSpecialEffect entity)
    {
        // Passes a null asset dictionary; this class stores the dictionary but never reads it, so
        // the labels bind the same way.
        this.BindEntityToView(null, entity);
    }
}
