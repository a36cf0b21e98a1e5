/*
 * Modal dialog that shows a locked costume, its unlock condition text and an optional caution,
 * with a go button that runs a supplied action and then closes the dialog.
 */
using GameKit;
using UnityEngine;

public class CostumeUnlockConditionView : ModalView
{
	[SerializeField]
	private CostumeViewModel costumeViewModel;
	[SerializeField]
	private UILabel conditionLabel;
	[SerializeField]
	private UIButton goButton;
	[SerializeField]
	private UILabel goButtonLabel;
	[SerializeField]
	private UIButton cancelButton;
	[SerializeField]
	private UILabel cautionLabel;
	private System.Action goAction;

	public static GameObject Prefab
		=> Resources.Load<GameObject>("Prefabs/Costume/CostumeUnlockConditionView");

	public void Initialize
	(
		Costume costume,
		string conditionText,
		System.Action goAction,
		string goButtonText,
		string cautionText,
		System.Collections.Generic.Dictionary<string, Asset> assets
	)
	{
		this.goAction = goAction;
		this.costumeViewModel.BindEntityToView(assets, costume);
		UIUtil.TrySetText(this.conditionLabel, conditionText);
		UIUtil.TrySetText(this.goButtonLabel, goButtonText);
		UIUtil.TrySetText(this.cautionLabel, cautionText);

		// Without a go action, the go button is hidden and the cancel button is moved to local x
		// 0.
		if (goAction == null)
		{
			UIUtil.TrySetActive(this.goButton, false);
			PositionUtil.LocalPositionAtX(this.cancelButton.gameObject, 0);
		}

		// A null or empty caution hides its label; otherwise the condition label is moved to local
		// y -10.
		if (string.IsNullOrEmpty(cautionText))
		{
			UIUtil.TrySetActive(this.cautionLabel, false);
		}
		else
		{
			PositionUtil.LocalPositionAtY(this.conditionLabel.gameObject, -10);
		}
	}

	public void OnClickGo()
	{
		// The dialog closes even when no go action was given.
		if (this.goAction != null) this.goAction();
		this.Close();
	}
}
