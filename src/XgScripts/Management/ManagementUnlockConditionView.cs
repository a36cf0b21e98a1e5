/*
 * Shows a modal with an unlock condition text and an information text, each set through TrySetText
 * in Initialize.
 */
using UnityEngine;

public class ManagementUnlockConditionView : TweenView  {
	[SerializeField]
	UILabel conditionLabel;
	[SerializeField]
	UILabel informationLabel;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject> ("Prefabs/Management/ManagementUnlockConditionView");
		}
	}

	public void Initialize (string conditionText, string informationText)
	{
		GameKit.UIUtil.TrySetText (this.conditionLabel, conditionText);
		GameKit.UIUtil.TrySetText (this.informationLabel, informationText);
	}
}
