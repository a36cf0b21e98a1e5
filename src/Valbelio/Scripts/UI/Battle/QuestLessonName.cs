/*
 * Shows the lesson name label together with a one-shot banner animation. The banner is chosen by
 * lesson type and fever state from the animation asset given to Initialize, and Hide removes both.
 * Initialize must run before Show.
 */
using UnityEngine;
using GameKit;

public class QuestLessonName : MonoBehaviour {

    [SerializeField] private SsMotionView ssMotionView;
    [SerializeField] private UILabel lessonName;

    /// <summary>
    /// These are root names inside the animation asset, one plain and one fever banner per lesson
    /// type.
    /// </summary>
    private class PartsRootNames
    {
        public static readonly string VocalBanner = "ani_lessonName_vo";
        public static readonly string DanceBanner = "ani_lessonName_da";
        public static readonly string PerfBanner = "ani_lessonName_pf";

        public static readonly string FeverVocalBanner = "ani_lessonName_vo_fever";
        public static readonly string FeverDanceBanner = "ani_lessonName_da_fever";
        public static readonly string FeverPerfBanner = "ani_lessonName_pf_fever";
    }

    private SsAnimationAsset uiAnimationAsset;
    private GameObject animationObject;

	public void Initialize(SsAnimationAsset uiAnimationAsset) {
        this.uiAnimationAsset = uiAnimationAsset;
    }

    public void Show(QuestArea.LessonType lessonType, string lessonName, bool isFever) {

        this.lessonName.gameObject.SetActive(true);
        this.lessonName.text = lessonName;

        // The banner plays at this object's localPosition, and its object is kept so that Hide can
        // destroy it.
        animationObject =  ssMotionView.PlayOnce(GetBannerAnimationPrefab(lessonType, isFever),transform.localPosition,false);
	}

    public void Hide() {

        lessonName.gameObject.SetActive(false);

        if (animationObject != null) {
            Destroy(animationObject);
            animationObject = null;
        }
	}

    /// <summary>
    /// Returns null for LessonType None or any type not listed, whether or not fever is set.
    /// </summary>
    private Script_SpriteStudio_Root GetBannerAnimationPrefab(QuestArea.LessonType lessonType, bool isFever) {

        if (isFever) {
            switch (lessonType)
            {
                case QuestArea.LessonType.Vocal:
                    return uiAnimationAsset.GetRootPrefab(PartsRootNames.FeverVocalBanner);

                case QuestArea.LessonType.Dance:
                    return uiAnimationAsset.GetRootPrefab(PartsRootNames.FeverDanceBanner);

                case QuestArea.LessonType.Perf:
                    return uiAnimationAsset.GetRootPrefab(PartsRootNames.FeverPerfBanner);
            }
        } else {
            switch (lessonType)
            {
                case QuestArea.LessonType.Vocal:
                    return uiAnimationAsset.GetRootPrefab(PartsRootNames.VocalBanner);

                case QuestArea.LessonType.Dance:
                    return uiAnimationAsset.GetRootPrefab(PartsRootNames.DanceBanner);

                case QuestArea.LessonType.Perf:
                    return uiAnimationAsset.GetRootPrefab(PartsRootNames.PerfBanner);
            }
        }
           return null;
    }
}
