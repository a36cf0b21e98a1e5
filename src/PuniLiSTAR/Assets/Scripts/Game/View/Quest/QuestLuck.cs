/*
 * Shows a looping luck animation at a fixed offset from this object and keeps it following the
 * object. Initialize must supply the animation asset first. Each UpdateView call destroys the
 * previous animation and spawns the one for the given luck value.
 */
using UnityEngine;

/// <summary>
/// クエスト運
/// </summary>
public class QuestLuck : MonoBehaviour
{
    #region member properties

    [SerializeField]
    private SsMotionView ssMotionView;

    private GameObject luckAnimationObject;

    private SsAnimationAsset uiAnimationAsset;

    /// <summary>
    /// Offset from this object's position at which the animation is placed and then kept.
    /// </summary>
    private Vector3 animationPosition = new Vector3(50f, 5f, 0);

    #endregion

    #region class definition

    private class PartsRootNames
    {
        public static readonly string Luck1 = "ani_luck_1";
        public static readonly string Luck2 = "ani_luck_2";
        public static readonly string Luck3 = "ani_luck_3";
        public static readonly string Luck4 = "ani_luck_4";
        public static readonly string Luck5 = "ani_luck_5";
    }

    #endregion

    #region public method

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="uiAnimationAsset">UIAnimationAsset</param>
    public void Initialize(SsAnimationAsset uiAnimationAsset)
    {
        this.uiAnimationAsset = uiAnimationAsset;
    }

    /// <summary>
    /// ビューの描画を更新
    /// </summary>
    /// <param name="luck">運</param>
    public void UpdateView(int luck)
    {
        // Destroys the previous animation so only one luck animation exists at a time.
        if (luckAnimationObject != null)
        {
            Destroy(luckAnimationObject);
        }
        var localPosition = this.transform.localPosition + this.animationPosition;
        // The offset position with z forced to 0; for example, local (100, 20, 3) gives (150, 25,
        // 0).
        localPosition.z = 0;

        luckAnimationObject = ssMotionView.PlayLoop(
            this.GetLuckAnimationPrefab(luck), 
            localPosition);
        // Binds with the same offset so the animation keeps following this object.
        luckAnimationObject.AddComponent<TransformBinder>().Bind(gameObject, this.animationPosition);
    }

    #endregion

    /// <summary>
    /// Maps luck in reverse order: 1 gives ani_luck_5 and 5 gives ani_luck_1. Any value outside 1–5
    /// falls back to ani_luck_3, the same prefab as luck 3.
    /// </summary>
    private Script_SpriteStudio_Root GetLuckAnimationPrefab(int luck)
    {
        switch (luck)
        {
            case 1:
                return this.uiAnimationAsset.GetRootPrefab(PartsRootNames.Luck5);
            case 2:
                return this.uiAnimationAsset.GetRootPrefab(PartsRootNames.Luck4);
            case 3:
                return this.uiAnimationAsset.GetRootPrefab(PartsRootNames.Luck3);
            case 4:
                return this.uiAnimationAsset.GetRootPrefab(PartsRootNames.Luck2);
            case 5:
                return this.uiAnimationAsset.GetRootPrefab(PartsRootNames.Luck1);;
            default:
                return this.uiAnimationAsset.GetRootPrefab(PartsRootNames.Luck3);
        }
    }
}
