/*
 * Confirmation dialog that offers to draw with a UR ticket or with the alternative payment, then
 * starts gacha execution with the chosen ticket id and closes.
 */
using GameKit;
using UnityEngine;

public class GachaTicketConfirmView : TweenView
{
	public static GameObject Prefab
	{
		get { return Resources.Load<GameObject>("Prefabs/Gacha/GachaTicketConfirmView"); }
	}

	[SerializeField]
	UILabel title;

	[SerializeField]
	UILabel description;

	[SerializeField]
	UILabel executeTicketCount;

	[SerializeField]
	UILabel executeCoinCount;

	[SerializeField]
	UISprite executeCoinButtonSprite;

	[SerializeField]
	UILabel executeCoinButtonLabel;

	Gacha gacha;
	int executeCount;

	/// <summary>
	/// Expects a UR ticket to be usable for executeCount, because the description reads its name.
	/// The price map must also have an entry for executeCount.
	/// </summary>
	public void Initialize(Gacha gacha, int executeCount)
	{
		this.gacha = gacha;
		this.executeCount = executeCount;

		title.TrySetText(gacha.Name);
		description.TrySetText(string.Format(AppLocalization.Dictionary.GachaTicketConfirmMessage, gacha.UsableURGachaTicket(executeCount).Name));
		executeTicketCount.TrySetText(string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, "1"));

		var price = gacha.ExecuteCountPriceMap[executeCount].Price;
		var priceText = TextUtil.NumberFormat(price);

		// When a specified ticket is usable, the alternative button becomes a specified-ticket
		// button costing one ticket. Otherwise it shows the coin price.
		if (gacha.UsableSpecifiedGachaTicket(executeCount) != null) {

			this.executeCoinButtonSprite.spriteName = Gacha.SpriteName.ExecuteSpecifiedGachaTicketButtonSpriteName;
			this.executeCoinButtonLabel.TrySetText(AppLocalization.Dictionary.GachaExecuting);
			this.executeCoinCount.TrySetText(string.Format(AppLocalization.Dictionary.SchoolShopCoinCountFormat, "1"));

		} else {

			this.executeCoinCount.TrySetText(string.Format(AppLocalization.Dictionary.GachaCoinUnit, priceText));
		}
	}

	/// <summary>
	/// A UR ticket id is sent when requested. Otherwise a specified ticket id is sent if one is
	/// usable, and with neither no ticket id is added, so the draw is paid by price.
	/// </summary>
	public void Submit(bool useUrGachaTicket)
	{
        ControllerParameter parameter = new ControllerParameter();
        parameter.Add(GachaExecuteController.ParameterKey.Gacha, gacha);
        parameter.Add(GachaExecuteController.ParameterKey.ExecutionCount, executeCount);

		if (useUrGachaTicket)
		{
			parameter.Add(GachaExecuteController.ParameterKey.UseTicketId, gacha.UsableURGachaTicket(executeCount).Id);
		}
		else if (gacha.UsableSpecifiedGachaTicket(executeCount) != null) {

			parameter.Add(GachaExecuteController.ParameterKey.UseTicketId, gacha.UsableSpecifiedGachaTicket(executeCount).Id);
		}
		
		parameter.Add(GachaExecuteController.ParameterKey.ExecutionType, GachaExecuteController.ExecutionType.Normal);
		parameter.Add(GachaExecuteController.ParameterKey.ReferenceControllerName, AppApplication.RootController.GetType().Name);

        AppApplication.SwitchController<GachaExecuteController>(parameter);

		// The dialog closes only after the controller switch has been requested.
		Close();
	}

	public void OnClickUseCoin()
	{
		Submit(false);
	}

	public void OnClickUseTicket()
	{
		Submit(true);
	}
}
