/*
 * Plays a battle's opening cutscene over this view. Initialize stores the battle data, fills the
 * four name labels and creates four motion views at depths around this view's layer. StartOpening
 * then plays one scene animation whose named frame events play sound effects, show the names,
 * spawn turn-number and turn-type overlays and a white-out, and run a chain of unit-skill
 * animations that pauses the scene until they finish. When the scene ends, the overlays are
 * destroyed, the labels hidden and the caller's completion runs. Initialize must run first,
 * because StartOpening reads battleProcess, the asset and the motion views it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleOpeningView : PlainView
{
    /// <summary>
    /// Used in two ways: a tap on the skill text jumps the unit-skill animation to this frame, and
    /// the text and pause events only take effect once the current frame is past it.
    /// </summary>
    private static readonly int UnitSkillAnimationRestartFrame = 38; // ユニットスキル中断位置

    [SerializeField] private UILabel unitName;
    [SerializeField] private UILabel userName;
    [SerializeField] private UILabel rivalUnitName;
    [SerializeField] private UILabel rivalUserName;
    // ignore warnings about this field. It is assigned from the prefab.
    [SerializeField] private UIEventListener tapEventListener;

    /// <summary>
    /// Hosts the main scene one depth below this view, so the name labels draw over it; the
    /// turn-type, turn-number and white-out views sit above at +1, +2 and +3.
    /// </summary>
    private SsMotionView ssMotionView;
    private SsMotionView turnTypeMotionView;
    private SsMotionView turnNumberMotionView;
    private SsMotionView whiteOutMotionView;

    /// <summary>
    /// Both skill views are recreated on every PlayUnitSkills call, so these fields hold only the
    /// latest pair, which close closes.
    /// </summary>
    private LiveUnitSkillTextView unitSkillTextView;
    private SsMotionView unitSkillEffectView;

    private BattleProcess battleProcess;
    private GameObject scene1AnimationObject;
    private GameObject scene2AnimationObject;

    /// <summary>
    /// Stays null until the PlayTurnTypes event fires, which is why the scene's end callback and
    /// StopAnimations both check it before destroying.
    /// </summary>
    private List<GameObject> turnTypeAnimationObjects;
    private GameObject turnNumberAnimationObject;

    private Dictionary<string, Asset> assetDictionary;

    /// <summary>
    /// Turn-type icons are laid out from x = -304 in steps of 152, so three bonus types land at
    /// -304, -152 and 0.
    /// </summary>
    private Vector3 turnTypeAnimationLeftPosition = new Vector3(-304f, 0, 0);
    private Vector3 turnTypeAnimationPositionDiff = new Vector3(152f, 0, 0);

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Battle/BattleOpeningView"); } }

    /// <summary>
    /// Names passed to battleAnimationAsset.GetRootPrefab to fetch each animation's root prefab.
    /// </summary>
    public class PartsRootNames
    {
        public static readonly string Scene2AnimationPrefab = "scene_02";
        public static readonly string Scene2TurnNumberAnimationPrefab = "misc-turn_s2";
        public static readonly string Scene2WhiteOutAnimationPrefab = "misc-whiteFade_s2";

        public static readonly string DanceTurnTypeAnimationPrefab = "misc-attrAppear_dance";
        public static readonly string VocalTurnTypeAnimationPrefab = "misc-attrAppear_vocal";
        public static readonly string PerfTurnTypeAnimationPrefab = "misc-attrAppear_performance";

        public static readonly string UnitSkillPrefab = "misc-unitSkill";
    }

    /// <summary>
    /// Event names raised by the animations; each is mapped to an action through
    /// SsMotionUtil.SetCallBack.
    /// </summary>
    private class AnimationKey
    {
        public static readonly string PlaySEVS = "play_se_vs";
        public static readonly string PlaySETurnNumber2 = "play_se_turn_number2";
        public static readonly string PlaySETurnNumber3 = "play_se_turn_number3";
        public static readonly string PlaySETurnNumber4 = "play_se_turn_number4";
        public static readonly string PlaySETurnNumber5 = "play_se_turn_number5";
        public static readonly string ShowNames = "show_names";
        public static readonly string PlayTurnNumbers = "play_turn_numbers";
        public static readonly string PlayTurnTypes = "play_turn_types";
        public static readonly string PlayWhiteOut = "play_whiteout";
        public static readonly string PlayUnitSkills = "play_unitskills";
        public static readonly string AppearSkillName = "appear_skill_name";
        public static readonly string DisappearSkillName = "stop_skill_name";
        public static readonly string AppearSkillDescription = "appear_skill_description";
        public static readonly string DisappearSkillDescription = "stop_skill_description";
        public static readonly string PauseAnimation = "pause_animation";
    }

    /// <summary>
    /// Part names looked up in the map from SsMotionUtil.GetNameObjectMap; the map is indexed
    /// directly, so a part missing from the animation throws KeyNotFoundException.
    /// </summary>
    private class ObjectName
    {
        public static readonly string RivalName = "name_enemyName";
        public static readonly string RivalUnitName = "name_enemyUnit";
        public static readonly string Name = "name_myName";
        public static readonly string UnitName = "name_myUnit";

        public static readonly string SkillName = "skill_name";
        public static readonly string SkillDescription = "skill_description";
    }

    private SsAnimationAsset battleAnimationAsset;

    /// <summary>
    /// The own unit, the rival unit and the rival's user name come from battleProcess, but the own
    /// user name is read from the shared UserService.
    /// </summary>
    public void Initialize(BattleProcess battleProcess, Dictionary<string, Asset> assetDictionary, SsAnimationAsset battleAnimationAsset)
    {
        this.battleAnimationAsset = battleAnimationAsset;
        this.battleProcess = battleProcess;
        this.assetDictionary = assetDictionary;

        // 名前
        unitName.text = battleProcess.UnitName;
        rivalUnitName.text = battleProcess.RivalUnitName;
        userName.text = GameKit.Service<UserService>.SharedInstance.User.Name;
        rivalUserName.text = battleProcess.RivalUserName;

        // The motion views are parented to the controller rather than to this view, so close must
        // close them explicitly.
        ssMotionView = ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth - 1);
        turnTypeMotionView = ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);
        turnNumberMotionView = ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 2);
        whiteOutMotionView = ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 3);
    }

    ///<summary>
    /// 演出の開始
    ///</summary>
    public void StartOpening(Action completion)
    {
        // バトル終了済みの時は飛ばす
        if (battleProcess.IsBattleEnded())
        {
            // The completion callback is not called on this path.
            return;
        }

        PlayOpeningAnimation(() =>
        {
            completion();
        });
    }

    private void PlayOpeningAnimation(Action completion)
    {
        // 後半のアニメーションの設定
        Script_SpriteStudio_Root scene2AnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.Scene2AnimationPrefab);
        // Plays the second-half scene. When it ends, the labels are hidden and the turn overlays
        // destroyed: those overlays were started with no-op end callbacks, so nothing else removes
        // them.
        scene2AnimationObject = ssMotionView.PlayOnce(scene2AnimationPrefab, Vector3.zero, true, delegate
        {
            unitName.gameObject.SetActive(false);
            userName.gameObject.SetActive(false);
            rivalUnitName.gameObject.SetActive(false);
            rivalUserName.gameObject.SetActive(false);

            if (turnTypeAnimationObjects != null)
            {
                foreach (GameObject go in turnTypeAnimationObjects)
                {
                    UnityEngine.Object.Destroy(go);
                }
            }
            if (turnNumberAnimationObject != null)
            {
                UnityEngine.Object.Destroy(turnNumberAnimationObject);
            }

            completion();
        });

        // Icons are applied to the root inside the spawned object, not to the prefab, so only this
        // instance is changed.
        Script_SpriteStudio_Root scene2Root = scene2AnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        SetOpeningCardIcons(scene2Root);

        Dictionary<string, GameObject> scene2NameObjectMap = SsMotionUtil.GetNameObjectMap(scene2AnimationObject);
        // Each label is bound to its named part in the scene, with a vertical offset of +4 for the
        // own side and -4 for the rival side.
        unitName.gameObject.AddComponent<TransformBinder>().Bind(scene2NameObjectMap[ObjectName.UnitName], new Vector2(0, 4));
        userName.gameObject.AddComponent<TransformBinder>().Bind(scene2NameObjectMap[ObjectName.Name], new Vector2(0, 4));
        rivalUnitName.gameObject.AddComponent<TransformBinder>().Bind(scene2NameObjectMap[ObjectName.RivalUnitName], new Vector2(0, -4));
        rivalUserName.gameObject.AddComponent<TransformBinder>().Bind(scene2NameObjectMap[ObjectName.RivalName], new Vector2(0, -4));

        Dictionary<string, Action> scene2CallBacks = new Dictionary<string, Action>();
        // The names appear only when the animation reaches this event; the scene's end callback
        // and StopAnimations hide them again.
        scene2CallBacks.Add(AnimationKey.ShowNames, delegate
        {
            unitName.gameObject.SetActive(true);
            userName.gameObject.SetActive(true);
            rivalUnitName.gameObject.SetActive(true);
            rivalUserName.gameObject.SetActive(true);
        });

        scene2CallBacks.Add(AnimationKey.PlaySEVS, delegate
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Slash);
        });

        // Collects the unit's skills for which IsHappened is true. If there are any, the scene is
        // paused and they play one after another from index 0, and the scene restarts after the
        // last one. If there are none, the scene simply continues.
        scene2CallBacks.Add(AnimationKey.PlayUnitSkills, delegate
        {
            // 発動したスキル
            List<UnitSkill> skills = new List<UnitSkill>();
            foreach (UnitSkill s in battleProcess.Unit.Skills)
            {
                UnitSkill skill = s;
                if (!skill.IsHappened(battleProcess.Unit))
                {
                    continue;
                }
                skills.Add(s);
            }

            // ユニットスキル表示
            if (skills.Count > 0)
            {
                SsMotionUtil.Pause(scene2AnimationObject);
                PlayUnitSkills(skills, 0, delegate
                {
                    SsMotionUtil.Restart(scene2AnimationObject);
                });
            }
        });

        // Only one turn-number object is kept, so if this event fired twice the first object would
        // no longer be destroyed by the end callback.
        scene2CallBacks.Add(AnimationKey.PlayTurnNumbers, delegate
        {
            Script_SpriteStudio_Root turnNumber2AnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.Scene2TurnNumberAnimationPrefab);
            turnNumberAnimationObject = turnNumberMotionView.PlayOnce(turnNumber2AnimationPrefab, Vector3.zero, false, delegate {});
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Slide);
        });

        // The events for turns 2 to 5 each replay the slide sound.
        scene2CallBacks.Add(AnimationKey.PlaySETurnNumber2, delegate
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Slide);
        });

        scene2CallBacks.Add(AnimationKey.PlaySETurnNumber3, delegate
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Slide);
        });

        scene2CallBacks.Add(AnimationKey.PlaySETurnNumber4, delegate
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Slide);
        });

        scene2CallBacks.Add(AnimationKey.PlaySETurnNumber5, delegate
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Slide);
        });

        // Spawns one icon per bonus idol type at left position + index × spacing; e.g. the second
        // type (index 1) goes to x = -304 + 152 = -152.
        scene2CallBacks.Add(AnimationKey.PlayTurnTypes, delegate
        {
            turnTypeAnimationObjects = new List<GameObject>();
            int number = 0;
            foreach (IdolType idolType in battleProcess.BonusIdolTypes)
            {
                Vector3 position = turnTypeAnimationLeftPosition + (number * turnTypeAnimationPositionDiff);
                GameObject go = turnTypeMotionView.PlayOnce(GetTurnTypeAnimationPrefab(idolType), position, false, delegate {});
                turnTypeAnimationObjects.Add(go);
                ++number;
            }
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Spin);
        });

        // The white-out object is not stored, so neither the end callback nor StopAnimations
        // destroys it; it goes away only when close closes whiteOutMotionView.
        scene2CallBacks.Add(AnimationKey.PlayWhiteOut, delegate
        {
            Script_SpriteStudio_Root whiteOutAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.Scene2WhiteOutAnimationPrefab);
            whiteOutMotionView.PlayOnce(whiteOutAnimationPrefab, Vector3.zero, true, delegate {});
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Shine);
        });

        // Registered right after PlayOnce returns, on the object it spawned.
        SsMotionUtil.SetCallBack(scene2AnimationObject, scene2CallBacks);
    }

    /// <summary>
    /// Fills the icon slots in order: own cards first, then the rival's, numbered from 1 as two
    /// digits. With five cards each, own cards use replace-icon01 to 05 and rival cards 06 to 10.
    /// </summary>
    private void SetOpeningCardIcons(Script_SpriteStudio_Root root)
    {
        List<UserCard> userCards = new List<UserCard>();
        userCards.AddRange(battleProcess.Unit.UserCards);
        userCards.AddRange(battleProcess.RivalUnit.UserCards);

        int number = 1;
        foreach (UserCard userCard in userCards)
        {
            SsMotionUtil.SetMaterialTexture(root, string.Format("replace-icon{0:D2}", number), assetDictionary, userCard.IconAssetCode);
            ++number;
        }
    }

    /// <summary>
    /// Returns null for any idol type other than Dance, Vocal and Perf.
    /// </summary>
    private Script_SpriteStudio_Root GetTurnTypeAnimationPrefab(IdolType idolType)
    {
        switch (idolType)
        {
            case IdolType.Dance:
                return battleAnimationAsset.GetRootPrefab(PartsRootNames.DanceTurnTypeAnimationPrefab);
            case IdolType.Vocal:
                return battleAnimationAsset.GetRootPrefab(PartsRootNames.VocalTurnTypeAnimationPrefab);
            case IdolType.Perf:
                return battleAnimationAsset.GetRootPrefab(PartsRootNames.PerfTurnTypeAnimationPrefab);
            default:
                return null;
        }
    }

    ///<summary>
    /// 演出画像を削除
    ///</summary>
    public void StopAnimations()
    {
        // Each reference is checked, so this can be called before or after the scene has spawned
        // its overlays; the labels are hidden whatever state it is in.
        if (scene1AnimationObject != null)
        {
            Destroy(scene1AnimationObject);
        }
        if (scene2AnimationObject != null)
        {
            Destroy(scene2AnimationObject);
        }
        if (turnTypeAnimationObjects != null)
        {
            foreach (GameObject go in turnTypeAnimationObjects)
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        if (turnNumberAnimationObject != null)
        {
            UnityEngine.Object.Destroy(turnNumberAnimationObject);
        }

        unitName.gameObject.SetActive(false);
        rivalUnitName.gameObject.SetActive(false);
        userName.gameObject.SetActive(false);
        rivalUserName.gameObject.SetActive(false);
    }

    ///<summary>
    /// ユニットスキル演出の開始
    ///</summary>
    public void PlayUnitSkills(List<UnitSkill> skills, int index, Action completion)
    {
        // スキル名
        unitSkillTextView = ParentController().AddView<LiveUnitSkillTextView>(LiveUnitSkillTextView.Prefab, LayerDefine.LayerDepth.SecondUILayerL6);
        // Plays skills[index], then calls itself for the next index. It needs a valid index, so an
        // empty list throws ArgumentOutOfRangeException. E.g. with three skills it runs for
        // indices 0, 1 and 2, and at 2 the check 2 < 2 fails, so completion runs.
        unitSkillTextView.Initialize(skills[index]);

        // The effect view is at L5, below the text view at L6, so the skill text draws over the
        // effect.
        unitSkillEffectView = ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.SecondUILayerL5);
        Script_SpriteStudio_Root skillAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.UnitSkillPrefab);
        // When the effect ends, both views are closed before the next skill creates new ones, so
        // only one pair exists at a time.
        GameObject ssObject = unitSkillEffectView.PlayOnce(skillAnimationPrefab, Vector3.zero, true, delegate (GameObject go)
        {
            unitSkillEffectView.Close();
            unitSkillTextView.Close();

            if (index < skills.Count -1)
            {
                PlayUnitSkills(skills, index + 1, completion);
            }
            else if (completion != null)
            {
                completion();
            }
        });
        Script_SpriteStudio_Root partsRoot = ssObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        // Puts the skill's unit artwork into the replace-unit_ slot of this instance.
        SsMotionUtil.SetMaterialTexture(partsRoot, "replace-unit_", assetDictionary, skills[index].UnitFullTextureAssetCode);

        // A tap before the pause point skips ahead to UnitSkillAnimationRestartFrame. The handler
        // clears itself first, so later taps do nothing until the PauseAnimation event sets a new
        // one.
        unitSkillTextView.TapEventListener.onClick= delegate (GameObject go)
        {
            unitSkillTextView.TapEventListener.onClick = null;
            // Guards against the effect object having been destroyed before the tap.
            if (ssObject != null && partsRoot != null)
            {
                // 中断位置から再生し直す
                partsRoot.AnimationPlay(-1, 1, UnitSkillAnimationRestartFrame, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
            }
        };

        // 文字アニメーションイベントの設定
        Dictionary<string, GameObject> nameObjectMap = SsMotionUtil.GetNameObjectMap(ssObject);

        // Every action below does something only when FrameNoNow is past
        // UnitSkillAnimationRestartFrame, so events at or before that frame never change the text
        // or pause the animation.
        Dictionary<string, Action> callBacks = new Dictionary<string, Action>();
        // スキル名の表示
        callBacks.Add(AnimationKey.AppearSkillName, delegate
        {
            // 中断位置を過ぎている場合のみ反映
            if (partsRoot.FrameNoNow > UnitSkillAnimationRestartFrame)
            {
                unitSkillTextView.Name.SetActive(true);
            }
        });
        callBacks.Add(AnimationKey.DisappearSkillName, delegate
        {
            // 中断位置を過ぎている場合のみ反映
            if (partsRoot.FrameNoNow > UnitSkillAnimationRestartFrame)
            {
                unitSkillTextView.Name.SetActive(false);
            }
        });
        // スキル効果の表示
        callBacks.Add(AnimationKey.AppearSkillDescription, delegate
        {
            // 中断位置を過ぎている場合のみ反映
            if (partsRoot.FrameNoNow > UnitSkillAnimationRestartFrame)
            {
                unitSkillTextView.Effect.SetActive(true);
            }
        }); 
        // フレーム中断してタップを待つ
        callBacks.Add(AnimationKey.PauseAnimation, delegate
        {
            // 中断位置を過ぎている場合のみ反映
            if (partsRoot.FrameNoNow > UnitSkillAnimationRestartFrame)
            {
                // Holds the animation at this event until a tap. The new onClick replaces any skip
                // handler still attached, so this tap only restarts playback.
                SsMotionUtil.Pause(ssObject);
                unitSkillTextView.TapEventListener.onClick = delegate
                {
                    unitSkillTextView.TapEventListener.onClick = null;

                    SsMotionUtil.Restart(ssObject);
                };
            }
        });
        callBacks.Add(AnimationKey.DisappearSkillDescription, delegate
        {
            // 中断位置を過ぎている場合のみ反映
            if (partsRoot.FrameNoNow > UnitSkillAnimationRestartFrame)
            {
                unitSkillTextView.Effect.SetActive(false);
            }
        });
        SsMotionUtil.SetCallBack(ssObject, callBacks);

        // Both text parts start hidden; they are shown only by the Appear events.
        unitSkillTextView.Name.SetActive(false);
        unitSkillTextView.Effect.SetActive(false);
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
    }

    /// <summary>
    /// Closes every view this class created. Each is null-checked because Initialize or
    /// PlayUnitSkills may not have run.
    /// </summary>
    protected override void close()
    {
        if (ssMotionView != null)
        {
            ssMotionView.Close();
        }
        if (turnTypeMotionView != null)
        {
            turnTypeMotionView.Close();
        }
        if (turnNumberMotionView != null)
        {
            turnNumberMotionView.Close();
        }
        if (whiteOutMotionView != null)
        {
            whiteOutMotionView.Close();
        }
        if (unitSkillTextView != null)
        {
            unitSkillTextView.Close();
        }
        if (unitSkillEffectView != null)
        {
            unitSkillEffectView.Close();
        }
    }
}
