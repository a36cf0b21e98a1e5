/*
 * Plays the effects shown when a road node is released. A generic release effect plays on the
 * foreground motion view at the node's position, and a reward animation is chosen by the node's
 * attribute type. Initialize must run first to load both animation sets, and SetCardTextures must
 * run before an evolution node. Reward animations swap icon or card textures into named materials,
 * and the first to finish invokes onComplete once and clears it.
 */
using UnityEngine;
using System;

public class RoadReleaseView : MonoBehaviour
{
	/// <summary>
	/// StatusUp through ContentsGet come from the road-open asset; ReleaseEffect comes from the
	/// fixed road effect asset.
	/// </summary>
	private static class AnimationRootPrefabName
	{
		public static readonly string StatusUp    = "idolroad_statusUp";
		public static readonly string Evolution   = "idolroad_potential";
		public static readonly string SkillGet    = "idolroad_skillGet";
		public static readonly string ContentsGet = "idolroad_contentsGet";
        public static readonly string ReleaseEffect = "road_effect2";
	}

	/// <summary>
	/// Material keys whose textures are replaced at play time; the skill and contents icons share
	/// one key.
	/// </summary>
	private static class ReplaceMaterialKey
	{
		public static readonly string SkillIcon = "replace-icon";
		public static readonly string ContentsIcon = "replace-icon";
		public static readonly string EvolutionBefore = "replace-card-n";
		public static readonly string EvolutionAfter  = "replace-card-e";
	}

	[SerializeField]
	private SsMotionView ssMotionView;
    [SerializeField]
    private SsMotionView ssMotionViewForeground;
	private SsAnimationAsset roadOpenAnimationAsset;
    private SsAnimationAsset roadEffectAnimationAsset;
	private Texture2D   cardTextureBefore;
	private Texture2D   cardTextureAfter;

	/// <summary>
	/// Invoked by the first reward animation to finish and then cleared, so it must be reassigned
	/// before each release.
	/// </summary>
	public Action onComplete;

	/// <summary>
	/// Builds one animation set from the given asset and one from the fixed road effect path; the
	/// play methods read both.
	/// </summary>
	public void Initialize(Asset roadOpenAsset)
	{
		// 一番最初に再生されるエフェクト
		roadOpenAnimationAsset = new SsAnimationAsset();
		roadOpenAnimationAsset.Initialize(roadOpenAsset);
        
        // 報酬演出
        roadEffectAnimationAsset = new SsAnimationAsset();
        roadEffectAnimationAsset.Initialize( SsAnimationAsset.AnimationPathes.RoadEffect );
	}
	
	/// <summary>
	/// ロードリリースの演出を再生します
	/// </summary>
	/// <param name="nodeView">ロードリリースするノードの情報</param>
	/// <param name="localPosition">エフェクトを表示するポジション</param>
	public void PlayReleaseEffect(RoadNodeView nodeView, Vector3 localPosition)
	{
        var rootPrefab = roadEffectAnimationAsset.GetRootPrefab( RoadReleaseView.AnimationRootPrefabName.ReleaseEffect );
		// The foreground effect passes no callback, so only reward animations signal completion;
		// for START and unlisted types this call never invokes onComplete.
		this.ssMotionViewForeground.PlayOnce( rootPrefab, localPosition, deleteAfterPlay:true );
		
		switch( nodeView.Node.AttributeType )
		{
			case RoadNode.AttributeTypeEnum.START:
				
				// スタート地点
				break;
			case RoadNode.AttributeTypeEnum.DANCE:     // ダンス
			case RoadNode.AttributeTypeEnum.VOCAL:     // ボーカル
			case RoadNode.AttributeTypeEnum.PERF:      // パフォーマンス
				
				PlayStatusUpEffect();
				break;
			case RoadNode.AttributeTypeEnum.EVOLUTION: // カード進化
				
				PlayEvolutionEffect();
				break;
			case RoadNode.AttributeTypeEnum.DREFES_SKILL: // アピールスキル
			case RoadNode.AttributeTypeEnum.LESSON_SKILL: // レッスンスキル
				
				PlaySkillGetEffect( nodeView.Node.SpriteName );
				break;
			case RoadNode.AttributeTypeEnum.STORY:      // ストーリー
			case RoadNode.AttributeTypeEnum.COSTUME:    // 衣装
			case RoadNode.AttributeTypeEnum.BACKGROUND: // 背景
			case RoadNode.AttributeTypeEnum.VOICE:      // ボイス
				
				PlayContentsGetEffect( nodeView.Node.SpriteName );
				break;
			default:
				break;
		}
    }
    
	/// <summary>
	/// Must be set before an evolution node plays, since PlayEvolutionEffect reads these fields
	/// when it starts.
	/// </summary>
	public void SetCardTextures( Texture2D before, Texture2D after )
	{
		this.cardTextureBefore = before;
		this.cardTextureAfter  = after;
	}

	private void PlayStatusUpEffect()
	{
		var rootPrefab = this.roadOpenAnimationAsset.GetRootPrefab( RoadReleaseView.AnimationRootPrefabName.StatusUp );
		this.ssMotionView.PlayOnce( rootPrefab, Vector3.zero, deleteAfterPlay: true, callBack: _gameObject => {
			this.OnEffectComplete();
		});
	}
	
	private void PlayEvolutionEffect()
	{
		var rootPrefab = this.roadOpenAnimationAsset.GetRootPrefab( RoadReleaseView.AnimationRootPrefabName.Evolution );
		GameObject _ssMotionObject = this.ssMotionView.PlayOnce( rootPrefab, Vector3.zero, deleteAfterPlay: true, callBack: _gameObject =>{
			this.OnEffectComplete();
		});
		// Finds the SpriteStudio root inside the played object so the before and after card
		// textures can go into its replaceable materials.
		var ssRoot = _ssMotionObject.GetComponentInChildren<Script_SpriteStudio_Root>();
		
		SsMotionUtil.SetMaterialTexture(ssRoot, RoadReleaseView.ReplaceMaterialKey.EvolutionBefore, cardTextureBefore);
		SsMotionUtil.SetMaterialTexture(ssRoot, RoadReleaseView.ReplaceMaterialKey.EvolutionAfter, cardTextureAfter);
	}
	
	private void PlaySkillGetEffect(string spriteName)
	{
		// The icon is loaded from Resources under Textures/Road, named by the node's SpriteName.
		Texture2D texture = Resources.Load<Texture2D>( "Textures/Road/" + spriteName );

		var rootPrefab = this.roadOpenAnimationAsset.GetRootPrefab( RoadReleaseView.AnimationRootPrefabName.SkillGet );
		GameObject _ssMotionObject = this.ssMotionView.PlayOnce( rootPrefab, Vector3.zero, deleteAfterPlay: true, callBack: _gameObject =>{
			this.OnEffectComplete();
		});
		var ssRoot = _ssMotionObject.GetComponentInChildren<Script_SpriteStudio_Root>();

		SsMotionUtil.SetMaterialTexture(ssRoot, RoadReleaseView.ReplaceMaterialKey.SkillIcon, texture);
	}
	
	private void PlayContentsGetEffect(string spriteName)
	{
		Texture2D texture = Resources.Load<Texture2D>( "Textures/Road/" + spriteName );

		var rootPrefab = this.roadOpenAnimationAsset.GetRootPrefab( RoadReleaseView.AnimationRootPrefabName.ContentsGet );
		GameObject _ssMotionObject = this.ssMotionView.PlayOnce( rootPrefab, Vector3.zero, deleteAfterPlay: true, callBack: _gameObject =>{
			this.OnEffectComplete();
		});
		var ssRoot = _ssMotionObject.GetComponentInChildren<Script_SpriteStudio_Root>();
		
		SsMotionUtil.SetMaterialTexture(ssRoot, RoadReleaseView.ReplaceMaterialKey.ContentsIcon, texture);
	}
	
	/// <summary>
	/// Clearing after the call stops a later completion from firing the same handler again.
	/// </summary>
	private void OnEffectComplete()
	{
		if( this.onComplete != null )
		{
			this.onComplete();
			this.onComplete = null;
		}
	}
}
