/*
 * Shows the detail of one quest from a QuestDetailResponse. SetQuestDetailResponse copies the
 * response's parts into public properties and binds them, while Reload binds again from whatever
 * those properties hold. Binding writes the category, name and AP, the event card's character name
 * and icon, up to two battle leader cards, the event discovery rate and a trophy for each
 * completed mission.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserQuestDetailViewModel : EntityViewModel
{
    [SerializeField]
    UILabel CategoryName;

    [SerializeField]
    UILabel Name;

    [SerializeField]
    UILabel AP;

    [SerializeField]
    UILabel EventCharacterName;

    [SerializeField]
    UITexture EventCardTexture;

    [SerializeField]
    UILabel Battle1CharacterName;

    [SerializeField]
    UITexture Battle1CardTexture;

    [SerializeField]
    UILabel Battle2CharacterName;

    [SerializeField]
    UITexture Battle2CardTexture;

    [SerializeField]
    UILabel EventDiscoveryRate;

    [SerializeField]
    List<UISprite> MissionTrophies;

    public QuestCategory QuestCategory { get; set; }

    public Quest Quest { get; set; }

    public UserQuest UserQuest { get; set; }

    public List<QuestCardEventSummary> CardEventSummaries { get; set; }

    public UserCard QuestUserCard { get; set; }

    public List<UserCard> BattleLeaderUserCards { get; set; }

    public Dictionary<string, Asset> AssetDictionary { get; set; }

    /// <summary>
    /// All seven properties are replaced before binding, so any value missing from the response
    /// reaches BindDataToView as null.
    /// </summary>
    public void SetQuestDetailResponse(QuestDetailResponse response)
    {
        this.QuestCategory = response.QuestCategory;
        this.Quest = response.Quest;
        this.UserQuest = response.UserQuest;
        this.CardEventSummaries = response.CardEventSummaries;
        this.QuestUserCard = response.QuestUserCard;
        this.BattleLeaderUserCards = response.BattleLeaderUserCards;
        this.AssetDictionary = response.AssetDictionary;
        BindDataToView();
    }

    public void Reload()
    {
        BindDataToView();
    }

    protected override void BindDataToView()
    {
        // Nothing here is null-checked. The properties, labels and textures must all be set, there
        // must be at least one battle leader card, and AssetDictionary must hold each icon code,
        // or the lookup throws KeyNotFoundException.
        CategoryName.SetText(this.QuestCategory.Name);
        Name.SetText(this.Quest.Name);
        // AP is shown as a cost with a leading minus, so an Ap of 10 displays as -10.
        AP.SetText("-" + this.Quest.Ap);
        EventCharacterName.SetText(GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(this.QuestUserCard.CharacterId));
        // The as cast yields null when the stored asset is not a Texture2D.
        Texture2D questUserCardIconTexture = this.AssetDictionary[this.QuestUserCard.IconAssetCode].MainAsset as Texture2D;
        EventCardTexture.SetTexture(questUserCardIconTexture);
        Battle1CharacterName.SetText(GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(this.BattleLeaderUserCards[0].CharacterId));
        Battle1CardTexture.SetTexture(this.AssetDictionary[BattleLeaderUserCards[0].IconAssetCode].MainAsset as Texture2D);
        // With a single leader, the second battle slot is left unchanged and keeps whatever it
        // showed before.
        if (2 <= this.BattleLeaderUserCards.Count)
        {
            Battle2CharacterName.SetText(GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(this.BattleLeaderUserCards[1].CharacterId));
            Battle2CardTexture.SetTexture(this.AssetDictionary[BattleLeaderUserCards[1].IconAssetCode].MainAsset as Texture2D);
        }

        EventDiscoveryRate.SetText(this.UserQuest.EventDiscoveryRate() + "%");

        // Trophy i pairs with mission i. Trophies are only switched on here, never off, so
        // rebinding keeps ones activated earlier.
        for (int i = 0; i < this.Quest.Missions.Count; i++)
        {
            if (this.UserQuest.CompletedMissionMap.ContainsKey(this.Quest.Missions[i].Id) && this.UserQuest.CompletedMissionMap[this.Quest.Missions[i].Id] && MissionTrophies != null)
            {
                MissionTrophies[i].gameObject.SetActive(true);
            }
        }
    }
}
