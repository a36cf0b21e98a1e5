/*
 * Plays the battle's opening title animation and reports its end once through the completion
 * callback. StartTitle plays scene_01 in a SpriteStudio view layered just above this one and binds
 * named animation keys to sound effects. When an event grade with a resolvable title animation is
 * given, the show_drefes_event_grade key stops scene_01 and hands over to the grade animation,
 * whose end then finishes the title. Once the QuestLive2 tutorial has been passed, a tap can also
 * finish it. FinishTitle clears completion after calling it, so only the first of these endings is
 * reported.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GameKit;

public class BattleTitleView : PlainView
{
    class PartsRootNames
    {
        public static readonly string Scene1Animation = "scene_01";
    }

    class AnimationKey
    {
        public static readonly string PlaySE1 = "play_se1";
        public static readonly string PlaySE2 = "play_se2";
        public static readonly string PlaySE3 = "play_se3";
        public static readonly string ShowDrefesEventGrade = "show_drefes_event_grade";
    }

    [SerializeField] TouchEventListener touchEventListener = null;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Battle/BattleTitleView");
        }
    }

    SsMotionView ssMotionView;
    GameObject scene1AnimationObject;
    System.Action completion;

    public void StartTitle(DrefesEventGrade drefesEventGrade, SsAnimationAsset battleAnimationAsset, System.Action completion)
    {
        this.completion = completion;

        // The motion view is created one depth above this view's layer, so the animation draws
        // over it.
        ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));

        // Without a grade hand-over, the end of this animation finishes the title.
        scene1AnimationObject = ssMotionView.PlayOnce(
            battleAnimationAsset.GetRootPrefab(PartsRootNames.Scene1Animation), Vector3.zero, true, (go) =>
            {
                FinishTitle();
            });


        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill);

        var scene1CallBack = new Dictionary<string, System.Action>();
        scene1CallBack.Add(AnimationKey.PlaySE1, () =>
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RoadFillShort);
        });
        scene1CallBack.Add(AnimationKey.PlaySE2, () =>
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RoadFillShort);
        });
        scene1CallBack.Add(AnimationKey.PlaySE3, () =>
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RoadFill);
        });
        if (drefesEventGrade != null)
        {
            var gradeAnimationPrefab = battleAnimationAsset.GetRootPrefab(drefesEventGrade.TitleAnimationName);
            if (gradeAnimationPrefab != null)
            {
                // This key is bound only when the grade animation exists; otherwise scene_01 plays
                // through to its own end.
                scene1CallBack.Add(AnimationKey.ShowDrefesEventGrade, () =>
                {
                    scene1AnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>().AnimationStop();
                    // scene_01 is stopped now and destroyed one frame later by the coroutine.
                    StartCoroutine(DestroyScene1AnimationObject());

                    var gradeAnimationObject = ssMotionView.PlayOnce(gradeAnimationPrefab, Vector3.zero, true, (go) =>
                    {
                        FinishTitle();
                    });

                    var gradeCallBack = new Dictionary<string, System.Action>();
                    gradeCallBack.Add(AnimationKey.PlaySE1, () =>
                    {
                        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
                    });
                    gradeCallBack.Add(AnimationKey.PlaySE2, () =>
                    {
                        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
                    });
                    gradeAnimationObject.SetCallBack(gradeCallBack);
                });
            }
        }
        // Callbacks are attached only after every key, including the grade key, has been added.
        scene1AnimationObject.SetCallBack(scene1CallBack);

        // チュートリアル通過済みならアニメーションスキップ可能
        if (TutorialConductor.IsPassedTutorial(TutorialConductor.TutorialType.QuestLive2))
        {
            // The tap handler removes itself, so it can finish the title only once.
            touchEventListener.onClick = (_go, _pos) =>
            {
                touchEventListener.onClick = null;
                FinishTitle();
            };
        }
    }

    void FinishTitle()
    {
        // Clearing completion makes later calls do nothing; for example, a tap followed by the
        // animation ending still reports only once.
        if (completion != null)
        {
            completion();
            completion = null;
        }
    }

    IEnumerator DestroyScene1AnimationObject()
    {
        yield return null;
        if (scene1AnimationObject != null)
        {
            GameObject.Destroy(scene1AnimationObject);
            scene1AnimationObject = null;
        }
    }

    /// <summary>
    /// Closing this view also closes the motion view created in StartTitle.
    /// </summary>
    protected override void close()
    {
        if (ssMotionView != null)
        {
            ssMotionView.Close();
        }
    }
}
