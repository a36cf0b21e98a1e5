/*
 * Plays the user rank-up presentation. Initialize loads the rank-up animation asset and signals
 * completion. PlayAnimation then plays the animation once on a motion layer above this view and
 * moves the star and info panel onto a plain layer above that. It writes the rank, the maximum AP
 * before and after, and the current AP and LP ratios into labels. Each widget gets a
 * TransformBinder tied to the animation part of the matching name, so the widget follows that
 * part. The star and panel stay hidden until the appear key fires, and close shuts both added
 * layers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RankUpView : UILayerView
{
	private class PartsRootNames
	{
		/// <summary>
		/// Root part name looked up in the loaded animation asset.
		/// </summary>
		public static readonly string RankUp = "rankup";
	}

	private class AnimationKey
	{
		/// <summary>
		/// Animation key whose callback reveals the star and info panel and plays the level-up
		/// sound.
		/// </summary>
		public static readonly string AppearRankPop = "appear_rankpop";
	}

	/// <summary>
	/// Names of the parts in the played animation that widgets bind to; each must be present in the
	/// part map.
	/// </summary>
	private class ObjectNames
	{
		public static readonly string RankStar = "p_rank_star";
		public static readonly string RankText = "p_rank_text";
		public static readonly string InfoPanel = "p_info_panel";
		public static readonly string BeforeAP = "p_text_ap_before";
		public static readonly string AfterAP = "p_text_ap_after";
		public static readonly string ButtonPosition = "p_btn_position";
		public static readonly string APRatioPosition = "p_label_ap";
		public static readonly string LPRatioPosition = "p_label_lp";
	}

	/// <summary>
	/// Over-maximum values get pink text for AP or green for LP, each with a white outline; normal
	/// values are white with a dark gray outline.
	/// </summary>
	private static readonly Color apOverMaxValueColor = new Color(245.0f / 255.0f, 59.0f / 255.0f, 152.0f / 255.0f);
	private static readonly Color apOverMaxOutlineColor = Color.white;

	private static readonly Color lpOverMaxValueColor = new Color(125.0f / 255.0f, 179.0f / 255.0f, 0.0f);
	private static readonly Color lpOverMaxOutlineColor = Color.white;

	private static readonly Color normalValueColor = Color.white;
	private static readonly Color normalOutlineColor = new Color(56.0f / 255.0f, 56.0f / 255.0f, 56.0f / 255.0f);

    [SerializeField]
    GameObject rankStar;
    [SerializeField]
    UILabel rank;
    [SerializeField]
    GameObject infoPanel;
    [SerializeField]
    UILabel beforeAP;
    [SerializeField]
    UILabel afterAP;
    [SerializeField]
    UIButton button;

	[SerializeField]
	GameObject apRatioBase;
	[SerializeField]
	UILabel apRatioNum;
	[SerializeField]
	UILabel apRatioDen;

	[SerializeField]
	GameObject lpRatioBase;
	[SerializeField]
	UILabel lpRatioNum;
	[SerializeField]
	UILabel lpRatioDen;

	User user;
	SsMotionView ssMotionView;
	PlainView frontView;
	SsAnimationAsset animationAsset;

	public static GameObject Prefab
	{
		get { return Resources.Load<GameObject>("Prefabs/QuestResult/RankUpView");}
	}

    /// <summary>
    /// PlayAnimation reads animationAsset, so call it only after completion has run.
    /// </summary>
    public void Initialize(Action completion)
    {
		Service<PreloadAssetService>.SharedInstance.GetAsset (PreloadAssetCodes.AnimationUserRankup,
			(_asset) => {
				animationAsset = new SsAnimationAsset();
				animationAsset.Initialize(_asset);
				completion();
			});
    }
    
	public void PlayAnimation(User user)
    {
		this.user = user;
		// Depths one and two above this view put the motion below the front widgets and both above
		// this view.
		ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));
		var animationRootPrefab = animationAsset.GetRootPrefab (PartsRootNames.RankUp);
		var gameObject = ssMotionView.PlayOnce (animationRootPrefab, Vector3.zero, false, _ =>
		{
		});

		frontView = this.ParentController().AddView<PlainView>(PlainView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 2));

		rank.TrySetText(user.Level.ToString());
		beforeAP.TrySetText(user.BeforeMaxAP.ToString());
		afterAP.TrySetText(user.MaxAp.ToString());

		apRatioNum.TrySetText(user.Ap.ToString());
		apRatioDen.TrySetText(user.MaxAp.ToString());

		lpRatioNum.TrySetText(user.Lp.ToString());
		lpRatioDen.TrySetText(user.MaxLp.ToString());

		UpdateRatioColor();

		rankStar.TrySetActive(false);
		infoPanel.TrySetActive(false);

		// Reparented to the front view so they draw above the motion layer.
		rankStar.gameObject.BelongToParentGameObject(frontView.gameObject);
        infoPanel.gameObject.BelongToParentGameObject(frontView.gameObject);
        
        // Maps part names in the played instance to objects and supplies every binding target
        // below.
        var partMap = gameObject.GetNameObjectMap();

        rankStar.gameObject.AddComponent<TransformBinder>().Bind(partMap[ObjectNames.RankStar]);
		rank.gameObject.AddComponent<TransformBinder>().Bind(partMap[ObjectNames.RankText]);
		infoPanel.gameObject.AddComponent<TransformBinder>().Bind(partMap[ObjectNames.InfoPanel]);
		beforeAP.gameObject.AddComponent<TransformBinder>().Bind(partMap[ObjectNames.BeforeAP]);
		afterAP.gameObject.AddComponent<TransformBinder>().Bind(partMap[ObjectNames.AfterAP]);
		button.gameObject.AddComponent<TransformBinder>().Bind(partMap[ObjectNames.ButtonPosition]);

		apRatioBase.gameObject.AddComponent<TransformBinder>().Bind(partMap[ObjectNames.APRatioPosition]);
		lpRatioBase.gameObject.AddComponent<TransformBinder>().Bind(partMap[ObjectNames.LPRatioPosition]);

		var callbackSetDictionary = new Dictionary<string, Action>();
		callbackSetDictionary.Add(AnimationKey.AppearRankPop, () =>
		{
			this.rankStar.gameObject.SetActive(true);
			this.infoPanel.gameObject.SetActive(true);
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LevelUpUser);
		});
		
		// Registers the key callbacks on the played instance so the reveal happens at the
		// animation's own timing.
		gameObject.SetCallBack(callbackSetDictionary);
	}

	/// <summary>
	/// Reads the user stored by PlayAnimation. Equal counts as normal, so AP 50 of 50 stays white
	/// and 51 of 50 turns pink.
	/// </summary>
	private void UpdateRatioColor()
	{
		// APのテキストカラー
		if (user.Ap <= user.MaxAp)
		{
			apRatioNum.color = normalValueColor;
			apRatioNum.effectColor = normalOutlineColor;
		}
		else
		{
			apRatioNum.color = apOverMaxValueColor;
			apRatioNum.effectColor = apOverMaxOutlineColor;
		}
		
		// LPのテキストカラー
		if (user.Lp <= user.MaxLp)
		{
			lpRatioNum.color = normalValueColor;
			lpRatioNum.effectColor = normalOutlineColor;
		}
		else
		{
			lpRatioNum.color = lpOverMaxValueColor;
			lpRatioNum.effectColor = lpOverMaxOutlineColor;
		}
	}

	protected override void close()
	{
		// Either layer is still null if PlayAnimation never ran.
		if (ssMotionView != null)
		{
			ssMotionView.Close();
		}
		
		if (frontView != null)
		{
			frontView.Close();
		}
	}

    protected override void show()
    {
    }

    protected override void initialize()
    {
    }
}
