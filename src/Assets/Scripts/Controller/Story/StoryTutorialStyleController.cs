/*
 * Story player for the tutorial. It reports full screen exactly when the root controller does. It
 * preloads the Story asset list and merges it into the inherited assets before Initialize runs,
 * and it adds a gray focus layer on the tutorial layer before the base appear logic.
 */
using System;
using System.Collections.Generic;

using GameKit;
using UnityEngine;
using Live2DViewerAction = GameKit.Live2DViewerAction;


public class StoryTutorialStyleController : StoryController
{
    public static string PrefabDirPath{ get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryTutorialStyleController"; } }

    public override bool IsFullScreen { get { return AppApplication.RootController.IsFullScreen; } }

    public override void PreloadAssetOnWillAppear(Action<IControllerTransitionStatus> completion)
    {
        // Initialize runs only inside the load callback, after the merge, so setup sees the loaded
        // assets; completion is also handed to the loader.
        Service<PreloadAssetService>.SharedInstance.LoadOnWillAppear(PreloadAssetCodeLists.Story, (Dictionary<string, Asset> _loadedAssets) => {
            assets.Merge(_loadedAssets);
            Initialize(completion);
        }, completion, false);
    }

    public override void onAppear()
    {
        AddView<FocusGrayView>(FocusGrayView.Prefab, LayerDefine.LayerDepth.TutorialGrayLayer);
        base.onAppear();
    }
}
