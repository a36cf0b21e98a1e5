/*
 * Names the main BGM preload asset as this screen's BGM and reports the appear transition as done
 * immediately, with no loading or setup.
 */
using System;
using GameKit;

/// =============================================================================================
///	エフェクトコントローラー
/// =============================================================================================
public class EffectsController : AppPrefabController
{
	// =============================================================================================
	// static
	// =============================================================================================

	public static string PrefabDirPath { get { return "Prefabs/Dev"; } }
	public static string PrefabName { get { return "EffectsController"; } }

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

    /// <summary>
    /// Completion is called synchronously, so the transition never waits on this controller.
    /// </summary>
    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
		completion(ControllerTransitionStatus.Completed);
    }
}
