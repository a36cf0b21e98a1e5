/*
 * Runs a timed tapping mini-game. The item count arrives as a parameter and starts a server
 * session whose response supplies the assets and cadence thresholds. After an opening animation, a
 * 0.1-second timer counts down five seconds. Meanwhile a 0.5-second evaluator turns the taps of
 * each half second into a cadence level shown by the sprite, background and mini character. When
 * time runs out the total taps are sent with the item count, the result animation plays, and a tap
 * returns to the previous screen; the back key stays suspended from onAppear until that return.
 */
using GameKit;

using UnityEngine;

public class YowapedaTrainingGameController : AppPrefabController
{
	[SerializeField]
	private UISprite timeFirstDigit;

	[SerializeField]
	private UISprite timeSecondDigit;

	[SerializeField]
	private UISprite cadenceLv;

	[SerializeField]
	private Transform touchScreenPosition;

	/// <summary>
	/// Read from the controller parameter and sent in both the start and finish requests.
	/// </summary>
	private int itemCount;
	private CollaboEventYowapedaTrainingGameStartResponse response;
	private YowapedaCyclingBackgroundAnimationView backgroundAnimationView;
	private YowapedaCyclingMiniCharacterView miniCharacterView;
	private YowapedaTrainingGameTouchView gameTouchView;

	/// <summary>
	/// Running total reported by the touch view; the finish request sends this total.
	/// </summary>
	private int currentTapCount;
	private YowapedaCyclingMiniCharacterView.CadenceLevelType currentCadenceLevel;

	// ゲームの秒数
	static readonly float gameSeconds = 5.0f;

	/// <summary>
	/// Set when the opening animation ends; the timer measures elapsed time from this point.
	/// </summary>
	private System.DateTime startTime;

	public class ParameterKey
	{
		public static readonly string ItemCount = "ItemCount";
	}

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Yowapeda";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "YowapedaTrainingGameController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

	public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
	{
		itemCount = controllerParameter.GetValue<int>(ParameterKey.ItemCount);
		var request = new CollaboEventYowapedaTrainingGameStartRequest(itemCount);

		CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
		{
			response = _response as CollaboEventYowapedaTrainingGameStartResponse;

			// 背景アニメーション
			backgroundAnimationView = AddView<YowapedaCyclingBackgroundAnimationView>(YowapedaCyclingBackgroundAnimationView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL2);
			backgroundAnimationView.Initialize(response.BackgroundAnimationAssetCode, response.AssetDictionary);

			// パートナーキャラ
			miniCharacterView = AddView<YowapedaCyclingMiniCharacterView>(YowapedaCyclingMiniCharacterView.Prefab, LayerDefine.LayerDepth.GameLayerL1);
			// The transition completes only once the mini character view reports it is ready, not
			// as soon as the response arrives.
			miniCharacterView.Initialize(response.LeftSsAssetCode, response.RightSsAssetCode, response.AssetDictionary, () =>
			{
				completion(ControllerTransitionStatus.Completed);
			});
		}, completion);
	}

	public override void onAppear()
	{
		// 戻れないように
		BackKeyService.SharedInstance.IsSuspended = true;

		currentTapCount = 0;
		currentCadenceLevel = YowapedaCyclingMiniCharacterView.CadenceLevelType.Lv1;

		// タッチエリア
		gameTouchView = AddView<YowapedaTrainingGameTouchView>(YowapedaTrainingGameTouchView.Prefab, LayerDefine.LayerDepth.UILayerL5);

		// The callback passes a running total, so the field is overwritten rather than
		// incremented.
		gameTouchView.Initialize((int _currentCount) =>
		{
			currentTapCount = _currentCount;
		});

		// Lvと回転数を判定する
		var lastIntervalTapCount = 0;
		var evaluationCadenceLevelCallback = gameObject.AddComponent<GameKit.CallBackPerInterval>();
		evaluationCadenceLevelCallback.Interval = 0.5f;
		evaluationCadenceLevelCallback.Callback = () =>
		{
			var intervalTapCount = currentTapCount - lastIntervalTapCount;
			if (intervalTapCount >= response.CadenceLevel3Threshold)
			{
				currentCadenceLevel = YowapedaCyclingMiniCharacterView.CadenceLevelType.Lv3;
			}
			else if (intervalTapCount >= response.CadenceLevel2Threshold)
			{
				currentCadenceLevel = YowapedaCyclingMiniCharacterView.CadenceLevelType.Lv2;
			}
			else
			{
				currentCadenceLevel = YowapedaCyclingMiniCharacterView.CadenceLevelType.Lv1;
			}

			lastIntervalTapCount = currentTapCount;

			UpdateCadence();
		};

		// Shows Lv1 on all three displays before the game starts.
		UpdateCadence();

		// 残り時間を更新し、時間切れで終了する
		var timerCallBack = gameObject.AddComponent<GameKit.CallBackPerInterval>();
		timerCallBack.Interval = 0.1f;
		timerCallBack.Callback = () =>
		{
			var time = GameKit.Service<TimeService>.SharedInstance.CurrentTime - startTime;
			UpdateTime(gameSeconds - time.TotalSeconds);

			// Once five seconds have passed, both callbacks are stopped and the touch area is
			// closed before the result is sent.
			if (time.TotalSeconds >= gameSeconds)
			{
				timerCallBack.Doing = false;
				evaluationCadenceLevelCallback.Doing = false;

				if (gameTouchView != null)
				{
					gameTouchView.Close();
				}
				Finish();
			}
		};

		// Shows the full 5.0 until the countdown begins.
		UpdateTime(gameSeconds);

		var openingAnimationView = this.PresentModalView<YowapedaCyclingOpeningAnimationView>(YowapedaCyclingOpeningAnimationView.Prefab);
		openingAnimationView.Initialize(response.OpeningAnimationAssetCode, response.AssetDictionary);
		openingAnimationView.Play(() =>
		{
			openingAnimationView.Close();

			// The clock and both callbacks start only here, so the opening animation's length is
			// not counted toward the five seconds.
			startTime = GameKit.Service<TimeService>.SharedInstance.CurrentTime;
			timerCallBack.Doing = true;
			evaluationCadenceLevelCallback.Doing = true;
		});
	}

	public override void PlayBGM()
	{
		if (string.IsNullOrEmpty(response.BgmAssetCode))
		{
			base.PlayBGM();
			return;
		}

		CommonAudioPlayer.PlayBGM(response.BgmAssetCode);
	}

	/// <summary>
	/// Shows the remaining time as two digit sprites to a tenth of a second, with negatives shown
	/// as 0.0. E.g. 3.47 truncates to 34, giving "sec3" and "sec0_4"; 5.0 gives "sec5" and
	/// "sec0_0".
	/// </summary>
	private void UpdateTime(double remainTime)
	{
		if (remainTime < 0.0f)
		{
			remainTime = 0.0;
		}

		// 0.0fから9.9fまで
		var remainTimeInt = System.Convert.ToInt32(System.Math.Truncate(remainTime * 10));
		var lastDigit = remainTimeInt % 10;
		var firstDigit = (remainTimeInt / 10) % 10;

		timeSecondDigit.spriteName = string.Format("sec0_{0}", lastDigit);
		timeFirstDigit.spriteName = string.Format("sec{0}", firstDigit);
	}

	// 回転数をUIに反映させる
	private void UpdateCadence()
	{
		// The sprite suffix is the level's enum value.
		cadenceLv.spriteName = string.Format("img_cadence{0}", (int)currentCadenceLevel);
		backgroundAnimationView.Play(currentCadenceLevel);
		miniCharacterView.Play(currentCadenceLevel);
	}

	/// <summary>
	/// Chains the result flow: a 0.2-second pause, then the finish request with the item count and
	/// total taps. The result animation follows with base, item-boosted and total distances, then a
	/// touch prompt, and finally the back key is re-enabled before leaving.
	/// </summary>
	private void Finish()
	{
		CollaboEventYowapedaTrainingGameFinishResponse finishResponse = null;

		var actionChain = ActionChainManager.Create(base.gameObject);

		actionChain.Wait(0.2f);

		actionChain.Add((System.Action completion) =>
		{
			var finishRequest = new CollaboEventYowapedaTrainingGameFinishRequest(itemCount, currentTapCount);
			CommunicateServer(finishRequest, (ServerResponse _response) =>
			{
				finishResponse = _response as CollaboEventYowapedaTrainingGameFinishResponse;

				completion();
			}, true);
		});

		// アニメーション表示
		actionChain.Add((System.Action completion) =>
		{
			var finishAnimationView = this.PresentModalView<YowapedaCyclingFinishAnimationView>(YowapedaCyclingFinishAnimationView.Prefab);
			finishAnimationView.Initialize(finishResponse.ItemCount, finishResponse.ResultCyclingDistanceBase, finishResponse.ResultCyclingDistanceWithItem, finishResponse.TotalCyclingDistance, response.FinishAnimationAssetCode, response.AssetDictionary);
			finishAnimationView.Play(() =>
			{
				completion();
			});
		});

		actionChain.Add((System.Action completion) =>
		{
			var layerView = TouchScreenView.PresentTouchScreenView(this, completion, LayerDefine.LayerDepth.ModalLayerL2);

			// タッチビューの座標を決める
			PositionUtil.LocalPositionAtXY(layerView.TouchScreenObject, touchScreenPosition.localPosition.x, touchScreenPosition.localPosition.y);
		});

		actionChain.Add(() =>
		{
			// The only place this screen lifts the back-key suspension set in onAppear, just
			// before going back.
			BackKeyService.SharedInstance.IsSuspended = false;
			OnClickBack();
		});

		actionChain.Execute();
	}
}
