/*
 * Plays a teaser animation for an upcoming gacha and closes on a tap once the animation ends.
 * Initialize loads the animation asset, picks a sequence by rareTypeId, and hides the tap catcher.
 * Each sequence's final callback shows the catcher and sets up a one-shot tap that closes the
 * view. close() then closes whichever motion views were created.
 */
using UnityEngine;
using GameKit;

public class GachaNextAnnounceView : PlainView {
    [SerializeField]
    private GameObject touchScreen;
    [SerializeField]
    private UIEventListener tapEventListener;

    private SsAnimationAsset animationAsset;

    private SsMotionView ssMotionView1;
    private SsMotionView ssMotionView2;

    /// <summary>
    /// Names of the part roots looked up in the animation asset, one for the single-view sequence
    /// and three for the two-view sequence.
    /// </summary>
    private static class AnimationPartsRoot {
        public static readonly string SrareAnnouncePartsRootName = "srare_announce";
        public static readonly string UrareAnnouncePartsRootName1 = "urare_announce_1";
        public static readonly string UrareAnnouncePartsRootName2 = "urare_announce_2";
        public static readonly string UrareAnnouncePartsRootName3 = "urare_announce_3";
    }

    public static GameObject Prefab {
        get { return Resources.Load<GameObject>("Prefabs/Gacha/GachaNextAnnounceView"); }
    }

    public void Initialize(int rareTypeId, Asset nextAnnounceAnimationAsset) {
        animationAsset = new SsAnimationAsset();
        animationAsset.Initialize(nextAnnounceAnimationAsset);

        // Only 4 and 5 start a sequence. Any other value plays nothing, so no callback shows
        // touchScreen or sets a tap handler.
        switch (rareTypeId)
        {
            case 4:
                this.PlaySrareAnnounce(animationAsset);
                break;
            case 5:
                this.PlayUrareAnnounce(animationAsset);
                break;
        }

        UIUtil.TrySetActive(touchScreen, false);
    }

    private void PlaySrareAnnounce(SsAnimationAsset animationAsset) {
        // Adds the motion view one layer depth below this view.
        ssMotionView1 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 1));
        ssMotionView1.PlayOnce(
            partsRootPrefab: animationAsset.GetRootPrefab(AnimationPartsRoot.SrareAnnouncePartsRootName),
            position: Vector3.zero,
            callBack: _ => {
                UIUtil.TrySetActive(touchScreen, true);
                tapEventListener.onClick = go => {
                    tapEventListener.onClick = null;
                    Close();
                };
            }
        );
    }
    
    private void PlayUrareAnnounce(SsAnimationAsset animationAsset) {
        // Stacks two motion views below this view, with the second one layer above the first, so
        // what plays on ssMotionView2 draws over the looping part.
        ssMotionView1 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 2));
        ssMotionView2 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 1));
        ssMotionView1.PlayOnce(
            partsRootPrefab: animationAsset.GetRootPrefab(AnimationPartsRoot.UrareAnnouncePartsRootName1),
            position: Vector3.zero,
            callBack: _ => {
                // After the first part plays once, ssMotionView1 keeps looping the second part
                // while ssMotionView2 plays the third part once. Only the end of the third part
                // enables closing.
                ssMotionView1.PlayLoop(
                    partsRootPrefab: animationAsset.GetRootPrefab(AnimationPartsRoot.UrareAnnouncePartsRootName2),
                    position: Vector3.zero
                );
                ssMotionView2.PlayOnce(
                    partsRootPrefab: animationAsset.GetRootPrefab(AnimationPartsRoot.UrareAnnouncePartsRootName3),
                    position: Vector3.zero,
                    callBack: __ => {
                        UIUtil.TrySetActive(touchScreen, true);
                        tapEventListener.onClick = go => {
                            // Clearing the handler before Close makes the tap act only once, so
                            // repeated taps call Close a single time.
                            tapEventListener.onClick = null;
                            Close();
                        };
                    }
                );
            }
        );
    }

    protected override void close()
    {
        // Either motion view may be null. ssMotionView2 is set only by the two-view sequence, and
        // neither is set when no sequence ran.
        if (ssMotionView1 != null) { ssMotionView1.Close(); }
        if (ssMotionView2 != null) { ssMotionView2.Close(); }
    }
}
