/*
 * Manages several Live2D characters at once, with one view per costume asset code, each on its own
 * layer. A shared touch layer turns clicks, presses and drags into callbacks naming the topmost
 * character under the pointer. Initialize builds the views and touch layer through an
 * ActionChainManager and leaves tapping disabled; ShowCharacters places the characters and then
 * enables it. PlayCharacterByVoice sets currentSpeaker and nowPlayingVoice, which Update uses to
 * run AutoSpeak on the speaking character until its voice ends.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class MultiCharacterHelper : MonoBehaviour
{
	[SerializeField]
	private LayerDefine.LayerDepth live2DViewLayerDepthType = LayerDefine.LayerDepth.BackGroundLayerL2;
	[SerializeField]
	private LayerDefine.LayerDepth tapViewLayerDepthType = LayerDefine.LayerDepth.GameLayerL1;
	/// <summary>
	/// Keyed by character asset code; GetLive2DView finds a view by asking each service whether it
	/// holds the code.
	/// </summary>
	private Dictionary<string, Live2DView> assetCodeLive2DViewMap;
	private PlainView tapView;
	/// <summary>
	/// Raised with the asset code of the topmost hit character and its hit area.
	/// </summary>
	public Action<string, L2DHitArea.HitAreaType> OnTap;
	/// <summary>
	/// Raised on press and release with the topmost character's code, even when no hit area was
	/// touched, in which case the area is null.
	/// </summary>
	public Action<string, Vector2, bool, L2DHitArea.HitAreaType?> OnPress;
	public Action<string, Vector2> OnDragStartCharacter;
	public Action<Vector2> OnDragMoveCharacter;
	public Action OnDragReleaseCharacter;
	/// <summary>
	/// Asset code to target x, used by ShowCharacters; its iteration order in Initialize sets the
	/// layer order of the views.
	/// </summary>
	private Dictionary<string, float> assetCodePositionMap;
	private string instanceId = "MultiCharacterHelper";
	private bool isAutoSpeak;
	private Voice nowPlayingVoice;
	private bool initialized;
	/// <summary>
	/// Asset code of the character whose voice is playing; null means no one is speaking and
	/// PlayCharacterByVoice may start a new voice.
	/// </summary>
	private string currentSpeaker;
	private bool isDragging;
	public void Initialize(Dictionary<string, float> assetCodePositionMap, Dictionary<string, Asset> assets, Action completion)
	{
		this.assetCodePositionMap = assetCodePositionMap;
		isAutoSpeak = false;
		currentSpeaker = null;
		// Views from an earlier Initialize are closed before the map is rebuilt.
		if (!assetCodeLive2DViewMap.IsNullOrEmpty())
		{
			Dictionary<string, Live2DView>.Enumerator enumerator = assetCodeLive2DViewMap.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, Live2DView> current = enumerator.Current;
				if (current.Value != null)
				{
					current.Value.Close();
				}
			}
		}
		assetCodeLive2DViewMap = new Dictionary<string, Live2DView>();
		if (tapView != null)
		{
			tapView.Close();
		}
		int index = 0;
		Asset motionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
		ActionChainManager actionChainManager = ActionChainManager.Create(base.gameObject);
		using (Dictionary<string, float>.Enumerator enumerator2 = assetCodePositionMap.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				KeyValuePair<string, float> item = enumerator2.Current;
				actionChainManager.Add(delegate(Action completion2)
				{
					if (assets.Asset(item.Key) != null)
					{
						// index grows only when an asset exists, so layer depths stay consecutive.
						// For codes A, B, C with B missing, A gets the base depth and C gets base
						// plus one.
						int num = (int)live2DViewLayerDepthType + index;
						Live2DView live2DView = this.ParentController().AddView<Live2DView>(Live2DView.Prefab, (LayerDefine.LayerDepth)num);
						assetCodeLive2DViewMap.Add(item.Key, live2DView);
						index++;
						live2DView.Live2DService.Ready(new Dictionary<string, Asset>
						{
							{
								item.Key,
								assets.Asset(item.Key)
							}
						}, motionAsset, delegate
						{
							completion2();
						});
					}
					else
					{
						// A missing asset still completes its step so the chain moves on.
						completion2();
					}
				});
			}
		}
		actionChainManager.Add(delegate()
		{
			tapView = MonoBehaviourExtensions.ParentController(this).AddView<PlainView>(PlainView.Prefab, tapViewLayerDepthType);
			TouchEventListener layer = tapView.Layer.gameObject.AddMissingComponent<TouchEventListener>();
			layer.onClick += delegate(GameObject _go, Vector2 _position)
			{
				OnTapCharacter(_position.ConvertPositionLocalToWorld(tapView.Layer.gameObject));
			};
			// A release (state false) ends any drag, so the next onDrag starts a new one.
			layer.onPress += delegate(GameObject _go, Vector2 _position, bool _state)
			{
				OnPressCharacter(_position.ConvertPositionLocalToWorld(tapView.Layer.gameObject), _state);
				if (!_state)
				{
					if (isDragging)
					{
						OnDragDropRelease();
					}
					isDragging = false;
				}
			};
			// The first drag event after a press starts the drag and brings that character
			// forward; later ones only report movement.
			layer.onDrag += delegate(GameObject _go, Vector2 _position, Vector2 _delta)
			{
				if (!isDragging)
				{
					OnDragDropStart(_position.ConvertPositionLocalToWorld(tapView.Layer.gameObject));
					isDragging = true;
				}
				else
				{
					OnDragDropMove(_position.ConvertPositionLocalToWorld(tapView.Layer.gameObject));
				}
			};
			// Tapping stays off until ShowCharacters has placed the characters.
			SetEnableTap(value: false);
			initialized = true;
			completion();
		});
		actionChainManager.Execute();
	}

	/// <summary>
	/// Only the current speaker is animated. For a non-lip-sync voice, AutoSpeak is switched off
	/// and the speaker cleared at once if AutoSpeak was on; if it was off, the speaker is cleared
	/// once the voice layer is silent. Otherwise AutoSpeak follows the voice layer, and the speaker
	/// is cleared when it stops.
	/// </summary>
	private void Update()
	{
		if (initialized && currentSpeaker != null && !assetCodeLive2DViewMap.IsNullOrEmpty())
		{
			Live2DView live2DView = GetLive2DView(currentSpeaker);
			if (!(live2DView == null))
			{
				if (nowPlayingVoice != null && !nowPlayingVoice.LipSync)
				{
					if (isAutoSpeak)
					{
						live2DView.Live2DService.AutoSpeak(currentSpeaker, b: false);
						isAutoSpeak = false;
						currentSpeaker = null;
					}
					else if (!Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.Voice))
					{
						currentSpeaker = null;
					}
				}
				else if (Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.Voice))
				{
					if (!isAutoSpeak)
					{
						live2DView.Live2DService.AutoSpeak(currentSpeaker, b: true);
						isAutoSpeak = true;
					}
				}
				else if (isAutoSpeak)
				{
					live2DView.Live2DService.AutoSpeak(currentSpeaker, b: false);
					isAutoSpeak = false;
					currentSpeaker = null;
				}
			}
		}
	}

	private void OnDestroy()
	{
		if (SingletonGameObject<AudioPlayService>.IsExists)
		{
			Service<AudioPlayService>.SharedInstance.Stop(instanceId);
		}
	}

	public void ShowCharacters()
	{
		if (!assetCodeLive2DViewMap.IsNullOrEmpty())
		{
			ActionChainManager actionChainManager = ActionChainManager.Create(base.gameObject);
			// Every character first appears off-screen left with its effect motion and idle pose.
			actionChainManager.Add(delegate()
			{
				Dictionary<string, Live2DView>.Enumerator enumerator = assetCodeLive2DViewMap.GetEnumerator();
				while (enumerator.MoveNext())
				{
					KeyValuePair<string, Live2DView> current = enumerator.Current;
					current.Value.Live2DService.Show(current.Key, StoryConstants.X.LeftOffScreen);
					current.Value.Live2DService.SetEffectMotion(current.Key, b: true);
					PlayMotion(current.Key, Live2DService.Constants.IdleMotionName);
				}
			});
			using (Dictionary<string, float>.Enumerator enumerator2 = assetCodePositionMap.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					KeyValuePair<string, float> item = enumerator2.Current;
					// Each character is then moved without animation to its x from
					// assetCodePositionMap.
					actionChainManager.Add(delegate(Action _completion)
					{
						MoveCharaPosition(item.Key, item.Value, animation: false, _completion);
					});
				}
			}
			actionChainManager.Add(delegate()
			{
				SetEnableTap(value: true);
			});
			actionChainManager.Execute();
		}
	}

	/// <summary>
	/// With animation, SetActive runs in the move's callback. Either way a character is left active
	/// only when it ends on screen. completion is called only when a view holds the asset code.
	/// </summary>
	public void MoveCharaPosition(string assetCode, float x, bool animation, Action completion)
	{
		if (!assetCodeLive2DViewMap.IsNullOrEmpty())
		{
			Live2DView live2DView = GetLive2DView(assetCode);
			if (!(live2DView == null))
			{
				if (animation)
				{
					live2DView.Live2DService.Move(assetCode, x, delegate(string _assetCode)
					{
						live2DView.Live2DService.SetActive(_assetCode, IsOnScreen(_assetCode));
						if (completion != null)
						{
							completion();
						}
					});
				}
				else
				{
					live2DView.Live2DService.SetPosition(assetCode, x);
					live2DView.Live2DService.SetActive(assetCode, IsOnScreen(assetCode));
					if (completion != null)
					{
						completion();
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns Vector2.zero when no view holds the asset code.
	/// </summary>
	public Vector2 GetCharacterPosition(string assetCode)
	{
		if (assetCodeLive2DViewMap.IsNullOrEmpty())
		{
			return Vector2.zero;
		}
		Live2DView live2DView = GetLive2DView(assetCode);
		if (live2DView == null)
		{
			return Vector2.zero;
		}
		return live2DView.Live2DService.GetPosition(assetCode);
	}

	private bool IsOnScreen(string assetCode)
	{
		if (assetCodeLive2DViewMap.IsNullOrEmpty())
		{
			return false;
		}
		bool result = false;
		Live2DView live2DView = GetLive2DView(assetCode);
		if (live2DView == null)
		{
			return result;
		}
		Vector2 position = live2DView.Live2DService.GetPosition(assetCode);
		// Strictly between the two off-screen x values, so a character exactly at either edge
		// counts as off screen.
		if (StoryConstants.X.LeftOffScreen < position.x && position.x < StoryConstants.X.RightOffScressn)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Returns the first view whose service holds the code, or null.
	/// </summary>
	private Live2DView GetLive2DView(string assetCode)
	{
		Live2DView result = null;
		Dictionary<string, Live2DView>.Enumerator enumerator = assetCodeLive2DViewMap.GetEnumerator();
		while (enumerator.MoveNext())
		{
			KeyValuePair<string, Live2DView> current = enumerator.Current;
			if (current.Value.Live2DService.HasCharacter(assetCode))
			{
				result = current.Value;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Gives the chosen view the highest depth among all views and hands the remaining depths to
	/// the others in map order. Example: with A, B and C at 10, 11 and 12, moving A forward sets A
	/// to 12. Removing 12 from [10, 11, 12] leaves [10, 11], so B gets 10 and C gets 11.
	/// </summary>
	private void MoveFrontLayer(string assetCode)
	{
		Live2DView live2DView = GetLive2DView(assetCode);
		if (!(live2DView == null))
		{
			List<int> list = new List<int>();
			int num = 0;
			Dictionary<string, Live2DView>.Enumerator enumerator = assetCodeLive2DViewMap.GetEnumerator();
			while (enumerator.MoveNext())
			{
				int layerDepth = enumerator.Current.Value.Layer.LayerDepth;
				list.Add(layerDepth);
				if (layerDepth > num)
				{
					num = layerDepth;
				}
			}
			live2DView.Layer.SetLayerDepth(num);
			list.Remove(num);
			int num2 = 0;
			Dictionary<string, Live2DView>.Enumerator enumerator2 = assetCodeLive2DViewMap.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				KeyValuePair<string, Live2DView> current = enumerator2.Current;
				if (current.Key != assetCode)
				{
					current.Value.Layer.SetLayerDepth(list[num2]);
					num2++;
				}
			}
		}
	}

	public void PlayMotion(string assetCode, string motionName)
	{
		if (!assetCodeLive2DViewMap.IsNullOrEmpty())
		{
			Live2DView live2DView = GetLive2DView(assetCode);
			if (!(live2DView == null))
			{
				live2DView.Live2DService.Motion(assetCode, motionName);
			}
		}
	}

	public bool IsPlayingMotion(string assetCode)
	{
		if (assetCodeLive2DViewMap.IsNullOrEmpty())
		{
			return false;
		}
		Live2DView live2DView = GetLive2DView(assetCode);
		if (live2DView == null)
		{
			return false;
		}
		return live2DView.Live2DService.IsPlayingMotion(assetCode);
	}

	public void PlayCharacterByVoice(string assetCode, Voice voice, bool withVoice)
	{
		// Ignored while another voice is playing or when voice is null.
		if (currentSpeaker == null && voice != null)
		{
			// Cleared before the motion and set afterward. currentSpeaker is set only when audio
			// plays, so a motion-only call leaves the next call free to start.
			nowPlayingVoice = null;
			PlayMotion(assetCode, voice.Motion);
			if (withVoice)
			{
				PlayVoice(voice.AssetCode);
				currentSpeaker = assetCode;
			}
			nowPlayingVoice = voice;
		}
	}

	private void PlayVoice(string voiceAssetCode)
	{
		Service<AudioPlayService>.SharedInstance.PlayOnce(instanceId, voiceAssetCode, AudioPlayService.AudioLayerType.Voice, _isLoop: true);
	}

	/// <summary>
	/// Among views reporting a hit, picks the one with the highest layer depth; the running maximum
	/// starts at 0, so only depths above 0 can win.
	/// </summary>
	private void OnTapCharacter(Vector2 worldPosition)
	{
		if (!assetCodeLive2DViewMap.IsNullOrEmpty() && OnTap != null)
		{
			int num = 0;
			string text = null;
			L2DHitArea.HitAreaType? hitAreaType = null;
			Dictionary<string, Live2DView>.Enumerator enumerator = assetCodeLive2DViewMap.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, Live2DView> current = enumerator.Current;
				L2DHitArea.HitAreaType? hitAreaType2 = current.Value.Live2DService.Tap(current.Key, worldPosition);
				if (hitAreaType2.HasValue && current.Value.Layer.LayerDepth > num)
				{
					num = current.Value.Layer.LayerDepth;
					text = current.Key;
					hitAreaType = hitAreaType2;
				}
			}
			if (text != null)
			{
				OnTap(text, hitAreaType.Value);
			}
		}
	}

	/// <summary>
	/// Unlike taps, picks the highest-depth view whether or not it was hit, and passes that view's
	/// hit area, which may be null.
	/// </summary>
	private void OnPressCharacter(Vector2 worldPosition, bool state)
	{
		if (!assetCodeLive2DViewMap.IsNullOrEmpty() && OnPress != null)
		{
			int num = 0;
			string text = null;
			L2DHitArea.HitAreaType? hitAreaType = null;
			Dictionary<string, Live2DView>.Enumerator enumerator = assetCodeLive2DViewMap.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, Live2DView> current = enumerator.Current;
				L2DHitArea.HitAreaType? hitAreaType2 = current.Value.Live2DService.Tap(current.Key, worldPosition);
				if (current.Value.Layer.LayerDepth > num)
				{
					num = current.Value.Layer.LayerDepth;
					text = current.Key;
					hitAreaType = hitAreaType2;
				}
			}
			if (text != null)
			{
				OnPress(text, worldPosition, state, hitAreaType);
			}
		}
	}

	/// <summary>
	/// Same topmost-hit search as taps; the winner is moved to the front layer before the start
	/// callback.
	/// </summary>
	private void OnDragDropStart(Vector2 worldPosition)
	{
		if (!assetCodeLive2DViewMap.IsNullOrEmpty() && OnDragStartCharacter != null)
		{
			int num = 0;
			string text = null;
			Dictionary<string, Live2DView>.Enumerator enumerator = assetCodeLive2DViewMap.GetEnumerator();
			while (enumerator.MoveNext())
			{
				KeyValuePair<string, Live2DView> current = enumerator.Current;
				if (current.Value.Live2DService.Tap(current.Key, worldPosition).HasValue && current.Value.Layer.LayerDepth > num)
				{
					num = current.Value.Layer.LayerDepth;
					text = current.Key;
				}
			}
			if (text != null)
			{
				MoveFrontLayer(text);
				OnDragStartCharacter(text, worldPosition);
			}
		}
	}

	/// <summary>
	/// Reports only the pointer position, not a character.
	/// </summary>
	private void OnDragDropMove(Vector2 worldPosition)
	{
		if (!assetCodeLive2DViewMap.IsNullOrEmpty() && OnDragMoveCharacter != null)
		{
			OnDragMoveCharacter(worldPosition);
		}
	}

	private void OnDragDropRelease()
	{
		if (!assetCodeLive2DViewMap.IsNullOrEmpty() && OnDragReleaseCharacter != null)
		{
			OnDragReleaseCharacter();
		}
	}

	/// <summary>
	/// Toggles the touch layer's active state; Initialize turns it off and ShowCharacters turns it
	/// on as its last step.
	/// </summary>
	public void SetEnableTap(bool value)
	{
		UIUtil.TrySetActive(tapView.Layer, value);
	}
}
