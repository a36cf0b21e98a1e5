/*
 * Plays the SpriteStudio cut-ins of a raid live: a unit skill, and a card's appeal with or without
 * its skill. Each Play method stacks views on the parent controller (animation at UILayerL5, text
 * overlays at L6, appeal skill view at L7), plays the animation once and swaps in the unit or card
 * texture. It also registers callbacks that the animation fires by name to show and hide labels at
 * set moments. When the animation ends its views are closed and the completion runs; CloseViews
 * closes whichever views are still referenced. Initialize must run first, since the Play methods
 * read the animation asset, the assets and the live.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LiveAppealAnimator : MonoBehaviour
{
    [SerializeField]
    private UIEventListener tapEventListener;
	[SerializeField]
	private UILabel appealCommentLabelPrefab;
	[SerializeField]
	private ImageNumber imageNumberPrefab;

	/// <summary>
	/// Names of the root prefabs in the live animation asset, one per cut-in.
	/// </summary>
	private class PartsRootName
	{
		public static readonly string UnitSkill = "3_unitSkill";
		public static readonly string Appeal = "4_attack";
        public static readonly string AppealWithSkill = "4_attackWithSkill";
        public static readonly string AppealComment = "appeal_comment";
	}

	/// <summary>
	/// Names of nodes inside the played animations that labels are parented or bound to.
	/// </summary>
	private class ObjectName
	{
		public static readonly string SkillName = "skill_name";
		public static readonly string SkillDescription = "skill_description";
		public static readonly string CommentParent = "comment_parent";
		public static readonly string Score = "score";
		public static readonly string ScoreUpdated = "score_updated";
	}

	/// <summary>
	/// Event names the animation fires; each maps to an action in a dictionary passed to
	/// SsMotionUtil.SetCallBack, and each key is added once per dictionary because Dictionary.Add
	/// throws on duplicates.
	/// </summary>
	private class CallbackKey
	{
		public static readonly string AppearSkillName = "appear_skill_name";	// スキル名出現
		public static readonly string DisappearSkillName = "stop_skill_name";	// スキル名消滅
		public static readonly string AppearSkillDescription = "appear_skill_description";	// スキル効果詳細出現
		public static readonly string DisappearSkillDescription = "stop_skill_description";	// スキル効果詳細消滅
		public static readonly string AppearAppealVoice = "appear_attacker_voice"; // アピールコメント出現
		public static readonly string DisappearAppealVoice = "stop_attacker_voice"; // アピールコメント消滅
		public static readonly string AppearScore = "appear_score";
		public static readonly string DisappearScore = "stop_score";
		public static readonly string AppearScoreUpdated = "appear_score_updated";
		public static readonly string DisappearScoreUpdated = "stop_score_updated";
        public static readonly string PauseAnimation = "pause_animation";
	}

	private RaidLive raidLive;
	private Unit unit;
	private Dictionary<string, Asset> assets;
	private SsAnimationAsset liveAnimationAsset;
	private SsMotionView motionView;
	private LiveUnitSkillTextView unitSkillTextView;
	private LiveAppealSkillView appealSkillView;
	private SsMotionView frontTextView;

	public void Initialize(RaidLive raidLive, Dictionary<string, Asset> assets, SsAnimationAsset liveAnimationAsset)
    {
		this.raidLive = raidLive;
		this.assets = assets;
		this.liveAnimationAsset = liveAnimationAsset;
	}

	/// <summary>
	/// Each check skips views that were never created or were already cleared, and clearing the
	/// field keeps a later call from closing the same view again.
	/// </summary>
	public void CloseViews()
	{
		if (this.motionView != null)
		{
			this.motionView.Close();
			this.motionView = null;
		}
		if (this.unitSkillTextView != null)
		{
			this.unitSkillTextView.Close();
			this.unitSkillTextView = null;
		}
		if (this.appealSkillView != null)
		{
			this.appealSkillView.Close();
			this.appealSkillView = null;
		}
		if (this.frontTextView != null)
		{
			this.frontTextView.Close();
			this.frontTextView = null;
		}
	}

	public void StandByUnit(Unit unit)
	{
		this.unit = unit;
	}

	public void PlayUnitSkill(UnitSkill skill, System.Action completion)
	{
        // The text overlay sits one layer above the animation, so the skill name and effect render
        // in front of it.
        this.unitSkillTextView = this.ParentController().AddView<LiveUnitSkillTextView> (LiveUnitSkillTextView.Prefab, LayerDefine.LayerDepth.UILayerL6);
		this.unitSkillTextView.Initialize (skill);

        // During the pause taps are taken by this animator's own listener, not by the text view.
        this.unitSkillTextView.TapEventListener.gameObject.SetActive(false);

        var parts = this.liveAnimationAsset.GetRootPrefab(PartsRootName.UnitSkill);
        this.motionView = this.ParentController().AddView<SsMotionView> (SsMotionView.Prefab, LayerDefine.LayerDepth.UILayerL5);

		// On completion both views are closed before the caller's callback, which may be null.
		var ssObject = this.motionView.PlayOnce (parts, Vector3.zero, true, (_go) => 
		{
			this.motionView.Close();
			this.unitSkillTextView.Close();
            if (completion != null)
            {
                completion();
            }
        });

        Script_SpriteStudio_Root root = ssObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        // Replaces the texture of materials marked "replace-unit_" with the skill's unit art from
        // the loaded assets.
        SsMotionUtil.SetMaterialTexture(root, "replace-unit_", this.assets, skill.UnitFullTextureAssetCode);

        var nameObjectMap = SsMotionUtil.GetNameObjectMap(ssObject);

        Dictionary<string, System.Action> callbackDictionary = new Dictionary<string, System.Action>();
        callbackDictionary.Add(CallbackKey.AppearSkillName, () => {
            this.unitSkillTextView.Name.SetActive(true);
        });
        callbackDictionary.Add(CallbackKey.DisappearSkillName, () => {
            this.unitSkillTextView.Name.SetActive(false);
        });
        callbackDictionary.Add(CallbackKey.AppearSkillDescription, () => {
			this.unitSkillTextView.Effect.SetActive(true);
        });
        callbackDictionary.Add(CallbackKey.DisappearSkillDescription, () => {
			this.unitSkillTextView.Effect.SetActive(false);
        });
        // The animation pauses itself at this event and waits for a tap; the listener restarts it
        // and then clears itself, so later taps do nothing until the next pause.
        callbackDictionary.Add(CallbackKey.PauseAnimation, () => {
			SsMotionUtil.Pause(ssObject);
			this.tapEventListener.onClick = ((UnityEngine.GameObject _go) => {
				SsMotionUtil.Restart(ssObject);
				this.tapEventListener.onClick = null;
			});
        });

        SsMotionUtil.SetCallBack(ssObject, callbackDictionary);

        // Name and effect start hidden and appear only when the animation fires their events.
        this.unitSkillTextView.Name.SetActive(false);
        this.unitSkillTextView.Effect.SetActive(false);
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
    }

	public void PlayAppealWithoutSkill(UserCard userCard, System.Action completion)
    {
        // Without a skill the cut-in uses two views: frontTextView holds the score and the
        // comment, and motionView plays the appeal itself.
        this.frontTextView = this.ParentController().AddView<SsMotionView> (SsMotionView.Prefab, LayerDefine.LayerDepth.UILayerL6);

		var appealPointLabel = GameObjectUtil.CreateGameObject (this.imageNumberPrefab.gameObject, this.frontTextView.gameObject).GetComponent<ImageNumber>();
		appealPointLabel.Pivot = ImageNumber.PivotType.Right;
		// Score is the card's points with unit skills for the live's idol type, right-aligned and
		// hidden until AppearScore fires.
		appealPointLabel.SetNumber(userCard.PointWithUnitSkill(this.raidLive.Live.IdolType));
		appealPointLabel.gameObject.SetActive(false);

		var frontParts = this.liveAnimationAsset.GetRootPrefab(PartsRootName.AppealComment);
		// The comment animation has an empty completion; its view is closed by the main
		// animation's completion instead.
		var frontObj = this.frontTextView.PlayOnce (frontParts, Vector3.zero, false, (_go) => 
		{
		});
		Dictionary<string, GameObject> nameMap = SsMotionUtil.GetNameObjectMap (frontObj);

		// The comment label goes under the comment animation's comment_parent node, shifted 3
		// units to the right.
		var appealCommentLabel = GameObjectUtil.CreateGameObject (this.appealCommentLabelPrefab.gameObject, nameMap [ObjectName.CommentParent]).GetComponent<UILabel>();
		appealCommentLabel.transform.localPosition = new Vector3(3f, 0f, 0f);
		appealCommentLabel.text = userCard.Comment;
		appealCommentLabel.gameObject.SetActive(false);

        var parts = this.liveAnimationAsset.GetRootPrefab(PartsRootName.Appeal);
        this.motionView = this.ParentController().AddView<SsMotionView> (SsMotionView.Prefab, LayerDefine.LayerDepth.UILayerL5);

        var ssObject = this.motionView.PlayOnce (parts, Vector3.zero, true, (_go) => 
        {
			this.motionView.Close();
			this.frontTextView.Close();
			if (completion != null)
			{
				completion();
			}
        });

        Script_SpriteStudio_Root root = ssObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        SsMotionUtil.SetMaterialTexture(root, "replace-attacker", this.assets, userCard.TransparentFullAssetCode);

		// nameMap is reused for the main animation's nodes, and the score label follows its score
		// node through a TransformBinder.
		nameMap = SsMotionUtil.GetNameObjectMap(ssObject);

		appealPointLabel.gameObject.AddComponent<TransformBinder>().Bind(nameMap [ObjectName.Score]);

		Dictionary<string, System.Action> callbackDictionary = new Dictionary<string, System.Action>();
		callbackDictionary.Add(CallbackKey.AppearScore, () => 
		{
			appealPointLabel.gameObject.SetActive(true);
		});
		callbackDictionary.Add(CallbackKey.DisappearScore, () => 
		{
			appealPointLabel.gameObject.SetActive(false);
		});
		callbackDictionary.Add(CallbackKey.AppearAppealVoice, () =>
        {
            // Fades the comment in from alpha 0.3 to 1 over 0.2 seconds as it appears.
            TweenA.Add(appealCommentLabel.gameObject, 0.2f, 1f).From(0.3f);
            appealCommentLabel.gameObject.SetActive(true);
		});
		callbackDictionary.Add(CallbackKey.DisappearAppealVoice, () =>
		{
			appealCommentLabel.gameObject.SetActive(false);
		});

        SsMotionUtil.SetCallBack(ssObject, callbackDictionary);

        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
    }

    public void PlayAppealWithSkill(UserCard userCard, System.Action completion)
    {
        // Same setup as PlayAppealWithoutSkill, plus a LiveAppealSkillView for the skill name and
        // the score with all skills.
        this.frontTextView = this.ParentController().AddView<SsMotionView> (SsMotionView.Prefab, LayerDefine.LayerDepth.UILayerL6);
		
        var appealPointLabel = GameObjectUtil.CreateGameObject (this.imageNumberPrefab.gameObject, this.frontTextView.gameObject).GetComponent<ImageNumber>();
        appealPointLabel.Pivot = ImageNumber.PivotType.Right;
        appealPointLabel.SetNumber(userCard.PointWithUnitSkill(this.raidLive.Live.IdolType));
        appealPointLabel.gameObject.SetActive(false);

        var frontParts = this.liveAnimationAsset.GetRootPrefab(PartsRootName.AppealComment);
        var frontObj = this.frontTextView.PlayOnce (frontParts, Vector3.zero, false, (_go) => 
        {
        });
        Dictionary<string, GameObject> nameMap = SsMotionUtil.GetNameObjectMap (frontObj);

        var appealCommentLabel = GameObjectUtil.CreateGameObject (this.appealCommentLabelPrefab.gameObject, nameMap [ObjectName.CommentParent]).GetComponent<UILabel>();
        appealCommentLabel.transform.localPosition = new Vector3(3f, 0f, 0f);
        appealCommentLabel.text = userCard.Comment;
        appealCommentLabel.gameObject.SetActive(false);

        // The skill view sits at L7, above both other views; its updated score and name start
        // hidden.
        this.appealSkillView = this.ParentController().AddView<LiveAppealSkillView> (LiveAppealSkillView.Prefab, LayerDefine.LayerDepth.UILayerL7);
        this.appealSkillView.Initialize (userCard.DrefesSkill, userCard.PointWithAllSkills(this.raidLive.Live.IdolType));
        this.appealSkillView.PointWithAllSkills.gameObject.SetActive (false);
        this.appealSkillView.Name.SetActive (false);

        var parts = this.liveAnimationAsset.GetRootPrefab(PartsRootName.AppealWithSkill);
        this.motionView = this.ParentController().AddView<SsMotionView> (SsMotionView.Prefab, LayerDefine.LayerDepth.UILayerL5);

        // On completion all three views are closed before the caller's callback.
        var ssObject = this.motionView.PlayOnce (parts, Vector3.zero, true, (_go) => 
        {
            this.motionView.Close();
            this.frontTextView.Close();
            this.appealSkillView.Close();
            if (completion != null)
            {
                completion();
            }
        });

        Script_SpriteStudio_Root root = ssObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        SsMotionUtil.SetMaterialTexture(root, "replace-attacker", this.assets, userCard.TransparentFullAssetCode);

        nameMap = SsMotionUtil.GetNameObjectMap(ssObject);

        appealPointLabel.gameObject.AddComponent<TransformBinder>().Bind(nameMap [ObjectName.Score]);
        // The updated score and the skill name follow their nodes in the main animation, like the
        // base score.
        this.appealSkillView.PointWithAllSkills.gameObject.AddComponent<TransformBinder>().Bind(nameMap [ObjectName.ScoreUpdated]);
        this.appealSkillView.Name.AddComponent<TransformBinder>().Bind(nameMap [ObjectName.SkillName]);

        Dictionary<string, System.Action> callbackDictionary = new Dictionary<string, System.Action>();
        callbackDictionary.Add(CallbackKey.AppearScore, () => 
        {
            appealPointLabel.gameObject.SetActive(true);
        });
        // The base score leaving is the skill cue: it plays the skill sound and the card's skill
        // voice, keyed by card id, and hides the base score; the total with all skills shows on
        // AppearScoreUpdated.
        callbackDictionary.Add(CallbackKey.DisappearScore, () => 
		{
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
			GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(userCard.CardId.ToString(), userCard.SkillVoiceAssetCode, AudioPlayService.AudioLayerType.Voice, false);
            appealPointLabel.gameObject.SetActive(false);
        });
        callbackDictionary.Add(CallbackKey.AppearScoreUpdated, () => 
        {
            this.appealSkillView.PointWithAllSkills.gameObject.SetActive(true);
        });
        callbackDictionary.Add(CallbackKey.DisappearScoreUpdated, () => 
        {
            this.appealSkillView.PointWithAllSkills.gameObject.SetActive(false);
        });
        callbackDictionary.Add(CallbackKey.AppearAppealVoice, () =>
        {
            TweenA.Add(appealCommentLabel.gameObject, 0.2f, 1f).From(0.3f);
            appealCommentLabel.gameObject.SetActive(true);
        });
        callbackDictionary.Add(CallbackKey.DisappearAppealVoice, () =>
        {
            appealCommentLabel.gameObject.SetActive(false);
        });
        callbackDictionary.Add(CallbackKey.AppearSkillName, () => 
        {
            this.appealSkillView.Name.SetActive(true);
        });
        callbackDictionary.Add(CallbackKey.DisappearSkillName, () => 
        {
            this.appealSkillView.Name.SetActive(false);
        });

        SsMotionUtil.SetCallBack(ssObject, callbackDictionary);

        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
    }
}
