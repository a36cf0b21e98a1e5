/*
 * Plays the birthday result animation. Play adds a motion view one layer above this view and
 * fetches the preloaded event-result animation asset. It then plays, once, the part chosen from
 * the story action and result type, and calls completion when that playback ends. For Love story
 * actions, the card's icon texture is placed on the animation's icon object. Two named animation
 * callbacks play sound effects. Closing this view also closes the motion view that Play created.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterBirthdayResultView : PlainView {
        private SsMotionView ssMotionView;

        public static GameObject Prefab {
            get {
                return Resources.Load<GameObject>("Prefabs/Character/CharacterBirthdayResultView");
            }
        }

        public void Play (
            QuestEventResult.ResultType questEventResultType,
            QuestStoryAction storyAction,
            UserCard userCard,
            Dictionary<string, Asset> assetDictionary,
            System.Action completion
       ) {
            // The motion view is created right away, before the asset callback runs, so close()
            // has a view to close even if it is called before the asset arrives.
            ssMotionView = this.ParentController ().AddView<SsMotionView>(
                SsMotionView.Prefab,
                (LayerDefine.LayerDepth)(Layer.LayerDepth + 1)
            );

            Service<PreloadAssetService>.SharedInstance.GetAsset ( PreloadAssetCodes.AnimationEventResult, (_asset) => {
                var ssAsset = new SsAnimationAsset ();
                ssAsset.Initialize (_asset);

                var root = ssAsset.GetRootPrefab (QuestEventView.GetStoryActionPartsRootName (storyAction, questEventResultType, null));

                // completion may be null; it is only invoked when set.
                var go = ssMotionView.PlayOnce (root, Vector3.zero, false, (GameObject _go) => {
                    if (completion != null) {
                        completion ();
                    }
                });

                // Only Love actions swap in the card icon, on the object named by ObjectName.Icon,
                // using the card's icon asset code.
                if (storyAction.Type == QuestStoryAction.StoryActionType.Love) {
                    var root_temp = go.GetComponentInChildren<Script_SpriteStudio_Root> ();
                    SsMotionUtil.SetMaterialTexture (root_temp, CharacterBirthdayResultView.ObjectName.Icon, assetDictionary, userCard.IconAssetCode);
                }

                // Maps the names in CallbackKey to actions: play_sound plays the GetCard3 effect
                // and play_sound2 plays the LevelUpUser effect.
                var callbackMap = new Dictionary<string, System.Action> ();
                callbackMap.Add (CharacterBirthdayResultView.CallbackKey.PlaySound, () => {
                    CommonAudioPlayer.PlaySE (CommonAudioPlayer.SEType.GetCard3);
                });
                callbackMap.Add (CharacterBirthdayResultView.CallbackKey.PlaySound2, () => {
                    CommonAudioPlayer.PlaySE (CommonAudioPlayer.SEType.LevelUpUser);
                });

                SsMotionUtil.SetCallBack (go, callbackMap);
            });
        }

        #region View

        /// <summary>
        /// ssMotionView stays null until Play runs, so closing a view that never played does
        /// nothing extra.
        /// </summary>
        protected override void close()
        {
            if (ssMotionView != null)
            {
                ssMotionView.Close();
            }
        }

        #endregion

        /// <summary>
        /// Names used to find the icon object and the callbacks inside the animation.
        /// </summary>
        class ObjectName {
            public static readonly string Icon = "replace-icon";
        }

        class CallbackKey {
            public static readonly string PlaySound = "play_sound";
            public static readonly string PlaySound2 = "play_sound2";
        }
}
