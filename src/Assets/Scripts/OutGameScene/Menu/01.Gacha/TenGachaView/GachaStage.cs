/*
 * Runs the stage performance before the gacha results, built around the first pulled card.
 * Initialize must run first. It hides the cutin texture, swaps shaders on the mini character's
 * materials and adds a MiniCharacterView whose cameras join the cameras list. It then loads the
 * background and shows the mini character before calling completion. Play branches on
 * animationType: Free uses the common stage, and other types use the rare stage with a penlight,
 * an optional screen effect and a special ending. Named keys on the running animations trigger the
 * cutin, the white-out and the result. Update keeps every camera following the stage's camera part
 * until the stage ends.
 */
using GameKit;
using UnityEngine;
using System.Collections.Generic;

public class GachaStage : MonoBehaviour {
	[SerializeField]
	private List<Camera> cameras;
	[SerializeField]
	private SsMotionView stageEffectView;
	[SerializeField]
	private SsMotionView backgroundEffectView;
	[SerializeField]
	private SsMotionView whiteEffectView;
	[SerializeField]
	private SsMotionView tapEffectView;
	[SerializeField]
	private UITexture backgroundTexture;
	/// <summary>
	/// Hidden until a PlayCharacterCutin key. It is then bound to the cutin animation's
	/// ObjectNames.CharacterCutin part with TransformBinder.
	/// </summary>
	[SerializeField]
	private UITexture characterCutinTexture;
	[SerializeField]
	private UISprite blackCover;
	[SerializeField]
	private UILabel specialComment;
	[SerializeField]
	private TouchEventListener touchEventListener;

	private static readonly Vector3 miniCharacterCenterPosition = new Vector3(-10f, 35f, 0f);
	private static readonly Vector3 miniCharacterScale = new Vector3(0.15f, 0.15f, 1f);

	private GachaAnimationType animationType;
	private SsAnimationAsset commonAnimationAsset;
	private SsAnimationAsset rareAnimationAsset;
	private Dictionary<string, Asset> assetMap;
	/// <summary>
	/// Camera part of the running stage animation. While it is non-null, Update copies it onto
	/// every camera each frame.
	/// </summary>
	private GameObject animationCameraObject;
	private UserCard firstUserCard;
	private MiniCharacterView miniCharacterView;
	private string gachaScreenEffectName;

	public void Initialize(GachaAnimationType animationType, List<UserCard> userCards, Dictionary<string, Asset> assetMap,
		SsAnimationAsset commonAnimationAsset, SsAnimationAsset rareAnimationAsset, string gachaScreenEffectName, System.Action completion) {
		this.animationType = animationType;
		this.assetMap = assetMap;
		this.commonAnimationAsset = commonAnimationAsset;
		this.rareAnimationAsset = rareAnimationAsset;
		this.gachaScreenEffectName = gachaScreenEffectName;
		
		// Requires at least one card; only the first one drives the stage.
		firstUserCard = userCards[0];
		characterCutinTexture.SetTextureFromAsset(assetMap, firstUserCard.TransparentFullAssetCode);
		characterCutinTexture.gameObject.SetActive(false);
		
		specialComment.text = string.Empty;
		
		// Throws KeyNotFoundException if the map lacks the mini character asset code.
		var miniCharacterAsset = assetMap[firstUserCard.MiniCharacterAssetCode];
		MakeCharacterGray(miniCharacterAsset);
		// Single-entry map keyed by the card ID string, which is the same key used later for Show,
		// PlayLoop and Hide.
		var ssMotionAssetMap = new Dictionary<string, Asset> { { firstUserCard.CardId.ToString(), miniCharacterAsset } };
		miniCharacterView = this.ParentController().AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL7);
		miniCharacterView.DisableEffect();
		// Added so that AdjustCameras moves the mini character's cameras together with the stage's
		// own.
		cameras.AddRange(miniCharacterView.Cameras);
		
		var backgroundAssetCode = string.Empty;
		if (animationType == GachaAnimationType.Free) {
			backgroundAssetCode = PreloadAssetCodes.Background27;
		}
		else {
			backgroundAssetCode = PreloadAssetCodes.Background28;
		}
		// The callbacks nest. The background texture is set first, then the mini character is
		// readied and shown, and only then does completion tell the caller that Play may start.
		Service<PreloadAssetService>.SharedInstance.GetAsset(backgroundAssetCode, delegate(Asset _asset) {
			backgroundTexture.SetTexture(_asset.GetMainAsset<Texture2D>());
		
			miniCharacterView.SsMotionManager.Ready(ssMotionAssetMap, delegate() {
				miniCharacterView.SsMotionManager.Show(firstUserCard.CardId.ToString(), miniCharacterCenterPosition, miniCharacterScale);
				completion();
			});
		});
	}
	
	public void Play(System.Action completion) {
		// The comparison treats every enum value ordered after Free as paid. The cheer plays with
		// 0.4 here and with 0.8 at the ZoomStage key.
		if (animationType > GachaAnimationType.Free) CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Cheer, 0.4f);
		whiteEffectView.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.WhiteIn), Vector3.zero, true, delegate(GameObject _instanceObject) {});
		
		if (animationType == GachaAnimationType.Free) {
			// Runs when the stage motion view calls back. Cameras return to size 1 at the origin,
			// tracking stops, the mini character is hidden and the black cover is shown.
			var animationObject = stageEffectView.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.Stage), Vector3.zero, true, delegate(GameObject _instanceObject) {
				animationCameraObject = null;
				AdjustCameras(1f, Vector3.zero);
				HideMiniCharacters();
				ShowBlackCover();
			});
			var nameObjectMap = SsMotionUtil.GetNameObjectMap(animationObject);
			// Tracking starts at once and continues in Update until the end callback clears the
			// field.
			animationCameraObject = nameObjectMap[ObjectNames.Camera];
			AdjustCameras(animationCameraObject.transform.localScale.x, animationCameraObject.transform.localPosition);
			ShowMiniCharacters();
			
			var nameCallbackMap = new Dictionary<string, System.Action>();
			// The result is reached in two steps: this key starts the normal white-out, and that
			// animation's PlayResult key calls completion.
			nameCallbackMap.Add(AnimationKey.PlayWhiteOutNormal, delegate() {
				var whiteOutObject = whiteEffectView.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.WhiteOutNormal), Vector3.zero, true, delegate(GameObject _instanceObject) {});

				var nameCallbackMap2 = new Dictionary<string, System.Action>();
				nameCallbackMap2.Add(AnimationKey.PlayResult, delegate() { completion(); });
				SsMotionUtil.SetCallBack(whiteOutObject, nameCallbackMap2);
			});
			nameCallbackMap.Add(AnimationKey.PlayCharacterCutin, delegate() {
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill);
				var cutinObject = whiteEffectView.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.CharacterCutin), Vector3.zero, true, delegate(GameObject _instanceObject) {});
				var nameObjectMap2 = SsMotionUtil.GetNameObjectMap(cutinObject);
				characterCutinTexture.gameObject.SetActive(true);
				// The texture is bound to the cutin part. The binder is removed again at
				// HideCharacterCutinNormal, along with the cutin object.
				characterCutinTexture.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap2[ObjectNames.CharacterCutin]);
				
				var nameCallbackMap2 = new Dictionary<string, System.Action>();
				nameCallbackMap2.Add(AnimationKey.HideCharacterCutinNormal, delegate() {
					Object.Destroy(characterCutinTexture.gameObject.GetComponent<TransformBinder>());
					Object.Destroy(cutinObject);
					characterCutinTexture.gameObject.SetActive(false);
				});
				SsMotionUtil.SetCallBack(cutinObject, nameCallbackMap2);
			});
			SsMotionUtil.SetCallBack(animationObject, nameCallbackMap);
		}
		else {
			// Paid uses StageRare by default, PaidSpecial uses StageRareSpecial and PaidOver4 uses
			// StageRareOver4.
			var effectName = PartsRootNames.StageRare;
			if (animationType == GachaAnimationType.PaidSpecial) {
				effectName = PartsRootNames.StageRareSpecial;
				
				// The extra screen effect is optional. It plays only when a name was given and
				// rareAnimationAsset has a root prefab by that name.
				if (gachaScreenEffectName != null) {
					var gachaScreenEffectPartsRoot = rareAnimationAsset.GetRootPrefab(gachaScreenEffectName);
					if (gachaScreenEffectPartsRoot != null) {
						backgroundEffectView.PlayOnce(gachaScreenEffectPartsRoot, Vector3.zero, true, delegate(GameObject _instanceObject) {});
					}
				}
			}
			else if (animationType == GachaAnimationType.PaidOver4) {
				effectName = PartsRootNames.StageRareOver4;
			}
			// The penlight loop runs under the stage and is destroyed in the stage's end callback.
			var penlightObject = backgroundEffectView.PlayLoop(rareAnimationAsset.GetRootPrefab(PartsRootNames.PenLight), new Vector3(0f, -120f, 0f));
			var animationObject = stageEffectView.PlayOnce(rareAnimationAsset.GetRootPrefab(effectName), Vector3.zero, true, delegate(GameObject _stageAnimationObject) {
				animationCameraObject = null;
				AdjustCameras(1f, Vector3.zero);
				HideMiniCharacters();
				ShowBlackCover();
				Object.Destroy(penlightObject);
				
				if (animationType == GachaAnimationType.PaidSpecial) {
					backgroundEffectView.PlayLoop(rareAnimationAsset.GetRootPrefab(PartsRootNames.BackgroundSpecial), Vector3.zero);
					// The comment label is cleared in Initialize and filled only here, for
					// PaidSpecial; the HideSpecialComment key deactivates it.
					specialComment.SetText(firstUserCard.Character.CommentGachaUr);
					var whiteOutObject = whiteEffectView.PlayOnce(rareAnimationAsset.GetRootPrefab(PartsRootNames.WhiteOutSpecial), Vector3.zero, true, delegate(GameObject _instanceObject) {});

					var nameCallbackMap2 = new Dictionary<string, System.Action>();
					nameCallbackMap2.Add(AnimationKey.HideSpecialComment, delegate() { specialComment.gameObject.SetActive(false); });
					// Pauses the special white-out until the player taps. The tap handler first
					// clears itself, so the restart happens only once.
					nameCallbackMap2.Add(AnimationKey.PauseWhiteOut, delegate() {
						SsMotionUtil.Pause(whiteOutObject);
						EnableTouch(delegate() {
							DisableTouch();
							SsMotionUtil.Restart(whiteOutObject);
						});
					});
					nameCallbackMap2.Add(AnimationKey.PlaySpecialVoice, delegate() {
						// When the voice asset code is missing from assetMap, the voice is skipped
						// rather than treated as an error.
						if (assetMap.ContainsKey(firstUserCard.Character.VoiceAssetCodeGachaUr)) {
							var clip = assetMap[firstUserCard.Character.VoiceAssetCodeGachaUr].MainAsset as AudioClip;
							Service<AudioPlayService>.SharedInstance.PlayOnce(name, clip, AudioPlayService.AudioLayerType.Voice, false, 1f);
						}
					});
					nameCallbackMap2.Add(AnimationKey.PlayResult, delegate() { completion(); });
					SsMotionUtil.SetCallBack(whiteOutObject, nameCallbackMap2);
				}
				else {
					var whiteOutObject = whiteEffectView.PlayOnce(rareAnimationAsset.GetRootPrefab(PartsRootNames.WhiteOutRare), Vector3.zero, true, delegate(GameObject _instanceObject) {});
					
					var nameCallbackMap2 = new Dictionary<string, System.Action>();
					nameCallbackMap2.Add(AnimationKey.PlayResult, delegate() { completion(); });
					SsMotionUtil.SetCallBack(whiteOutObject, nameCallbackMap2);
				}
			});
			var nameObjectMap = SsMotionUtil.GetNameObjectMap(animationObject);
			animationCameraObject = nameObjectMap[ObjectNames.Camera];
			AdjustCameras(animationCameraObject.transform.localScale.x, animationCameraObject.transform.localPosition);
			ShowMiniCharacters();
			
			var nameCallbackMap = new Dictionary<string, System.Action>();
			nameCallbackMap.Add(AnimationKey.ZoomStage, delegate() {
				if (animationType > GachaAnimationType.Free) CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Cheer, 0.8f);
			});
			nameCallbackMap.Add(AnimationKey.PlayCharacterCutin, delegate() {
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill);
				// Unlike the Free branch, the binder is removed and the texture hidden in the
				// cutin's end callback rather than at a key.
				var cutinObject = whiteEffectView.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.CharacterCutin), Vector3.zero, true, delegate(GameObject _instanceObject) {
					Object.Destroy(characterCutinTexture.gameObject.GetComponent<TransformBinder>());
					characterCutinTexture.gameObject.SetActive(false);
				});
				var nameObjectMap2 = SsMotionUtil.GetNameObjectMap(cutinObject);
				characterCutinTexture.gameObject.SetActive(true);
				characterCutinTexture.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap2[ObjectNames.CharacterCutin]);
			});
			SsMotionUtil.SetCallBack(animationObject, nameCallbackMap);
		}
	}
	
	/// <summary>
	/// Example: if the camera part has scale x 0.5 at local position (100, 0, 0), every camera gets
	/// orthographicSize 0.5 and that position each frame.
	/// </summary>
	void Update() {
		if (animationCameraObject != null) {
			AdjustCameras(animationCameraObject.transform.localScale.x, animationCameraObject.transform.localPosition);
		}
	}
	
	private void AdjustCameras(float size, Vector3 position) {
		foreach (var camera in cameras) {
			camera.orthographicSize = size;
			camera.transform.localPosition = position;
		}
	}
	
	/// <summary>
	/// PaidOver4 and PaidSpecial play the Vocal motion; Free and Paid play the Wait motion.
	/// </summary>
	private void ShowMiniCharacters() {
		if (animationType == GachaAnimationType.PaidOver4 || animationType == GachaAnimationType.PaidSpecial) {
			miniCharacterView.PlayLoop(firstUserCard.CardId.ToString(), MiniCharacterView.MotionType.Vocal);
		}
		else {
			miniCharacterView.PlayLoop(firstUserCard.CardId.ToString(), MiniCharacterView.MotionType.Wait);
		}
	}
	
	private void HideMiniCharacters() {
		miniCharacterView.SsMotionManager.Hide(firstUserCard.CardId.ToString());
	}
	
	/// <summary>
	/// Free sets no alpha, so the sprite keeps whatever alpha it already has. Paid gets 0.65, and
	/// PaidOver4 and PaidSpecial get 0.3.
	/// </summary>
	private void ShowBlackCover() {
		if (animationType == GachaAnimationType.PaidOver4 || animationType == GachaAnimationType.PaidSpecial) {
			blackCover.alpha = 0.3f;
		}
		else if (animationType == GachaAnimationType.Paid) {
			blackCover.alpha = 0.65f;
		}
		blackCover.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Swaps shaders on the asset's Material objects by name. MIX is tested first, so a name
	/// containing both gets the Mix shader. Other materials and non-Material objects are left as
	/// they are, and the exact type check skips subclasses of Material.
	/// </summary>
	private void MakeCharacterGray(Asset asset) {
		foreach (var loadedObject in asset.LoadedObjects) {
			if (loadedObject.GetType() == typeof(Material)) {
				var material = loadedObject as Material;
				if (material.name.Contains("MIX")) {
					material.shader = Shader.Find("Custom/Gacha/SS/Mix");
				}
				else if (material.name.Contains("ADD")) {
					material.shader = Shader.Find("Custom/Gacha/SS/Add");
				}
			}
		}
	}
	
	/// <summary>
	/// Replaces the click handler, so only the latest completion is kept; DisableTouch removes it.
	/// </summary>
	private void EnableTouch(System.Action completion) {
		var touchEventListener = TouchEventListener.Get(this.touchEventListener.gameObject);
		touchEventListener.onClick = delegate(GameObject _go, Vector2 _position) {
			completion();
		};
	}
	
	private void DisableTouch() {
		var touchEventListener = TouchEventListener.Get(this.touchEventListener.gameObject);
		touchEventListener.onClick = null;
	}
	
	/// <summary>
	/// Root prefab names. WhiteIn, WhiteOutNormal, Stage and CharacterCutin come from
	/// commonAnimationAsset, and the rest come from rareAnimationAsset.
	/// </summary>
	private struct PartsRootNames {
		public static readonly string WhiteIn = "ani_gacha_whiteIn";
		public static readonly string WhiteOutNormal = "ani_gacha_result_eff_whiteOut_def";
		public static readonly string Stage = "ani_gacha_stage";
		public static readonly string CharacterCutin = "ani_gacha_character_cutin";
		// レアアニメ
		public static readonly string StageRare = "ani_gacha_stage_rare";
		public static readonly string PenLight = "ani_gacha_penlight";
		// 星4以上確定アニメ
		public static readonly string StageRareOver4 = "ani_gacha_stage_rareOver4";
		public static readonly string StageRareSpecial = "ani_gacha_stage_rareSpecial";
		public static readonly string WhiteOutSpecial = "ani_gacha_result_eff_whiteOut_special";
		public static readonly string WhiteOutRare = "ani_gacha_result_eff_whiteOut_rare";
		public static readonly string BackgroundSpecial = "ani_gacha_result_bg_special";
	}
	
	/// <summary>
	/// Part names looked up in the maps from SsMotionUtil.GetNameObjectMap.
	/// </summary>
	private struct ObjectNames {
		public static readonly string Camera = "camera";
		public static readonly string CharacterCutin = "character_cutin";
	}
	
	/// <summary>
	/// Keys given to SsMotionUtil.SetCallBack on the stage, cutin and white-out animations.
	/// </summary>
	private struct AnimationKey {
		public static readonly string PlayWhiteOutNormal = "play_white_out_normal";
		public static readonly string PlayCharacterCutin = "play_character_cutin";
		public static readonly string HideCharacterCutinNormal = "hide_character_cutin_normal";
		public static readonly string PlayResult = "play_result";
		public static readonly string HideSpecialComment = "hide_special_comment";
		public static readonly string PlaySpecialVoice = "play_special_voice";
		public static readonly string PauseWhiteOut = "pause_white_out";
		public static readonly string ZoomStage = "zoom_stage";
	}
}
