/*
 * Builds one level-up view per card under a grid and forwards the result steps to all of them.
 * Initialize destroys the views from any earlier call and creates a view for each non-null card.
 * Each view gets the shared growth points and assets plus a level-up sound, and the grid is then
 * repositioned. ShowExp, StartAnimations and ShowSecondPanel act on every view in list order.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// クエスト結果のカード経験値パネル
/// ユニットのカードごとにレベルアップの表示 (UserCardLevelUpView) を並べる
/// </summary>
public class QuestResultCardPanel : MonoBehaviour
{
	[SerializeField]
	private UIGrid cardGrid;

	[SerializeField]
	private UserCardLevelUpView cardViewPrefab;

	private List<UserCardLevelUpView> cardViews = new List<UserCardLevelUpView>();

	public void Initialize(List<UserCard> userCards, GrowthTotalPoint growthTotalPoint, Dictionary<string, Asset> assetDictionary)
	{
		foreach (var cardView in cardViews)
		{
			if (cardView != null)
			{
				Destroy(cardView.gameObject);
			}
		}
		cardViews.Clear();

		foreach (var userCard in userCards)
		{
			if (userCard == null)
			{
				continue;
			}
			var cardObject = GameObjectUtil.CreateGameObject(cardViewPrefab.gameObject, cardGrid.gameObject);
			var cardView = cardObject.GetComponent<UserCardLevelUpView>();
			cardView.Initialize(userCard, growthTotalPoint, assetDictionary);
			cardView.OnLevelUpCard = () =>
			{
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LevelUpCard);
			};
			cardViews.Add(cardView);
		}
		// Reposition runs once, after all children are added, so the grid lays them out together.
		cardGrid.Reposition();
	}

	public void ShowExp()
	{
		foreach (var cardView in cardViews)
		{
			cardView.ShowExp();
		}
	}

	public void StartAnimations()
	{
		foreach (var cardView in cardViews)
		{
			cardView.StartAnimations();
		}
	}

	public void ShowSecondPanel()
	{
		foreach (var cardView in cardViews)
		{
			cardView.ShowSecondPanel();
		}
	}
}
