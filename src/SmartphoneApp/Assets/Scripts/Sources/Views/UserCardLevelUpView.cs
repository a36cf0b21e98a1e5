/*
 * Shows a card's growth at a road node. Initialize stores the card, the cumulative experience
 * table and the icon assets, fills the panel with values from before the change, and shows the
 * experience area. StartAnimations switches the stats to current values and plays the gauge as a
 * chain of per-level segments built from the table. Each segment tweens the ratio label and
 * slider, then starts the next one when it ends. Every segment that fills the gauge raises the
 * shown level by one; on the first segment this also makes the level-up mark rise and fade in and
 * runs OnLevelUpCard.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using Uween;

/// <summary>
/// ロードの各ノードで、カードレベルが上がった場合と下がった場合に表示するビュークラス。
/// ゲージのアニメーションに特徴がある。
/// ゲージが切り変わるときに、Levelの表示を変更する。
/// 具体的には、以下の通り。
/// Level 1 の表示。
/// このとき、ゲージは空。
/// 100%に溜まるアニメーションが表示される。
/// Level 1 のゲージの100 % のときのExpが表示される。
/// このとき、ゲージはまだ 100 % にはなっていない。
/// 90 %からゲージが 100 % に達し、Level 1 からLevel 2になった瞬間 
/// （ゲージは空の状態になっている）、Levelの表示とレベルアップの文字画像を表示させる。
/// Level2 になるのに必要なExpもそこで更新される。
/// ゲージは、このとき、最初と同様空の状態なので、0%からゲージが上がっていくアニメーションが表示される
/// 最初に戻って、Level 2 のゲージの100 % のときのExpが表示される。
/// 毎度ゲージの経験値表示は、各Levelで必要な獲得Exp / 全体の獲得Exp
/// </summary>
public class UserCardLevelUpView : MonoBehaviour 
{
	// カード全体の経験値が増えていく速度
	private static readonly float gaugeUpVelocity = 1.0f;

	/// <summary>
	/// ロードマップのカードレベルアップを表示するのに、1levelごとの必要情報
	/// </summary>
	class UserCardLevelUpSegment
	{
		/// <summary>
		/// Start and finish are experience within this level; MaxExp is the level's experience
		/// span, and Level is the level the segment runs in.
		/// </summary>
		public int StartExp;
		public int FinishExp;
		public int MaxExp;
		public int Level;

		// ゲージが滑らかに経験値が増えていくアニメーションをするための、情報
		public float Duration
		{
			get
			{
				// MaxExp is zero only for the limit-level segment, so these properties return zero
				// there instead of dividing by zero.
				if (MaxExp == 0)
				{
					return 0;
				}

				// Time grows with the share of the level crossed: with velocity 1, going from 30
				// to 90 of 120 takes 0.5 seconds, and a whole level takes one second.
				return UserCardLevelUpView.gaugeUpVelocity * (FinishExp - StartExp) / MaxExp;
			}
		}
		
		public float StartRatio
		{
			get
			{
				if (MaxExp == 0)
				{
					return 0;
				}

				// The casts keep the ratio fractional; 45 of 90 gives 0.5.
				return (float)StartExp / (float)MaxExp;
			}
		}
		public float FinishRatio
		{
			get
			{
				if (MaxExp == 0)
				{
					return 0;
				}

				return (float)FinishExp / (float)MaxExp;
			}
		}
	}
	
	// カード名
	[SerializeField] private UILabel Name;
	
	// 称号
	[SerializeField] private UILabel Title;

	// カードレベル
	[SerializeField] private UILabel Level;
	
	// レベルアップの❗の表示。初期状態は非表示
	[SerializeField] private UISprite LevelupSprite;
	
	// 踊り
	[SerializeField] private UILabel Dance;
	
	// ボーカル
	[SerializeField] private UILabel Vocal;
	
	// フォーマンス
	[SerializeField] private UILabel Perf;
	
	// 踊り差分
	[SerializeField] private UILabel DanceDiff;

	// Vocal差分
	[SerializeField] private UILabel VocalDiff;

	// フォーマンス差分
	[SerializeField] private UILabel PerfDiff;

	// カードのアイコン
	[SerializeField] private UITexture IconTexture;

	// ゲージ全体における、カードの経験値情報。  MaxEXP/MaxEXP の表示
	[SerializeField] private UILabel ExpRatio;

	// カードの経験値ゲージ
	[SerializeField] private UISlider ExpGauge;

	/// <summary>
	/// FirstPanel is shown when data is bound; ShowSecondPanel swaps it for SecondPanel.
	/// </summary>
	[SerializeField] private GameObject FirstPanel;
	[SerializeField] private GameObject SecondPanel;

    [SerializeField] private GameObject expBase;

	private Dictionary<string, Asset> assetDictionary;
	private GrowthTotalPoint growthTotalPoint;
	// レベルアップ文字のアニメーションの表示位置
	private float levelupSpriteAfterPositionY;

    /// <summary>
    /// Called at most once per StartAnimations, when the first segment fills; it may be left null.
    /// </summary>
    public System.Action OnLevelUpCard { get; set; }

	// カード全体の情報
	public UserCard UserCard { get; set; }

	public void Initialize(UserCard userCard, GrowthTotalPoint growthTotalPoint, Dictionary<string, Asset> assetDictionary)
	{
		UserCard = userCard;
		this.growthTotalPoint = growthTotalPoint;
		this.assetDictionary = assetDictionary;
		// Binding sets the before-state that StartAnimations animates from, so Initialize must
		// come first.
		BindDataToView();
		ShowExp();
	}

	/// <summary>
	/// Viewにデータをバインドする。
	/// </summary>
	public void BindDataToView()
	{
        UIUtil.TrySetActive(FirstPanel, true);
        UIUtil.TrySetActive(SecondPanel, false);
        UIUtil.TrySetActive(LevelupSprite, false);
        
		// カード名を表示
        UIUtil.TrySetText(Name, UserCard.Name);
		
		if (string.IsNullOrEmpty(UserCard.Title))
        {
            UIUtil.TrySetText(Title, string.Empty);
        }
        else
        {
            UIUtil.TrySetText(Title, string.Format("[{0}]", UserCard.Title));
        }
        
		// 経験によって上がっていく前のレベル情報を表示
        UIUtil.TrySetText(Level, UserCard.BeforeLevel.ToString());
		
		// 経験によって上がっていく前の踊り情報を表示
        UIUtil.TrySetText(Dance, UserCard.BeforeDance.ToString());
		
		// 経験によって上がっていく前のボーカル情報の表示
        UIUtil.TrySetText(Vocal, UserCard.BeforeVocal.ToString());
		
		// 経験によって上がっていく前のフォーマンス情報の表示
        UIUtil.TrySetText(Perf, UserCard.BeforePerf.ToString());
		
		// イラストの表示
		if (assetDictionary != null)
		{
			UIUtil.TrySetTexture(IconTexture, assetDictionary, UserCard.IconAssetCode);
		}

		// もしレベルが上限値だった場合は、ゲージを満タンにして、Ratioの表示を MAX にする
		if (UserCard.BeforeLevel == UserCard.LimitLevel)
        {
			// At the limit level the gauge is full and no ratio is shown.
			ExpGauge.value = 1;
            UIUtil.TrySetText(ExpRatio, "max");
        }
		// そうじゃない場合は、全体の経験値の表示より指定する
		else
		{
			// BeforeExp 45 with BeforeNextLevelExp 90 starts the slider at half.
			ExpGauge.value = (float)UserCard.BeforeExp / (float)UserCard.BeforeNextLevelExp;
			UIUtil.TrySetText(ExpRatio, string.Format("{0}/{1}", UserCard.BeforeExp, UserCard.BeforeNextLevelExp));
		}
		
		// 全体の経験値情報を表示
		if (UserCard.Level > UserCard.BeforeLevel)
		{
			// Stat gains are shown only when the level rose; otherwise the gain labels are hidden.
			UIUtil.TrySetText(DanceDiff, string.Format("(+{0})", UserCard.Dance - UserCard.BeforeDance));
			UIUtil.TrySetText(VocalDiff, string.Format("(+{0})", UserCard.Vocal - UserCard.BeforeVocal));
			UIUtil.TrySetText(PerfDiff, string.Format("(+{0})", UserCard.Perf - UserCard.BeforePerf));
		}
		else
		{
			DanceDiff.gameObject.SetActive(false);
			VocalDiff.gameObject.SetActive(false);
			PerfDiff.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// レベルの上がった、下がったなどのアニメーションを全体的に行います。
	/// </summary>
	public void StartAnimations()
	{
		UIUtil.TrySetText(Dance, UserCard.Dance.ToString());
		UIUtil.TrySetText(Vocal, UserCard.Vocal.ToString());
		UIUtil.TrySetText(Perf, UserCard.Perf.ToString());

		// The mark is made transparent, and its target height is recorded 20 units above its
		// current position for the rise tween.
		LevelupSprite.alpha = 0.0f;
		levelupSpriteAfterPositionY = LevelupSprite.transform.localPosition.y + 20.0f;
		
		// An empty list, as for a card already at its limit, plays nothing.
		PlayGaugeAnimation(0, ComputeLevelUpSegments());
	}

	private void PlayGaugeAnimation(int index, List<UserCardLevelUpSegment> segments) 
	{
		// Each later segment starts only from the previous tween's completion, so segments play
		// strictly in order, and recursion stops after the last.
		if (index < segments.Count)
		{
			UserCardLevelUpSegment segment = segments [index];
			
			// A limit-level segment snaps the gauge full, shows max and the level, and starts no
			// further segment.
			if (segment.Level >= UserCard.LimitLevel)
			{
				ExpRatio.text = "max";
				ExpGauge.value = 1.0f;
				Level.text = segment.Level.ToString();
			}
			else
			{
				// The label shows the tweened value over the level span, for example 45/90.
				string format = "{0}/" + segment.MaxExp;
				
				// ゲージが上がっていくアニメーションをさせる
				TweenLabelIntValue.Add(ExpRatio.gameObject, segment.Duration, segment.FinishExp)
					.WithFormat(format)
					.From(segment.StartExp);
				
				TweenFillSlider.Add(ExpGauge.gameObject, segment.Duration, segment.FinishRatio)
					.From(segment.StartRatio)
					.Then(() => {
					// A segment that ends full has crossed a level boundary, so the shown level
					// becomes its level plus one; a final partial segment leaves the level as it
					// is.
					if(segment.FinishRatio >= 1.0f)
					{
						// The mark and OnLevelUpCard are tied to the first segment only.
						if(index == 0)
						{
							UIUtil.TrySetActive(LevelupSprite, true);
							
							TweenY.Add(LevelupSprite.gameObject, 0.15f, levelupSpriteAfterPositionY);
							GameKit.TweenA.Add(LevelupSprite.gameObject, 0.15f, 1.0f);
                            if (OnLevelUpCard != null)
                            {
                                OnLevelUpCard();
                            }
						}
						Level.text = (segment.Level+1).ToString();
					}
					
					PlayGaugeAnimation(index+1, segments);
				});
			}
		}
	}

	/// <summary>
	/// 経験地が次のカードのレベルまで変動する場合、次のカードのレベルへの経験値の変動情報を作成する。
	/// 
	/// 例：payload.before_card_exp = 0でpayload.current_card_exp = 100の場合、StartExpは0で、FinishExpはmaxExpとなる
	///     payload.before_card_exp = 0でpayload.current_card_exp = 150の場合、
	///			StartExpは0で、FinishExpはそのレバルの最大値(150以上に設定しても上限値まで表示される)、
	///                               FinishExp = 1 の次のレベルは StartExpは 0、 FinishExpはmaxExpとなる。
	///     なぜなら、上限値までゲージをたして数字を表示する必要があるから。
	/// </summary>
	/// <returns>The level up segments.</returns>
	private List<UserCardLevelUpSegment> ComputeLevelUpSegments()
	{
		List<UserCardLevelUpSegment> segments = new List<UserCardLevelUpSegment>();
		
		// もし、すでにもう上限値だったら、何もしない
		if (UserCard.BeforeLevel == UserCard.LimitLevel)
        {
            // A card already at its limit gets no segments.
            return segments;
        }

		// レベルの計算。レベルが前回よりもあがっている場合は、経験値のゲージもレベルアップしている
		for (int level = UserCard .BeforeLevel; level <= UserCard.Level; ++level) 
		{
			UserCardLevelUpSegment segment = new UserCardLevelUpSegment();
			
			segment.Level = level;
			
			if (level == UserCard.LimitLevel)
			{
				// 前回の経験値
				segment.StartExp = 0;
				
				// 次のレベルになるのに必要な経験値. 前回の経験値
				segment.MaxExp = 0;
				
				// レベルアップ後の経験値
				segment.FinishExp = 0;
			}
			else
			{
				// 1levelごとの総経験値の参照基準となる値
				int beforeLevelPoint = 0;
                if (level > 1)
                {
                    beforeLevelPoint = this.growthTotalPoint.Points[(level - 1).ToString()];
                }
				
				// もし最初のレベルだった場合は、前回の経験値を表示するのみ
				if (level == UserCard.BeforeLevel)
				{
					segment.StartExp = UserCard.BeforeExp;
				}
				// そうちゃない場合は、経験値への表示をゼロにする
				else
				{
					segment.StartExp = 0;
				}

				// 次のレベルになるのに必要な経験値
				segment.MaxExp = this.growthTotalPoint.Points[(level+1).ToString()] - this.growthTotalPoint.Points[level.ToString()];
				
				// もし最後のレベルだった場合は、現在の経験値値
				if (level == UserCard.Level)
				{
					// With table values 3:100, 4:200, 5:350, BeforeLevel 3 with BeforeExp 40 and
					// Level 4 with Exp 10 give segments 40→100 of 100, then 0→10 of 150.
					segment.FinishExp = UserCard.Exp;
				}
				else
				{
					segment.FinishExp = segment.MaxExp;
				}
			}
			
			segments.Add(segment);
		}
		
		return segments;
	}
	
	/// <summary>
	/// 経験値情報を表示する
	/// </summary>
	public void ShowExp()
	{
		expBase.gameObject.SetActive(true);
	}

	/// <summary>
	/// マップを見たときに、2段構えになって表示されていることがある。
	/// その場合は、2枚目の表示するのに使われるメソッド。
	/// </summary>
	public void ShowSecondPanel()
	{
		// Reversed by BindDataToView, which shows FirstPanel again.
		UIUtil.TrySetActive(FirstPanel, false);
		UIUtil.TrySetActive(SecondPanel, true);
	}
}
