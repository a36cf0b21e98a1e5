/*
 * Shows a looping animation on this button while a live exists and removes it when none does,
 * switching the button's collider on or off to match. Initialize must supply the animation asset
 * before UpdateView is called. The spawned animation object is kept in a field, so repeated calls
 * neither duplicate nor leak it.
 */
using UniRx;
using UnityEngine;

/// <summary>
/// クエストライブボタン
/// </summary>
public class QuestLiveButton : MonoBehaviour
{
    #region member properties

    [SerializeField]
    private SsMotionView ssMotionView;

    /// <summary>
    /// Source of the looping prefab; it is null until Initialize runs.
    /// </summary>
    private SsAnimationAsset uiAnimationAsset;

    private GameObject liveAppearAnimationObject;

    #endregion

    #region class definition

    private class PartsRootNames
    {
        public static readonly string LiveExists = "ani_raid";
    }

    #endregion

    #region public method

    /// <summary>
    /// Initialize()
    /// </summary>
    /// <param name="uiAnimationAsset">UIAnimationAsset</param>
    public void Initialize(SsAnimationAsset uiAnimationAsset)
    {
        this.uiAnimationAsset = uiAnimationAsset;
    }

    /// <summary>
    /// ビューの描画を更新
    /// </summary>
    public void UpdateView(bool isLiveExist)
    {
        if (isLiveExist)
        {
            // Only spawns when none is showing, so calling UpdateView(true) repeatedly keeps a
            // single animation.
            if (liveAppearAnimationObject == null)
            {
                liveAppearAnimationObject = ssMotionView.PlayLoop(
                    uiAnimationAsset.GetRootPrefab(PartsRootNames.LiveExists), 
                    this.transform.localPosition);
                // Keeps the separately spawned animation following this button's transform.
                liveAppearAnimationObject.AddComponent<TransformBinder>().Bind(gameObject);
            }
            GetComponent<Collider>().enabled = true;
        }
        else
        {
            if (liveAppearAnimationObject != null)
            {
                Destroy(liveAppearAnimationObject);
                // Cleared so a later UpdateView(true) spawns a fresh animation instead of reusing
                // a destroyed reference.
                liveAppearAnimationObject = null;
            }
            GetComponent<Collider>().enabled = false;
        }
    }

    #endregion

}
