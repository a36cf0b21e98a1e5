/*
 * Holds at most one screen effect at a time, chosen by a string key. The first instance to wake
 * builds a static map from key to prefab path. SetEffect ignores empty keys and the key already
 * showing, destroys the current effect, and loads and instantiates the mapped prefab under this
 * object. It then passes the new effect the configured camera depths and viewport, and starts it.
 * Unknown keys other than "none", and prefabs that fail to load, are reported through the story
 * debug helper.
 */
using System.Collections.Generic;
using static LayerDefine;
using UnityEngine;

public class ScreenEffectView : MonoBehaviour
{
	[SerializeField] private LayerDepth foregroundCameraDepth;
	[SerializeField] private LayerDepth backgroundCameraDepth;
	[SerializeField] private UIRect viewport;

	/// <summary>
	/// These key strings are looked up in prefabPathMap; "none" has no entry and means no effect.
	/// </summary>
	public static class ScreenEffectKey
	{
		public static readonly string None = "none";

		public static class Common
		{
			public static readonly string Rain = "rain";
		}

		public static class Story
		{
			public static readonly string Feather = "feather";
			public static readonly string Confetti = "confetti";
			public static readonly string GoldConfetti = "gold_confetti";
			public static readonly string LightWindowLeft = "light_window_left";
			public static readonly string Snow = "snow";
		}

		public static class Quest
		{
			public static readonly string BlowingLeaves = "screen_effect_quest_blowing_leaves";
			public static readonly string Confetti = "screen_effect_quest_confetti";
			public static readonly string LightSunsetLeft = "screen_effect_quest_light_sunset_left";
			public static readonly string Snow = "screen_effect_quest_snow";
		}
	}

	private ScreenEffect currentEffect;
	/// <summary>
	/// Starting as "none" makes SetEffect("none") on a fresh view return early.
	/// </summary>
	private string currentEffectKey = ScreenEffectKey.None;
	/// <summary>
	/// The map is static, so every instance shares it and it is built only once.
	/// </summary>
	private static Dictionary<string, string> prefabPathMap;

	private void Awake()
	{
		if (prefabPathMap == null)
		{
			InitializePrefabPathMap();
		}
	}

	private void Start()
	{
		// Using the parent's inverse transform of a unit vector as localScale cancels the parent's
		// scale on each axis when the parent is not rotated.
		transform.localScale = transform.parent.InverseTransformVector(Vector3.one);
		// 適切な位置と回転になるよう手動で調整した値
		// 撮影に必要なサイズとDepthを保持するので移動はしないように
		transform.position = new Vector3(20, 0, 0);
		transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
	}

	private void InitializePrefabPathMap()
	{
		prefabPathMap = new Dictionary<string, string>
		{
			{ ScreenEffectKey.Common.Rain, "Prefabs/Common/ScreenEffects/BoysCommonRainEffect" },
			{ ScreenEffectKey.Story.Feather, "Prefabs/Common/ScreenEffects/BoysStoryFeatherEffect" },
			{ ScreenEffectKey.Story.Confetti, "Prefabs/Common/ScreenEffects/BoysStoryConfettiEffect" },
			{ ScreenEffectKey.Story.GoldConfetti, "Prefabs/Common/ScreenEffects/BoysStoryGoldConfettiEffect" },
			{ ScreenEffectKey.Story.LightWindowLeft, "Prefabs/Common/ScreenEffects/BoysStoryLightEffectWindowLeft" },
			{ ScreenEffectKey.Story.Snow, "Prefabs/Common/ScreenEffects/BoysStorySnowEffect" },
			{ ScreenEffectKey.Quest.BlowingLeaves, "Prefabs/Common/ScreenEffects/BoysQuestBlowingLeavesEffect" },
			{ ScreenEffectKey.Quest.Confetti, "Prefabs/Common/ScreenEffects/BoysQuestConfettiEffect" },
			{ ScreenEffectKey.Quest.LightSunsetLeft, "Prefabs/Common/ScreenEffects/BoysQuestLightEffectSunsetLeft" },
			{ ScreenEffectKey.Quest.Snow, "Prefabs/Common/ScreenEffects/BoysQuestSnowEffect" }
		};
	}

	public void SetEffect(string effectKey, bool prewarm = false)
	{
		if (string.IsNullOrEmpty(effectKey) || currentEffectKey.Equals(effectKey))
		{
			return;
		}

		EndEffect();

		// The key is recorded before the lookup, so a key that failed to load is not retried when
		// the same key is requested again.
		currentEffectKey = effectKey;

		if (prefabPathMap.ContainsKey(effectKey))
		{
			var prefab = Resources.Load(prefabPathMap[effectKey]) as GameObject;
			if (prefab != null)
			{
				currentEffect = prefab.gameObject.CreateGameObject(gameObject).GetComponent<ScreenEffect>();
				// viewport may be null, in which case ScreenEffect falls back to its letterbox
				// rule.
				currentEffect.UpdateViewport((int)foregroundCameraDepth, (int)backgroundCameraDepth, viewport);
				currentEffect.OnStartEffect(prewarm);
			}
			else
			{
				StoryDebugHelper.ScreenEffectNotFound(effectKey);
			}
		}
		else if (effectKey != ScreenEffectKey.None)
		{
			StoryDebugHelper.ScreenEffectNotFound(effectKey);
		}
	}

	public void SetEffect(string effectKey, int foregroundDepth, int backgroundDepth, bool prewarm = false)
	{
		// The depths are stored in the fields, so they also apply to later calls of the
		// two-argument overload.
		foregroundCameraDepth = (LayerDepth)foregroundDepth;
		backgroundCameraDepth = (LayerDepth)backgroundDepth;
		SetEffect(effectKey, prewarm);
	}

	public void EndEffect()
	{
		// The key is reset only when an effect object exists, so after a failed load it keeps the
		// failed key.
		if (currentEffect != null)
		{
			Destroy(currentEffect.gameObject);
			currentEffect = null;
			currentEffectKey = ScreenEffectKey.None;
		}
	}
}
