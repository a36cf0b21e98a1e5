/*
 * Confirmation popup for running a gacha a given number of times, showing its name, a message
 * naming what will be spent, the count and price, and an optional note about a chosen character.
 * Submitting packs the gacha, count, group, ticket and character into a ControllerParameter,
 * switches to GachaExecuteController and closes. Whether a paid gacha spends a ticket or coins is
 * decided by UsableSpecifiedGachaTicket for the stored count, both here and in ConsumeItemName.
 */
using System;
using GameKit;
using UnityEngine;

public class GachaConfirmView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Gacha/GachaConfirmView"); }
    }

    [SerializeField] private UILabel title;
    [SerializeField] private UILabel description;
    [SerializeField] private UILabel executionInfoMessage;
    [SerializeField] private UILabel additionalMessage;

    private Gacha gacha;
    private int executeCount;
    private int characterId;
    private int gachaGroupId;


    public void Initialize(Gacha gacha, int executingCount, int characterId = 0, int gachaGroupId = 0)
    {
        // Fields are set first because ConsumeItemName, called below, reads gacha and
        // executeCount.
        this.gacha = gacha;
        this.executeCount = executingCount;
        this.characterId = characterId;
        this.gachaGroupId = gachaGroupId;

        title.text = gacha.Name;
        // The count must be a key of ExecuteCountPriceMap.
        int price = gacha.ExecuteCountPriceMap[executingCount].Price;

        string message = AppLocalization.Dictionary.GachaConfirmMessage;
        // A nonzero group id selects the revival wording.
        if (gachaGroupId != 0)
        {
            message = AppLocalization.Dictionary.GachaRevivalConfirmMessage;
        }

        var descriptionMessage = string.Format(message, ConsumeItemName(), executingCount);

        // A price of zero overrides both wordings with the free message.
        if (price == 0) {
            descriptionMessage = string.Format (AppLocalization.Dictionary.GachaFreeConfirmMessage, ConsumeItemName(), executingCount);
        }
        UIUtil.TrySetText(description, descriptionMessage);

        string coin = TextUtil.NumberFormat(price);
        if (gacha.Paid)
        {
            // For a paid gacha a usable ticket takes priority over coins in the info line; a
            // non-paid gacha always shows produce points with the same price.
            if (gacha.UsableSpecifiedGachaTicket(executingCount) != null) 
            {
                // 複数回抽選を行えるチケットを所持している場合
                executionInfoMessage.text = string.Format(AppLocalization.Dictionary.GachaExecutionInfoCampaignTicket, executingCount, "1");
            }
            else
            {
                executionInfoMessage.text = string.Format(AppLocalization.Dictionary.GachaExecutionInfoCoin, executingCount, coin);
            }
        }
        else
        {
            executionInfoMessage.text = string.Format(AppLocalization.Dictionary.GachaExecutionInfoProducePoint, executingCount, coin);
        }


        // 指定されていたら追加メッセージを表示
        UIUtil.TrySetText(additionalMessage, string.Empty);
        // The note appears only when the gacha allows a character choice and the given character
        // is among its choices; otherwise the label stays empty.
        if (gacha.CharacterSelectable && gacha.SelectableCharacterIds.Contains (characterId)) {
            UIUtil.TrySetText (additionalMessage, string.Format (AppLocalization.Dictionary.GachaSelectCharacterConfirmFormat, CharacterNameCatalog.SharedInstance.GetName (characterId)));
        }
    }

    private string ConsumeItemName()
    {
        if (gacha.Paid)
        {
            if (gacha.UsableSpecifiedGachaTicket(executeCount) != null)
            {
                return gacha.UsableSpecifiedGachaTicket(executeCount).Name;
            }
            else
            {
                return AppLocalization.Dictionary.Coin;
            }
        }
        else
        {
            return AppLocalization.Dictionary.ProducePoint;
        }
    }

    public void OnClickSubmit()
    {
        var parameter = new ControllerParameter();
        parameter.Add(GachaExecuteController.ParameterKey.Gacha, gacha);
        parameter.Add(GachaExecuteController.ParameterKey.GachaGroupId, gachaGroupId);
        parameter.Add(GachaExecuteController.ParameterKey.ExecutionCount, executeCount);
        // The ticket id is added only when a ticket would be used, and the character id only when
        // it is nonzero.
        if (gacha.UsableSpecifiedGachaTicket(executeCount) != null)
        {
            parameter.Add(GachaExecuteController.ParameterKey.UseTicketId, gacha.UsableSpecifiedGachaTicket(executeCount).Id);
        }
        if (characterId != 0)
        {
            parameter.Add(GachaExecuteController.ParameterKey.CharacterId, characterId);
        }
        parameter.Add(GachaExecuteController.ParameterKey.ExecutionType, GachaExecuteController.ExecutionType.Normal);
        parameter.Add(GachaExecuteController.ParameterKey.ReferenceControllerName, AppApplication.RootController.GetType().Name);

        // Close is called after the controller switch is requested.
        AppApplication.SwitchController<GachaExecuteController>(parameter);
        Close();
    }
}
