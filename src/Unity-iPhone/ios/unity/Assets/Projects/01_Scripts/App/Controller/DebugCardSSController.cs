/*
 * Debug viewer for mini-character animations. onWillAppear optionally takes an asset code from the
 * parameter and loads the character names. onAppear fills the character selector; picking a name
 * loads that character's asset codes into a second selector. Either the typed or the selected code
 * can be played. ShowViewer asks the server for that asset, hides the input, adds a
 * MiniCharacterView to the parent controller and, once it is ready, shows the character and starts
 * the wait motion. A back-key handler tears the viewer down and returns to the input. Motion
 * buttons play numbered sequences while the view exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DebugCardSSController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string AssetCode = "AssetCode";
	}

	/// Prefabのパス
	public static string PrefabDirPath { get { return "Prefabs/Dev"; } }

	/// Prefabの名前
	public static string PrefabName { get { return "DebugCardSSController"; } }

	[SerializeField]
	private UIInput assetCodeInputField = null;
	[SerializeField]
	private PopupTextSelector characterSelector = null;
	[SerializeField]
	private PopupTextSelector assetCodeSelector = null;
	[SerializeField]
	private UILabel modelNameLabel = null;
	[SerializeField]
	private GameObject inputRoot = null;
	[SerializeField]
	private GameObject viewerRoot = null;

	private MiniCharacterView miniCharacterView;

	private static readonly Vector3 MiniCharacterPosition = new Vector3(-200f, 0f, 0f);
	/// <summary>
	/// Highest motion number played in a sequence; after it, the counter goes back to 1.
	/// </summary>
	private static readonly int MaxMotionNumber = 5;
	// ミニキャラモーションの現在の回数
	private int currentMotionNumber = 1;

	private Dictionary<string, Asset> assetDictionary;
	/// <summary>
	/// Code of the asset on screen. It also prefills the input on the next onAppear, and the
	/// back-key handler clears it.
	/// </summary>
	string assetCodeString;
	List<string> characterFirstNames;

	// controllerパラメータ、create or update後、最初のnext時
	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
	{
		// The parameter may be null, in which case the input starts from whatever assetCodeString
		// already holds.
		if (controllerParameter != null)
		{
			assetCodeString = controllerParameter.GetValue<string>(ParameterKey.AssetCode);
		}

		var request = new DevCharacterFirstNameRequest();
		CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
		{
			var response = _response as DevCharacterFirstNameResponse;
			characterFirstNames = response.CharacterFirstNames;

			// 完了
			completion(GameKit.ControllerTransitionStatus.Completed);
		}, completion);
	}

	// 画面描画直前
	public override void onAppear()
	{
		// すでに入力されていた場合はそれを保持しておく
		assetCodeInputField.value = assetCodeString;

		characterSelector.Initialize(characterFirstNames, false, null, null, (string selectedText) =>
		{
			// とりあえずの実行
			var request = new DevSSAssetListRequest(selectedText);

			CommunicateServer(request, (ServerResponse _response) =>
			{
				var response = _response as DevSSAssetListResponse;
				// Each character choice replaces the asset code list. The selector has no change
				// callback, so playing from it reads its Current value.
				assetCodeSelector.Initialize(response.AssetCodes, false, null, null, null);
			});
		});
	}

	public void OnClickPlayButton()
	{
		ShowViewer(assetCodeInputField.value);
	}

	public void OnClickPlayButton2()
	{
		ShowViewer(assetCodeSelector.Current);
	}

	// アセットコードを送り、レスポンスからassetDictionaryを取得
	void ShowViewer(string assetCode)
	{
		var request = new DevSSAssetRequest(assetCode);

		CommunicateServer(request, (ServerResponse _response) =>
		{
			// The response must contain the requested code as a key; otherwise an error dialog is
			// shown and the input stays visible.
			if (!_response.AssetDictionary.ContainsKey(assetCode))
			{
				var dialog = this.PresentModalView<DialogView>(DialogView.Prefab);
				dialog.Initialize("エラー", "アセットが見つかりません",
					() => {},
					null);
				return;
			}
			assetCodeString = assetCode;
			// アセットが見つかったため、inputを消してviewerを出す
			GameKit.UIUtil.TrySetActive(inputRoot, false);
			GameKit.UIUtil.TrySetActive(viewerRoot, true);
			GameKit.UIUtil.TrySetText(modelNameLabel, assetCode);

			// 描画に必要なアセットだけをまとめる
			var assetDictionary = new Dictionary<string, Asset>();
			// Only the requested asset is passed to Ready, not the whole response dictionary.
			assetDictionary.Add(assetCode, _response.AssetDictionary[assetCode]);

			// Readyとして描画に必要なものをすべてそろえる
			miniCharacterView = this.ParentController().AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.SecondGameLayerL5);

			// Show and the first motion run only after Ready and EnableEffect have both called
			// back.
			miniCharacterView.SsMotionManager.Ready(assetDictionary, () =>
			{
				miniCharacterView.EnableEffect(() =>
				{
					miniCharacterView.SsMotionManager.Show(assetCode, MiniCharacterPosition);
					StartPlayMotion(MiniCharacterView.MotionType.Wait);

					// 戻るボタンをリマインダー格納する。
					GameKit.Service<BackKeyService>.SharedInstance.AddViewType(() =>
						{
							// 消す操作をまとめる
							miniCharacterView.SsMotionManager.Hide(assetCodeString);
							// Destroyはすぐには消えない、フレームの最後に消えるので_viewは呼び出したところからnullになる。
							GameObject.Destroy(miniCharacterView.gameObject);
							// With the field null, PlayMotion ignores motion buttons once the
							// viewer is closed.
							miniCharacterView = null;
							assetCodeString = null;
							ShowInput();
						});
				});
			});
		});
	}

	private void ShowInput()
	{
		GameKit.UIUtil.TrySetActive(inputRoot, true);
		GameKit.UIUtil.TrySetActive(viewerRoot, false);
	}

	// event

	public void OnClickedBirthdayButton()
	{
		StartPlayMotion(MiniCharacterView.MotionType.Dance);
	}

	public void OnClickedDanceButton()
	{
		StartPlayMotion(MiniCharacterView.MotionType.Dance);
	}

	public void OnClickedVocalButton()
	{
		StartPlayMotion(MiniCharacterView.MotionType.Vocal);
	}

	public void OnClickedPerfButton()
	{
		StartPlayMotion(MiniCharacterView.MotionType.Perf);
	}

	public void OnClickedWaitButton()
	{
		StartPlayMotion(MiniCharacterView.MotionType.Wait);
	}

	public void OnClickedSpecialDanceButton()
	{
		StartPlaySpecialMotion(MiniCharacterView.MotionType.Dance);
	}

	public void OnClickedSpecialVocalButton()
	{
		StartPlaySpecialMotion(MiniCharacterView.MotionType.Vocal);
	}

	public void OnClickedSpecialPerfButton()
	{
		StartPlaySpecialMotion(MiniCharacterView.MotionType.Perf);
	}

	// private functions

	// モーションを再生する(1-3)
	private void StartPlayMotion(MiniCharacterView.MotionType motionType)
	{
		// Plays numbers 1 through 5 in a row. Each finished motion raises the counter, and the
		// next one starts while it is at most MaxMotionNumber.
		currentMotionNumber = 1;
		PlayMotion(motionType);
	}

	// 特別モーションを再生する(4-5)
	private void StartPlaySpecialMotion(MiniCharacterView.MotionType motionType)
	{
		// Starting at 4 plays 4 and then 5, after which the counter returns to 1.
		currentMotionNumber = 4;
		PlayMotion(motionType);
	}

	// モーションを再生する
	private void PlayMotion(MiniCharacterView.MotionType motionType)
	{
		if (miniCharacterView != null)
		{
			// Example: starting at 4, motion 4 ends and the counter becomes 5, so motion 5 plays.
			// When that ends the counter becomes 6, which exceeds 5, so it resets to 1 and
			// playback stops.
			miniCharacterView.PlayOnce(assetCodeString, motionType, currentMotionNumber,
				(string _) =>
				{
					// あらかじめ定義されている最大回数を超えた場合は1に戻す
					currentMotionNumber++;
					if (currentMotionNumber <= MaxMotionNumber)
					{
						PlayMotion(motionType);
					}
					else
					{
						// 次回実行時のために1に戻す
						currentMotionNumber = 1;
					}
				}
			);
		}
	}
}
