/*
 * Builds and drives one card's info panel in a quest. Initialize sets the idol type icon, first
 * name, trust gauge background and gauge once; then UpdateTrustGauge refreshes the gauge, and Show
 * or Hide toggle the panel. The animation asset kept by Initialize is used later by Show to spawn
 * a looping up-bonus effect. That effect instance is held in a field so Show and Hide can destroy
 * it.
 */
using GameKit;
using UnityEngine;

public class QuestCardInfo : MonoBehaviour
{
    [SerializeField] private UISprite defaultTrustGaugeBackground = null;
    [SerializeField] private UISprite specialTrustGaugeBackground = null;
    [SerializeField] private UISprite trustGauge = null;
    [SerializeField] private UILabel name = null;

    [SerializeField] private UISprite vocalIconPrefab = null;
    [SerializeField] private UISprite danceIconPrefab = null;
    [SerializeField] private UISprite perfIconPrefab = null;

    /// <summary>
    /// The icon offset is relative to this panel. The effect offset is added to the panel's own
    /// local position.
    /// </summary>
    private Vector3 idolTypeIconPosition = new Vector3(-55.0f, -89.0f, 0.0f);
    private Vector3 upBonusAnimtionPosition = new Vector3(-75.0f, -80.0f, 0.0f);
    private GameObject upBonusAnimationObject = null;

    private SsAnimationAsset uiAnimationAsset = null;

    private class PartsRootNames
    {
        public static readonly string UpBonus = "eff_upBonus";
    }

    public void Initialize(UserCard userCard, int questCardId, int trust, SsAnimationAsset uiAnimationAsset)
    {
        this.uiAnimationAsset = uiAnimationAsset;

        // Only these three types get an icon. For any other type no child is created.
        switch (userCard.IdolType)
        {
            case IdolType.Dance:
            case IdolType.Vocal:
            case IdolType.Perf:
                var iconGameObject = GameObjectUtil.CreateGameObject(GetIdolTypeIconPrefab(userCard.IdolType), gameObject);
                iconGameObject.transform.localPosition = idolTypeIconPosition;
                break;
        }

        name.text = SingletonInstance<CharacterNameCatalog>.SharedInstance.GetFirstName(userCard.CharacterId);

        // The special background marks the card whose id equals the quest's card id. Every other
        // card gets the default background.
        var isDefaultBackground = userCard.CardId != questCardId;
        defaultTrustGaugeBackground.gameObject.SetActive(isDefaultBackground);
        specialTrustGaugeBackground.gameObject.SetActive(!isDefaultBackground);

        UpdateTrustGauge(trust);
    }

    public void Show(bool showUpBonusAnimation, SsMotionView upBonusMotionView)
    {
        // An effect is spawned only when none is alive. Its reference is stored so Hide can
        // destroy it later.
        if (showUpBonusAnimation && upBonusAnimationObject == null)
        {
            upBonusAnimationObject = upBonusMotionView.PlayLoop(uiAnimationAsset.GetRootPrefab(PartsRootNames.UpBonus), transform.localPosition + upBonusAnimtionPosition);
        }
        else if (upBonusAnimationObject != null)
        {
            Destroy(upBonusAnimationObject);
            upBonusAnimationObject = null;
        }

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        if (upBonusAnimationObject != null)
        {
            Destroy(upBonusAnimationObject);
            upBonusAnimationObject = null;
        }
        gameObject.SetActive(false);
    }

    public void UpdateTrustGauge(int trust)
    {
        trustGauge.spriteName = GetTrustGaugeSpriteName(trust);
        // Fill is trust as a fraction of 100, so trust 45 fills 0.45 of the bar horizontally.
        trustGauge.SetGaugeValue(UIBasicSprite.FillDirection.Horizontal, trust / 100.0f);
    }

    private GameObject GetIdolTypeIconPrefab(IdolType idolType)
    {
        switch(idolType)
        {
            case IdolType.Vocal: return vocalIconPrefab.gameObject;
            case IdolType.Dance: return danceIconPrefab.gameObject;
            case IdolType.Perf: return perfIconPrefab.gameObject;
        }

        return null;
    }

    private string GetTrustGaugeSpriteName(int trust)
    {
        // Picks one of five sprites by threshold. For example, 75 passes the checks below 20, 40
        // and 60 and stops at the below-90 check, giving trust4; 90 and above give trust5.
        if (trust < 20) return "img_quest_gauge_trust1";
        if (trust < 40) return "img_quest_gauge_trust2";
        if (trust < 60) return "img_quest_gauge_trust3";
        if (trust < 90) return "img_quest_gauge_trust4";

        return "img_quest_gauge_trust5";
    }
}
