/*
 * Shows a confirmation dialog for running a gacha, paid either with a selectable UR ticket or with
 * coins (or with a specified ticket when one applies), then hands off to GachaExecuteController.
 * Initialize fills the labels and must run before either button, since Submit and submitInner read
 * the stored gacha and count. The ticket path first fetches a card list and lets the player pick
 * one in a CardSelectView. Both paths end in submitInner, which builds the controller parameters
 * and closes this view.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class SelectableUrGachaTicketConfirmView : TweenView
{
	[SerializeField]
	private UILabel title;
	[SerializeField]
	private UILabel description;
	[SerializeField]
	private UILabel executeTicketCount;
	[SerializeField]
	private UILabel executeCoinCount;
	[SerializeField]
	private UISprite executeCoinButtonSprite;
	[SerializeField]
	private UILabel executeCoinButtonLabel;

	private Gacha gacha;
	private int executeCount;
	/// <summary>
	/// Set by Submit before submitInner runs, because submitInner picks the ticket id from this
	/// flag rather than from an argument.
	/// </summary>
	private bool useSelectableUrGachaTicket = false;

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Gacha/SelectableUrGachaTicketConfirmView");
		}
	}

	public void Initialize(Gacha gacha, int executeCount)
	{
		this.gacha = gacha;
		this.executeCount = executeCount;

		UIUtil.TrySetText(this.title, this.gacha.Name);
		UIUtil.TrySetText(this.description, string.Format(AppLocalization.Dictionary.GachaTicketConfirmMessage, this.gacha.UsableSelectableURGachaTicket(executeCount).Name));
		// The ticket button always shows a cost of one ticket.
		UIUtil.TrySetText(this.executeTicketCount, string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, "1"));
		// Price for this execute count, shown only when no specified ticket applies.
		var coin = gacha.ExecuteCountPriceMap[executeCount].Price;
        var coinText = TextUtil.NumberFormat(coin);
        // When a specified ticket covers this execute count, the coin button becomes a ticket
        // button costing one; submitInner repeats this check, so the ticket it sends matches the
        // label.
        if (this.gacha.UsableSpecifiedGachaTicket(this.executeCount) != null)
        {
            this.executeCoinButtonSprite.spriteName = Gacha.SpriteName.ExecuteSpecifiedGachaTicketButtonSpriteName;
            UIUtil.TrySetText(this.executeCoinButtonLabel, AppLocalization.Dictionary.GachaExecuting);
            UIUtil.TrySetText(this.executeCoinCount, string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, "1"));
        }
        else
        {
            UIUtil.TrySetText(this.executeCoinCount, string.Format(AppLocalization.Dictionary.GachaCoinUnit, coinText));
        }
    }

	public void Submit(bool useSelectableUrGachaTicket)
	{
        this.useSelectableUrGachaTicket = useSelectableUrGachaTicket;
        if (useSelectableUrGachaTicket)
        {
            // Asks the server for the gacha's cards with icon assets, then opens the card picker
            // above this view; picking calls submitInner with the card id, and cancelling closes
            // this dialog.
            var request = new GachaCardsRequest(this.gacha.Id, 5);
            request.CardAssetCodeKeys = new List<string>() { Card.AssetCodeKey.Icon };
            request.LazyAssetCodeKeys = new string[] { Card.AssetCodeKey.Icon };
            AppApplication.RootController.CommunicateServer(request, (response) =>
            {
                var data = response as GachaCardsResponse;
                var selectView = AppApplication.RootController.PresentModalView<CardSelectView>(CardSelectView.Prefab, LayerDefine.LayerDepth.ModalLayerL3, true);
                selectView.Initialize(data.Cards, data.CharacterIdYearTypeIdMap, data.yearTypeIdNameMap, data.AssetDictionary, submitInner, () =>
                {
                    this.Close();
                });
            });
        }
        else
        {
            // Zero means no card was chosen, so submitInner leaves out the CardId parameter.
            this.submitInner(0);
        }
    }

    private void submitInner(int cardId)
	{
		var parameter = new ControllerParameter();
		parameter.Add(GachaExecuteController.ParameterKey.Gacha, this.gacha);
		parameter.Add(GachaExecuteController.ParameterKey.ExecutionCount, this.executeCount);
        // The selectable UR ticket wins over a specified ticket; with neither, no ticket id is
        // sent and the coin price applies.
        if (this.useSelectableUrGachaTicket)
        {
            parameter.Add(GachaExecuteController.ParameterKey.UseTicketId, this.gacha.UsableSelectableURGachaTicket(this.executeCount).Id);
        }
        else if (this.gacha.UsableSpecifiedGachaTicket(this.executeCount) != null)
        {
            parameter.Add(GachaExecuteController.ParameterKey.UseTicketId, this.gacha.UsableSpecifiedGachaTicket(this.executeCount).Id);
        }
        if (cardId != 0)
        {
        	parameter.Add(GachaExecuteController.ParameterKey.CardId, cardId);
        }
        parameter.Add(GachaExecuteController.ParameterKey.ExecutionType, GachaExecuteController.ExecutionType.Normal);
		parameter.Add(GachaExecuteController.ParameterKey.ReferenceControllerName, AppApplication.RootController.GetType().Name);
		AppApplication.SwitchController<GachaExecuteController>(parameter);
		this.Close();
	}

	public void OnClickUseCoin()
	{
		this.Submit(false);
	}

	public void OnClickUseTicket()
	{
		this.Submit(true);
	}
}
