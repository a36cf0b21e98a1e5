/*
 * Drives a single Live2D character: loads its costume model, plays motions, comments and voices,
 * and keeps lip movement in step with audio. Initialize must run first. It creates the view and
 * readies the model; once the model is ready it wires taps and sets initialized, so Update starts
 * syncing AutoSpeak with the voice audio layer. Talk and the PlayVoice overloads share
 * nowPlayingVoice, which Update reads to decide whether automatic mouth movement applies.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class Live2DCharacterHelper : MonoBehaviour
{
	[SerializeField]
	private GKUILayer characterLayer;
	[SerializeField]
	private GKUILayer characterTapLayer;
	[SerializeField]
	private Transform characterPosition;
	[SerializeField]
	private UILabel characterName;
	[SerializeField]
	private UILabel characterMessage;
	private Character character;
	private Costume costume;
	private Dictionary<string, Voice> voiceMap;
	private List<string> comments;
	private Live2DView live2DView;
	private Live2DService live2DService;
	private TouchEventListener touchEventListener;
	private bool IsAutoSpeak;
	private Voice nowPlayingVoice;
	/// <summary>
	/// Replaced in Initialize by the object name plus a GUID, so OnDestroy stops only the audio
	/// this instance started.
	/// </summary>
	private string instanceId = "Live2DCharacterHelper";
	private bool initialized;
	/// <summary>
	/// Compared against summed callback intervals in EnableNoTouchVoice; at 0.1 per tick that is
	/// 150 ticks without a click.
	/// </summary>
	private static readonly float noTouchTimeThreshold = 15f;
	public List<string> MotionNames
	{
		get
		{
			return live2DService.GetMotionKeys(costume.CostumeAssetCode);
		}
	}

	public void Initialize(Character character, Costume costume, List<Voice> voices, Dictionary<string, Asset> assetMap, Asset motionAsset, Action completion)
	{
		initialized = false;
		IsAutoSpeak = false;
		instanceId = string.Format("{0}-{1}", name, Guid.NewGuid().ToString());
		this.character = character;
		this.costume = costume;
		// The voice map survives repeated Initialize calls, and voices are merged in by asset code
		// rather than replacing the map.
		if (voiceMap == null)
		{
			voiceMap = new Dictionary<string, Voice>();
		}
		if (voices != null)
		{
			voices.ForEach(delegate(Voice _voice)
			{
				voiceMap.Merge(_voice.AssetCode, _voice);
			});
		}
		comments = new List<string>(this.character.CommentsMap.Map.Values);
		UIUtil.TrySetText(characterName, SingletonInstance<CharacterNameCatalog>.SharedInstance.GetFirstName(costume.CharacterId));
		// Closes the view from a previous Initialize before making a new one.
		if (live2DView != null)
		{
			live2DView.Close();
		}
		live2DView = this.ParentController().AddView<Live2DView>(Live2DView.Prefab, (LayerDefine.LayerDepth)characterLayer.LayerDepth);
		live2DView.Show();
		live2DService = live2DView.Live2DService;
		// Only the costume's model is loaded; assetMap must contain the costume asset code or the
		// indexer throws KeyNotFoundException.
		live2DService.Ready(new Dictionary<string, Asset>
		{
			{
				costume.CostumeAssetCode,
				assetMap[costume.CostumeAssetCode]
			}
		}, motionAsset, delegate
		{
			if (characterTapLayer != null)
			{
				PlainView tapView = this.ParentController().AddView<PlainView>(PlainView.Prefab, (LayerDefine.LayerDepth)characterTapLayer.LayerDepth);
				touchEventListener = ComponentUtil.GetComponent<TouchEventListener>(tapView.Layer.gameObject);
				touchEventListener.onClick += delegate(GameObject _go, Vector2 _position)
				{
					OnTapCharacter(_position.ConvertPositionLocalToWorld(tapView.Layer.gameObject));
				};
			}
			// Set only after the model is ready, so Update does not drive AutoSpeak before then.
			initialized = true;
			completion();
		});
	}

	/// <summary>
	/// Each frame, AutoSpeak is turned off while a non-lip-sync voice is current. Otherwise it is
	/// turned on while the voice audio layer plays and off when it stops. IsAutoSpeak keeps the
	/// call from repeating every frame.
	/// </summary>
	private void Update()
	{
		if (initialized)
		{
			if (nowPlayingVoice != null && !nowPlayingVoice.LipSync)
			{
				if (IsAutoSpeak && live2DService != null)
				{
					live2DService.AutoSpeak(costume.CostumeAssetCode, b: false);
					IsAutoSpeak = false;
				}
			}
			else if (Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.Voice))
			{
				if (!IsAutoSpeak && live2DService != null)
				{
					live2DService.AutoSpeak(costume.CostumeAssetCode, b: true);
					IsAutoSpeak = true;
				}
			}
			else if (IsAutoSpeak && live2DService != null)
			{
				live2DService.AutoSpeak(costume.CostumeAssetCode, b: false);
				IsAutoSpeak = false;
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
		// The first step places the model off-screen left with its effect motion and idle pose.
		// The second moves it to characterPosition's x and shows a forced greeting without voice.
		ActionChainManager actionChainManager = ActionChainManager.Create(base.gameObject);
		actionChainManager.Add(delegate()
		{
			live2DService.Show(costume.CostumeAssetCode, StoryConstants.X.LeftOffScreen);
			live2DService.SetEffectMotion(costume.CostumeAssetCode, b: true);
			PlayIdleMotion();
		});
		actionChainManager.Add(delegate()
		{
			live2DService.Show(costume.CostumeAssetCode, characterPosition.localPosition.x);
			Talk(isForce: true, isWithVoice: false);
		});
		actionChainManager.Execute();
	}

	public void PlaySpecificMotion(string motionKey, string comment)
	{
		live2DService.Motion(costume.CostumeAssetCode, motionKey);
		if (characterMessage != null)
		{
			SetComment(comment);
		}
	}

	public void SetComment(string comment)
	{
		// The user-name placeholder is swapped only when the user has a story name; the tone is
		// then picked from the name label's text.
		if (Service<UserService>.SharedInstance.User.StoryName != null)
		{
			comment = comment.Replace(UserStorySetting.UserNamePlaceHolder, Service<UserService>.SharedInstance.User.StoryName);
		}
		characterMessage.text = comment;
		CharacterToneUtil.ApplyToUILabel(characterMessage, characterName.text);
	}

	public void PlayRandomMotion(bool isForce = false)
	{
		// Skipped while a motion is playing unless forced; the motion key and the comment are
		// picked independently at random.
		if (!live2DService.IsPlayingMotion(costume.CostumeAssetCode) || isForce)
		{
			List<string> motionKeys = live2DService.GetMotionKeys(costume.CostumeAssetCode);
			int index = UnityEngine.Random.Range(0, motionKeys.Count);
			live2DService.Motion(costume.CostumeAssetCode, motionKeys[index]);
			int index2 = UnityEngine.Random.Range(0, comments.Count);
			if (characterMessage != null)
			{
				SetComment(comments[index2]);
			}
		}
	}

	public void PlayIdleMotion(bool isForce = false)
	{
		if (!live2DService.IsPlayingMotion(costume.CostumeAssetCode) || isForce)
		{
			live2DService.Motion(costume.CostumeAssetCode, Live2DService.Constants.IdleMotionName);
		}
	}

	public void Talk(bool isForce, bool isWithVoice)
	{
		string text = string.Empty;
		// Integer Random.Range excludes the maximum, so num is 1 or 2: half the time the general
		// voice, otherwise the voice for the current time of day.
		int num = UnityEngine.Random.Range(1, 3);
		if (num == 1)
		{
			text = character.VoiceAssetCodeGeneral;
		}
		else
		{
			switch (Watch.NowTimeType)
			{
			case Watch.TimeType.Morning:
				text = character.VoiceAssetCodeMorning;
				break;
			case Watch.TimeType.Afternoon:
				text = character.VoiceAssetCodeAfternoon;
				break;
			case Watch.TimeType.Evening:
				text = character.VoiceAssetCodeEvening;
				break;
			default:
				text = character.VoiceAssetCodeNight;
				break;
			}
		}
		Voice value = null;
		string comment = character.CommentMain;
		string motion = Live2DService.Constants.IdleMotionName;
		// Without a voice code or a matching voice, the character's main comment and the idle
		// motion are used.
		if (!string.IsNullOrEmpty(text) && voiceMap.TryGetValue(text, out value))
		{
			comment = value.Comment;
			motion = value.Motion;
		}
		if (!live2DService.IsPlayingMotion(costume.CostumeAssetCode) || isForce)
		{
			PlaySpecificMotion(motion, comment);
			if (isWithVoice)
			{
				PlayVoice(text);
				// Assigned after PlayVoice because PlayVoice(string) resets nowPlayingVoice to
				// null.
				nowPlayingVoice = value;
			}
		}
	}

	public void OnTapCharacter(Vector2 worldPosition)
	{
		// Talk runs only when the tap lands on a hit area; it is not forced, so an ongoing motion
		// blocks it.
		L2DHitArea.HitAreaType? num = live2DService.Tap(costume.CostumeAssetCode, worldPosition);
		if (num.HasValue)
		{
			Talk(isForce: false, isWithVoice: true);
		}
	}

	public void MoveHorizontalByLinear(Vector2 characterPosition, float slideDuration, Action completion)
	{
		// Only the x of characterPosition is used; the move is linear over slideDuration, and
		// completion may be null.
		live2DView.Live2DService.Move(costume.CostumeAssetCode, characterPosition.x, slideDuration, iTween.EaseType.linear, delegate
		{
			if (completion != null)
			{
				completion();
			}
		});
	}

	public void PlayMotion(string motionName)
	{
		live2DView.Live2DService.Motion(costume.CostumeAssetCode, motionName);
	}

	public void PlayVoice(Voice voice)
	{
		if (voice != null)
		{
			PlaySpecificMotion(voice.Motion, voice.Comment);
			PlayVoice(voice.AssetCode);
			// Must follow PlayVoice(string), which clears it.
			nowPlayingVoice = voice;
		}
	}

	public void PlayVoice(string voiceAssetCode)
	{
		// Cleared so Update treats playback started from a bare asset code as needing AutoSpeak
		// until a caller sets a Voice.
		nowPlayingVoice = null;
		Service<AudioPlayService>.SharedInstance.PlayOnce(instanceId, voiceAssetCode, AudioPlayService.AudioLayerType.Voice, _isLoop: true);
	}

	public void EnableNoTouchVoice()
	{
		// Needs the tap listener from Initialize and a no-touch voice present in voiceMap;
		// otherwise nothing is scheduled.
		if (!(touchEventListener == null) && !string.IsNullOrEmpty(character.VoiceAssetCodeNotouch))
		{
			Voice value = null;
			if (voiceMap.TryGetValue(character.VoiceAssetCodeNotouch, out value))
			{
				float elapsedTimeLastTap = 0f;
				CallBackPerInterval component = ComponentUtil.GetComponent<CallBackPerInterval>(base.gameObject);
				component.Interval = 0.1f;
				// Each tick adds the interval; at the threshold the no-touch voice plays and the
				// timer stops. Any click resets the count and restarts the timer.
				component.Callback = delegate
				{
					elapsedTimeLastTap += component.Interval;
					if (elapsedTimeLastTap >= noTouchTimeThreshold)
					{
						PlayVoice(value);
						component.Doing = false;
					}
				};
				component.Doing = true;
				touchEventListener.onClick += delegate
				{
					elapsedTimeLastTap = 0f;
					component.Doing = true;
				};
			}
		}
	}

	public bool IsPlayingMotion()
	{
		return live2DService.IsPlayingMotion(costume.CostumeAssetCode);
	}

	/// <summary>
	/// Same two-step entrance as ShowCharacters, without the greeting.
	/// </summary>
	public void Show()
	{
		ActionChainManager actionChainManager = ActionChainManager.Create(base.gameObject);
		actionChainManager.Add(delegate()
		{
			live2DService.Show(costume.CostumeAssetCode, StoryConstants.X.LeftOffScreen);
			live2DService.SetEffectMotion(costume.CostumeAssetCode, b: true);
			PlayIdleMotion();
		});
		actionChainManager.Add(delegate()
		{
			live2DService.Show(costume.CostumeAssetCode, characterPosition.localPosition.x);
		});
		actionChainManager.Execute();
	}
}
