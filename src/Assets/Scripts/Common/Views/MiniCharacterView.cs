/*
 * Plays a character's sprite motions and, when enabled, extra effect animations on two companion
 * motion views, one drawn behind the character and one in front. EnableEffect sets up those views
 * and loads the effect asset; PlayOnce then plays the matching back and front effect parts, bound
 * to the character's motion object. The effects only play when the power-saving setting is High.
 * Closing this view closes both effect views and releases the loaded asset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class MiniCharacterView : SsMotionView
{
	/// <summary>
	/// Created lazily by EnableEffect and reused on later calls.
	/// </summary>
	private SsMotionView backEffectView;
	private SsMotionView frontEffectView;
	private bool isEffectEnabled;
	/// <summary>
	/// Stays null until the preload service returns the asset, and no effect parts play before
	/// then.
	/// </summary>
	private Asset effectAsset;

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject>("Prefabs/Common/MiniCharacterView");
		}
	}

	protected override void close()
	{
		if (backEffectView != null) {
			backEffectView.Close();
		}
		if (frontEffectView != null) {
			frontEffectView.Close();
		}
		if (effectAsset != null) {
			effectAsset.ReleaseObjects();
		}
	}

	public void DisableEffect()
	{
		isEffectEnabled = false;
	}

	public void EnableEffect(Action completion)
	{
		AppSetting setting = new AppSetting();
		// For any power-saving state other than High, completion runs at once and isEffectEnabled
		// keeps its previous value.
		if(setting.PowerSaving != AppSetting.PowerSavingState.High){
			completion();
			return;
		}

		isEffectEnabled = true;

		if (backEffectView == null) {
			// One depth below the character so that back effects draw behind it; the front view
			// uses one depth above.
			backEffectView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth - 1);
		}
		if (frontEffectView == null) {
			frontEffectView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);
		}

		// Completion runs only after the asset arrives, so callers can play motions with effects
		// ready.
		Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationCharacterEffect,
																 (Asset _asset) => {
			effectAsset = _asset;
			completion();
		});
	}

	public List<Camera> Cameras {
		get {
			// The character's own camera always comes first, followed by any effect cameras that
			// exist.
			var cameraList = new List<Camera> { Layer.LayerCamera };
			if (backEffectView != null) {
				cameraList.Add(backEffectView.Layer.LayerCamera);
			}
			if (frontEffectView != null) {
				cameraList.Add(frontEffectView.Layer.LayerCamera);
			}
			return cameraList;
		}
	}

	/// <summary>
	/// Plays motion number 1.
	/// </summary>
	public void PlayOnce(string name, MotionType motionType, Action<string> callBack, int initialFrame = 0)
	{
		PlayOnce(name, motionType, 1, callBack, initialFrame);
	}

	public void PlayOnce(string name, MotionType motionType, int number, Action<string> callBack = null, int initialFrame = 0)
	{
		SsMotionManager.PlayOnceMotion(name, GetMotionName(motionType, number), callBack, initialFrame);

		if (isEffectEnabled) {
			// Wait has no effect parts, and GetEffectPartsRootname would return null for it.
			if (motionType == MotionType.Wait) {
				return;
			}
			var baseObject = SsMotionManager.GetBaseObject(name);
			// Skips the shared effect when the motion object already carries its own.
			if (HasOriginalEffect(baseObject, motionType, number)) {
				return;
			}
			var effectPartsRootName = GetEffectPartsRootname(motionType, number);
			if (effectAsset != null && effectAsset.LoadedObjects != null) {
				var root = effectAsset.GetObject<GameObject>(effectPartsRootName).GetComponent<Script_SpriteStudio_Root>();
				var backObject = backEffectView.PlayOnce(root, effectPartsRootName + "_back", Vector3.zero, true, (_) => {});
				if (backObject != null) {
					// The bindings make the effect follow the character's position and active
					// state.
					backObject.AddComponent<TransformBinder>().Bind(baseObject);
					backObject.AddComponent<ActivationBinder>().Bind(baseObject);
				}
				var frontObject = frontEffectView.PlayOnce(root, effectPartsRootName + "_front", Vector3.zero, true, (_) => {});
				if (frontObject != null) {
					frontObject.AddComponent<TransformBinder>().Bind(baseObject);
					frontObject.AddComponent<ActivationBinder>().Bind(baseObject);
				}
			}
		}
	}

	/// <summary>
	/// A child named original_effect_all always counts; original_effect counts only for number 5 or
	/// the Special motion.
	/// </summary>
	bool HasOriginalEffect(GameObject motionObject, MotionType motionType, int number)
	{
		var transformArray = motionObject.GetComponentsInChildren<Transform>();
		foreach (var transform in transformArray) {
			if (number == 5 || motionType == MotionType.Special) {
				if (transform.name == originalEffectRootName) {
					return true;
				}
			}

			if (transform.name == originalEffectAllRootName) {
				return true;
			}

		}
		return false;
	}
	static readonly string originalEffectRootName = "original_effect";
	static readonly string originalEffectAllRootName = "original_effect_all";

	public void PlayLoop(string name, MotionType motionType, int number = 1, int initialFrame = 0)
	{
		SsMotionManager.PlayLoopMotion(name, GetMotionName(motionType, number), initialFrame);
	}

	public enum MotionType {
		Dance,
		Vocal,
		Perf,
		Wait,
		Special,
	}

	class EffectPartsRootNames {
		public static readonly string Vocal1 = "v_01";
		public static readonly string Vocal2 = "v_02";
		public static readonly string Vocal3 = "v_03";
		public static readonly string Vocal4 = "v_04";
		public static readonly string Vocal5 = "v_05_g";
		public static readonly string Dance1 = "d_01";
		public static readonly string Dance2 = "d_02";
		public static readonly string Dance3 = "d_03";
		public static readonly string Dance4 = "d_04";
		public static readonly string Dance5 = "d_05_g";
		public static readonly string Perf1 = "p_01";
		public static readonly string Perf2 = "p_02";
		public static readonly string Perf3 = "p_03";
		public static readonly string Perf4 = "p_04";
		public static readonly string Perf5 = "p_05_g";
	}

	static List<string> danceEffectPartsRootNames = new List<string>{ EffectPartsRootNames.Dance1,
		EffectPartsRootNames.Dance2, EffectPartsRootNames.Dance3, EffectPartsRootNames.Dance4, EffectPartsRootNames.Dance5 };
	static List<string> vocalEffectPartsRootNames = new List<string>{ EffectPartsRootNames.Vocal1,
		EffectPartsRootNames.Vocal2, EffectPartsRootNames.Vocal3, EffectPartsRootNames.Vocal4, EffectPartsRootNames.Vocal5 };
	static List<string> perfEffectPartsRootNames = new List<string>{ EffectPartsRootNames.Perf1,
		EffectPartsRootNames.Perf2, EffectPartsRootNames.Perf3, EffectPartsRootNames.Perf4, EffectPartsRootNames.Perf5 };

	/// <summary>
	/// Builds clip names such as Dance with number 3 giving "dance3"; Special always maps to
	/// "dance5".
	/// </summary>
	public static string GetMotionName(MotionType type, int number = 1)
	{
		switch (type) {
		case MotionType.Wait:
			return "wait";
		case MotionType.Dance:
			return "dance" + number;
		case MotionType.Vocal:
			return "vocal" + number;
		case MotionType.Perf:
			return "perf" + number;
		case MotionType.Special:
			return "dance5";
		}

		return null;
	}

	/// <summary>
	/// number is 1-based for a five-entry list, so values outside 1 to 5 throw; Wait returns null.
	/// </summary>
	public static string GetEffectPartsRootname(MotionType type, int number = 1)
	{
		switch (type) {
		case MotionType.Dance:
			return danceEffectPartsRootNames[number - 1];
		case MotionType.Vocal:
			return vocalEffectPartsRootNames[number - 1];
		case MotionType.Perf:
			return perfEffectPartsRootNames[number - 1];
		case MotionType.Special:
			// Special reuses the fifth dance entry, which matches its "dance5" motion name.
			return danceEffectPartsRootNames[4];
		}

		return null;
	}
}
