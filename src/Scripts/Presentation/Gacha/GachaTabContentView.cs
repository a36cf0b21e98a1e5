/*
 * Shows one gacha's tab page with its execute buttons, detail and help buttons, and sends execute
 * taps to a confirmation dialog or to the tutorial flow. Initialize must run first because every
 * handler reads the stored gacha and group id. Subclasses can override execution and the detail
 * screen.
 */
using System.Collections.Generic;
using GameKit;
using Uween;
using UnityEngine;

public class GachaTabContentView : MonoBehaviour
{
	[SerializeField]
	GachaViewModel gachaViewModel;
	
	[SerializeField]
	GachaExecuteButton gachaExecuteMin;

	[SerializeField]
	GachaExecuteButton gachaExecuteMax;

	[SerializeField]
	UIButton detailButton;

	[SerializeField]
	UIButton helpButton;

	[SerializeField]
	UIWidget uiWidget;

	[SerializeField]
	UITexture background;

	public GachaExecuteButton GachaExecuteMin
	{
		get { return gachaExecuteMin; }
	}

	public GachaExecuteButton GachaExecuteMax
	{
		get { return gachaExecuteMax; }
	}
	
	protected Gacha gacha;
	protected Dictionary<string, Asset> assetDictionary;
	protected int gachaGroupId;

	/// <summary>
	/// gachaGroupId defaults to 0 and is forwarded to the confirm dialog and the detail screen.
	/// </summary>
	public void Initialize(Gacha gacha, 
		Dictionary<string, Asset> assetDictionary,
		int gachaGroupId = 0)
	{
		this.gacha = gacha;
		this.assetDictionary = assetDictionary;
		this.gachaGroupId = gachaGroupId;

		// This overwrites the gacha's Description in place, so initializing twice with the same
		// gacha wraps it twice.
		gacha.Description = string.Format(AppLocalization.Dictionary.BBCodeText, gacha.Description);

		// Either execute button may be absent. Both report their own execution count to
		// OnClickExecuteButton.
		if (gachaExecuteMin != null)
		{
			gachaExecuteMin.Initialize(gacha, OnClickExecuteButton, assetDictionary);
		}

		if (gachaExecuteMax != null)
		{
			gachaExecuteMax.Initialize(gacha, OnClickExecuteButton, assetDictionary);
		}

		gachaViewModel.Gacha = gacha;
		gachaViewModel.AssetDictionary = assetDictionary;

		UIUtil.TrySetActive(this.detailButton, gacha.HasDetail);
		UIUtil.TrySetActive(this.helpButton, !string.IsNullOrEmpty(gacha.HelpUrl));

		if (uiWidget != null) {
			// Anchors to the nearest UIPanel on this object or its parents, including inactive
			// ones. At least one must exist or the [0] index fails.
			uiWidget.SetAnchor(this.GetComponentsInParent<UIPanel>(true)[0].gameObject, 1f, 0, 0.5f, 0, 1f, 0, 0.5f, 0);
		}
	}

	public virtual void OnClickExecuteButton(int executingCount)
	{
		// Until the Gacha2 tutorial checkpoint is passed, the confirmation dialogs are skipped and
		// execution runs as the Tutorial2 type.
		if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Gacha2))
        {
            AppApplication.SwitchController<GachaExecuteController>(new ControllerParameter {
                { GachaExecuteController.ParameterKey.Gacha, gacha },
                { GachaExecuteController.ParameterKey.ExecutionCount, executingCount },
                { GachaExecuteController.ParameterKey.ExecutionType, GachaExecuteController.ExecutionType.Tutorial2 },
                { GachaExecuteController.ParameterKey.ReferenceControllerName, AppApplication.RootController.GetType().Name }
            });
			return;
        }
		
		Execute(executingCount);
	}

	/// <summary>
	/// Chooses the dialog by ticket in this order: a selectable UR ticket, then a UR ticket, then
	/// the normal confirmation that also receives the group id.
	/// </summary>
	protected virtual void Execute(int executingCount)
	{
		if (gacha.UsableSelectableURGachaTicket(executingCount) != null)
		{
			var gachaTicketConfirmView = this.ParentController().PresentModalView<SelectableUrGachaTicketConfirmView>(
				SelectableUrGachaTicketConfirmView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
			gachaTicketConfirmView.Initialize(gacha, executingCount);
		}
		else if (gacha.UsableURGachaTicket(executingCount) != null)
		{
			var gachaTicketConfirmView = this.ParentController().PresentModalView<GachaTicketConfirmView>(
				GachaTicketConfirmView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
			gachaTicketConfirmView.Initialize(gacha, executingCount);
		}
		else
		{
			var gachaConfirmView = this.ParentController().PresentModalView<GachaConfirmView>(
				GachaConfirmView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
			gachaConfirmView.Initialize(gacha, executingCount, 0, gachaGroupId);
		}
	}

	public void OnClickDetailButton()
	{
		ShowDetail();
	}

	protected virtual void ShowDetail()
	{
		var listControllerParameter = new ControllerParameter();
		listControllerParameter.Add(GachaListController.ParameterKey.GachaId, gacha.Id);
		
		// The list parameters are wrapped as the return action, so leaving the detail screen can
		// lead back to the list for this gacha.
		var controllerParameter = this.ParentController().CreateControllerParameterAddedReturnAction(listControllerParameter);
		controllerParameter.Add(GachaDetailController.ParameterKey.GachaId, gacha.Id);
		controllerParameter.Add(GachaDetailController.ParameterKey.GachaGroupId, gachaGroupId);
		AppApplication.SwitchController<GachaDetailController>(controllerParameter);
	}

	public void OnClickHelpButton()
	{
		BrowserService.SharedInstance.OpenURL(gacha.HelpUrl, null, true);
	}

	/// <summary>
	/// Showing activates the page and fades the background to 1 over 0.2 seconds. Hiding drops the
	/// widget at once and deactivates the page only after the fade to 0 ends.
	/// </summary>
	public void SetVisible(bool visible)
	{
		if (visible)
		{
			this.gameObject.SetActive(true);
			uiWidget.gameObject.SetActive(true);
			TweenA.Add(background.gameObject, 0.2f, 1f);
		}
		else
		{
			uiWidget.gameObject.SetActive(false);
			TweenA.Add(background.gameObject, 0.2f, 0f).Then( ()  => {
				this.gameObject.SetActive(false);
			});
		}
	}
}
