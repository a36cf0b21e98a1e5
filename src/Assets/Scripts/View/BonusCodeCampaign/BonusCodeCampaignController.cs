/*
 * Bonus code entry screen. onWillAppear fills the input from an optional code parameter and, when
 * a code is given, redeems it before the transition completes, keeping the response. onAppear sets
 * the button state and shows that stored result once. Otherwise the user types a code, and
 * OnClickReceive sends the same request. ShowResult shows either the failure message in a dialog
 * or the received presents in a modal list.
 */
using System;
using GameKit;
using UnityEngine;

/// <summary>
/// ボーナスコード (シリアルコード) キャンペーン
/// コードを送ってプレゼントを受け取り、受け取ったプレゼントか受け取れなかった理由を表示する
/// パラメータでコードが渡されていれば、画面を開く時にそのコードで受け取る
/// </summary>
public class BonusCodeCampaignController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string BonusCode = "BonusCode";
	}

	[SerializeField]
	private InputExtentionConsiderWebGL bonusCodeInput;

	[SerializeField]
	private UIButton receiveButton;

	private BonusCodeCampaignReceiveResponse receiveResponse;

	public static string PrefabDirPath
	{
		get { return "Prefabs/BonusCodeCampaign"; }
	}

	public static string PrefabName
	{
		get { return "BonusCodeCampaignController"; }
	}

	protected override string BGMAssetCode
	{
		get { return PreloadAssetCodes.BGMMain; }
	}

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		string bonusCode = null;
		if (controllerParameter != null)
		{
			bonusCode = controllerParameter.GetValue<string>(ParameterKey.BonusCode);
			// ディープリンク (サーバーの遷移指定) で開いた時も、マイページから開いた画面と同じくマイページへ戻る
			controllerParameter.BackKeyAction = () => { AppApplication.SwitchController<MyPageController>(); };
		}
		// The input is always initialized, with an empty string when no code was passed.
		bonusCodeInput.Initialize(bonusCode ?? string.Empty);

		// Without a code, the screen completes at once with no server call.
		if (string.IsNullOrEmpty(bonusCode))
		{
			completion(ControllerTransitionStatus.Completed);
			return;
		}

		CommunicateServerOnWillAppear(new BonusCodeCampaignReceiveRequest(bonusCode), _response =>
		{
			receiveResponse = _response as BonusCodeCampaignReceiveResponse;
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		// Sets the receive button's state for the prefilled input before any stored result is
		// shown.
		OnValueChanged();
		if (receiveResponse != null)
		{
			ShowResult(receiveResponse);
			// Cleared after it is shown, so a later onAppear does not show the same result again.
			receiveResponse = null;
		}
	}

	public void OnValueChanged()
	{
		if (receiveButton != null)
		{
			// The button is enabled only while the input holds text.
			receiveButton.isEnabled = !string.IsNullOrEmpty(bonusCodeInput.InputValue);
		}
	}

	public void OnClickReceive()
	{
		var bonusCode = bonusCodeInput.InputValue;
		if (string.IsNullOrEmpty(bonusCode))
		{
			return;
		}
		CommunicateServer(new BonusCodeCampaignReceiveRequest(bonusCode), _response =>
		{
			ShowResult(_response as BonusCodeCampaignReceiveResponse);
		});
	}

	private void ShowResult(BonusCodeCampaignReceiveResponse response)
	{
		// A non-empty failure message means nothing was received, so no sound or present list
		// follows.
		if (!string.IsNullOrEmpty(response.FailedMessage))
		{
			ShowDialogView(response.FailedMessage);
			return;
		}

		CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
		var presentListView = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab, true, true);
		presentListView.Initialize(response.CampaignTitle, response.UserPresents, response.AssetDictionary);
	}
}
