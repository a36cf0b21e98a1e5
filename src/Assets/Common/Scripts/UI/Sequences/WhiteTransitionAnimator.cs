/*
 * Plays a two-part white transition: PlayToCover runs the before animation and leaves a white
 * cover up, then PlayFromCover runs the after animation, which closes the cover midway through a
 * named callback. Both parts block touches with a plain view at the same depth until their
 * animation ends. Initialize must have loaded the animation asset before PlayToCover runs, since
 * the asset arrives through a callback.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class WhiteTransitionAnimator : MonoBehaviour
{
    private class PartsRootName
    {
        public static readonly string TransitionBefore = "transition_before";
        public static readonly string TransitionAfter = "transition_after";
    }

    private class CallbackKey {
        /// <summary>
        /// Callback name fired from inside the after animation, at which point the white cover is
        /// closed.
        /// </summary>
        public static readonly string CoverWhite = "cover_white";
    }

    SsAnimationAsset eventPopupAsset;
    SsMotionView switchTransitionalMotionView;
    WhiteCoverView coverView;
    PlainView touchDefenseView;
    LayerDefine.LayerDepth depth;

    public void Initialize(LayerDefine.LayerDepth depth)
    {
        this.depth = depth;

        // The asset is set in a callback, so eventPopupAsset stays null until the preload service
        // delivers it.
        PreloadAssetService.SharedInstance.GetAsset(PreloadAssetCodes.AnimationEventPopup, (_asset) =>
        {
            eventPopupAsset = new SsAnimationAsset();
            eventPopupAsset.Initialize(_asset);
        });
    }

    public void PlayToCover( System.Action completion )
    {
        // Views left from an earlier run are closed before new ones are added.
        if (switchTransitionalMotionView != null)
        {
            switchTransitionalMotionView.Close();
        }
        if (coverView != null)
        {
            coverView.Close();
        }

        BeginTouchDefense();
        switchTransitionalMotionView = AppApplication.AddViewOnRootGameObject<SsMotionView>(SsMotionView.Prefab, depth);
        var rootPrefab = eventPopupAsset.GetRootPrefab(PartsRootName.TransitionBefore);
        switchTransitionalMotionView.PlayOnce(rootPrefab, Vector3.zero, true, (_go) =>
        {
            // The cover is added only once the before animation finishes, and touches are released
            // then.
            coverView = AppApplication.AddViewOnRootGameObject<WhiteCoverView>(WhiteCoverView.Prefab, depth);
            EndTouchDefense();
            if (completion != null)
            {
                completion();
            }
        });
    }

    public void PlayFromCover( System.Action completion = null )
    {
        // Runs only after a PlayToCover that produced both the motion view and the cover;
        // otherwise it returns without calling completion.
        if (switchTransitionalMotionView == null || coverView == null)
        {
            return;
        }

        BeginTouchDefense();

        var rootPrefab = eventPopupAsset.GetRootPrefab(PartsRootName.TransitionAfter);
        // Plays on the motion view from PlayToCover rather than on a new one.
        var animetionView = switchTransitionalMotionView.PlayOnce(rootPrefab, Vector3.zero, true, (_go) =>
        {
            if (switchTransitionalMotionView != null)
            {
                switchTransitionalMotionView.Close();
            }
            EndTouchDefense();
            if (completion != null)
            {
                completion();
            }
        });

        var callbackDictionary = new Dictionary<string,System.Action>();
        callbackDictionary.Add(CallbackKey.CoverWhite, () =>
        {
            if (coverView != null)
            {
                coverView.Close();
            }
        });
        SsMotionUtil.SetCallBack(animetionView, callbackDictionary);
    }

    private void OnDestroy()
    {
        if (switchTransitionalMotionView != null)
        {
            switchTransitionalMotionView.Close();
        }
        if (coverView != null)
        {
            coverView.Close();
        }
        EndTouchDefense();
    }

    private void BeginTouchDefense()
    {
        // A second call while a defense view exists adds nothing.
        if (touchDefenseView == null)
        {
            touchDefenseView = AppApplication.AddViewOnRootGameObject<PlainView>(PlainView.Prefab, depth);
            // Gives the defense view's layer a TouchEventListener so that layer takes touches
            // during the animation.
            TouchEventListener.Get(touchDefenseView.Layer.gameObject);
        }
    }

    private void EndTouchDefense()
    {
        if (touchDefenseView != null)
        {
            touchDefenseView.Close();
            touchDefenseView = null;
        }
    }
}
