/*
 * Initialize stores the card, growth table, assets and callback, reads the user's produce points,
 * finds maxLevel, starts targetLevel one above the card's level, wires the buttons and draws. The
 * increase and decrease handlers move targetLevel between Level + 1 and maxLevel and redraw
 * through UpdateView, which shows the cost from RequiredPoint and enables the buttons.
 * OnClickLevelUp sends CardLevelUpRequest, merges returned assets over the held ones, passes the
 * new card to onLevelUp and closes the dialog.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// プロデュースポイントを使ってカードのレベルを上げるダイアログ
/// 上げるレベルを増減ボタン (長押しで連続) で選び、必要なポイントを表示してレベルアップする
/// 必要なポイントは GrowthTotalPoint (レベルごとの累計経験値) から求める
/// </summary>
public class CardLevelUpView : TweenView
{
	/// <summary>増減ボタンを長押ししてから連続で変わり始めるまでの秒数</summary>
	public static readonly float levelButtonTapStartInterval = 0.35f;

	/// <summary>増減ボタンを長押ししている間、変わる間隔 (秒)</summary>
	public static readonly float levelButtonTapInterval = 0.1f;

	[SerializeField]
	private UILabel currentLevelLabel;
	[SerializeField]
	private UILabel targetLevelLabel;
	[SerializeField]
	private UILabel currentPointTitleLabel;
	[SerializeField]
	private UILabel currentPointLabel;
	[SerializeField]
	private UILabel usePointTitleLabel;
	[SerializeField]
	private UILabel usePointLabel;
	[SerializeField]
	private UIButton increaseButton;
	[SerializeField]
	private UIButton decreaseButton;
	[SerializeField]
	private NavigationButton levelUpButton;
	[SerializeField]
	private NavigationButton closeButton;

	private UserCard userCard;
	private GrowthTotalPoint growthTotalPoint;
	private Dictionary<string, Asset> assets;
	private Action<UserCard, Dictionary<string, Asset>> onLevelUp;

	private int currentPoint;
	private int targetLevel;
	private int maxLevel;

	public static GameObject Prefab
	{
		get { return Resources.Load<GameObject>("Prefabs/Card/CardLevelUpView"); }
	}

	/// <param name="userCard">レベルを上げるカード</param>
	/// <param name="growthTotalPoint">レベルごとの累計経験値</param>
	/// <param name="assets">アセット</param>
	/// <param name="onLevelUp">レベルが上がった時 (上がったカード, アセット)</param>
	public void Initialize(UserCard userCard, GrowthTotalPoint growthTotalPoint, Dictionary<string, Asset> assets, Action<UserCard, Dictionary<string, Asset>> onLevelUp)
	{
		this.userCard = userCard;
		this.growthTotalPoint = growthTotalPoint;
		this.assets = assets;
		this.onLevelUp = onLevelUp;

		var user = Service<UserService>.SharedInstance.User;
		// Without a user the points are 0, so only levels that cost 0 can be reached.
		currentPoint = (user != null) ? user.ProducePoint : 0;

		// 上げられる最大のレベル (上限とポイントの範囲内)
		maxLevel = userCard.Level;
		// A limit below the current level is raised to it, so maxLevel never drops under Level.
		int limitLevel = Mathf.Max(userCard.LimitLevel, userCard.Level);
		// Stops at the first level whose cost is unknown (-1) or above the points. Level 10 with
		// Exp 30, totals 10: 500, 11: 600, 12: 750, no 13, and 300 points: 11 costs 70, 12 costs
		// 220, 13 is unknown, so maxLevel is 12.
		while (maxLevel < limitLevel && RequiredPoint(maxLevel + 1) >= 0 && RequiredPoint(maxLevel + 1) <= currentPoint)
		{
			maxLevel++;
		}
		// Here 11; when nothing is affordable maxLevel equals Level, targetLevel does too, and
		// level up stays disabled.
		targetLevel = Mathf.Min(userCard.Level + 1, maxLevel);

		UIUtil.TrySetText(currentPointTitleLabel, AppLocalization.Dictionary.CardLevelUpCurrentPointLabel);
		UIUtil.TrySetText(usePointTitleLabel, AppLocalization.Dictionary.CardLevelUpUsePointLabel);
		UIUtil.TrySetText(currentLevelLabel, userCard.Level);
		if (closeButton != null)
		{
			closeButton.ChangeText(AppLocalization.Dictionary.CardLevelUpCloseButtonLabel);
			closeButton.OnSelected = OnClickClose;
		}
		if (levelUpButton != null)
		{
			levelUpButton.ChangeText(AppLocalization.Dictionary.CardDetailLevelUpButtonLabel);
			levelUpButton.OnSelected = OnClickLevelUp;
		}
		if (increaseButton != null)
		{
			ComponentUtil.GetComponent<TouchEventListenerPerInterval>(increaseButton.gameObject).Initialize(levelButtonTapStartInterval, levelButtonTapInterval, OnClickIncrease);
		}
		if (decreaseButton != null)
		{
			ComponentUtil.GetComponent<TouchEventListenerPerInterval>(decreaseButton.gameObject).Initialize(levelButtonTapStartInterval, levelButtonTapInterval, OnClickDecrease);
		}

		UpdateView();
	}

	// 今のレベル・経験値から level まで上げるのに必要なポイント (分からなければ -1)
	private int RequiredPoint(int level)
	{
		if (growthTotalPoint == null || growthTotalPoint.Points == null)
		{
			return -1;
		}
		int targetTotal;
		int currentTotal;
		if (!growthTotalPoint.Points.TryGetValue(level.ToString(), out targetTotal)
			|| !growthTotalPoint.Points.TryGetValue(userCard.Level.ToString(), out currentTotal))
		{
			return -1;
		}
		// The cost is the target's total minus the card's current total plus Exp, floored at 0
		// when Exp already passes it.
		return Mathf.Max(targetTotal - (currentTotal + userCard.Exp), 0);
	}

	private void UpdateView()
	{
		bool canLevelUp = targetLevel > userCard.Level;
		UIUtil.TrySetText(targetLevelLabel, targetLevel);
		UIUtil.TrySetText(currentPointLabel, TextUtil.NumberFormat(currentPoint));
		UIUtil.TrySetText(usePointLabel, TextUtil.NumberFormat(canLevelUp ? RequiredPoint(targetLevel) : 0));

		bool increasable = targetLevel < maxLevel;
		// Level + 1 is the lowest target, so decrease stops there.
		bool decreasable = targetLevel > userCard.Level + 1;
		SetLevelButtonEnabled(increaseButton, increasable);
		SetLevelButtonEnabled(decreaseButton, decreasable);

		if (levelUpButton != null)
		{
			if (canLevelUp)
			{
				levelUpButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
				levelUpButton.EnableButton();
			}
			else
			{
				levelUpButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
				levelUpButton.DisableButton();
			}
		}
	}

	private static void SetLevelButtonEnabled(UIButton button, bool isEnabled)
	{
		if (button == null)
		{
			return;
		}
		// The interval listener is switched along with the button.
		button.isEnabled = isEnabled;
		var listener = button.GetComponent<TouchEventListenerPerInterval>();
		if (listener != null)
		{
			if (isEnabled)
			{
				listener.Enable();
			}
			else
			{
				listener.Disable();
			}
		}
	}

	public void OnClickIncrease()
	{
		// The bound is checked here too, so a call that arrives while the button is disabled
		// changes nothing.
		if (targetLevel < maxLevel)
		{
			targetLevel++;
			UpdateView();
		}
	}

	public void OnClickDecrease()
	{
		if (targetLevel > userCard.Level + 1)
		{
			targetLevel--;
			UpdateView();
		}
	}

	public void OnClickLevelUp()
	{
		// Nothing is sent when no level above the current one is chosen.
		if (targetLevel <= userCard.Level)
		{
			return;
		}
		var request = new CardLevelUpRequest(userCard.CardId, targetLevel);
		this.ParentController().CommunicateServer(request, (ServerResponse _response) =>
		{
			var response = _response as CardLevelUpResponse;
			// A copy, so the held dictionary is left as it was; returned assets replace entries
			// with the same key.
			var mergedAssets = (assets != null) ? new Dictionary<string, Asset>(assets) : new Dictionary<string, Asset>();
			if (response.AssetDictionary != null)
			{
				foreach (var pair in response.AssetDictionary)
				{
					mergedAssets[pair.Key] = pair.Value;
				}
			}
			// The callback is skipped when the reply has no card, but the dialog closes either
			// way.
			if (onLevelUp != null && response.UserCard != null)
			{
				onLevelUp(response.UserCard, mergedAssets);
			}
			Close();
		});
	}

	public void OnClickClose()
	{
		Close();
	}
}
