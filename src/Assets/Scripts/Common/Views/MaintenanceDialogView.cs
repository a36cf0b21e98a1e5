/*
 * Dialog that shows a maintenance message and can open the official Twitter URL in the browser
 * service.
 */
using UnityEngine;

public class MaintenanceDialogView : TweenView
{
	[SerializeField] UILabel message;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject>("Prefabs/Common/Dialogs/MaintenanceDialogView");
		}
	}

	public void Initialize(string message)
	{
		this.message.text = message;
	}

	public void OnClickTwitterButton()
	{
		var browser = GameKit.Service<BrowserService>.SharedInstance;
		browser.OpenURL(AppLocalization.Dictionary.URLOfficialTwitter, null, true);
	}
}
