/*
 * Shows and animates mini characters for a list of cards on one MiniCharacterView. Initialize
 * creates that view once (later calls clear it), readies one asset per card id and hides them all
 * before calling completion. The other methods take the card list again and act only on keys the
 * motion manager holds, so cards without an asset are skipped. Positions spread the cards evenly
 * around basePosition in list order, and PlayMotions runs one group motion per chain through
 * ActionChainManager.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// クエスト画面のミニキャラ (エリアのカードのSDキャラ) の表示とモーション
/// キャラはカードごとに MiniCharacterView の上に置き、エリアのカードの並び順に左から並べる
/// </summary>
public class QuestMiniCharacterService : MonoBehaviour
{
	/// <summary>キャラを並べる中心の位置</summary>
	[SerializeField]
	private Vector3 basePosition = new Vector3(0f, -120f, 0f);

	/// <summary>キャラ同士の間隔</summary>
	[SerializeField]
	private float characterSpacing = 120f;

	/// <summary>キャラの大きさ</summary>
	[SerializeField]
	private Vector3 characterScale = Vector3.one;

	[SerializeField]
	private LayerDefine.LayerDepth layerDepth = LayerDefine.LayerDepth.GameLayerL5;

	private MiniCharacterView characterView;

	/// <summary>
	/// カードのミニキャラのアセットを準備する
	/// </summary>
	public void Initialize(Dictionary<string, Asset> assetDictionary, List<UserCard> userCards, Action completion)
	{
		if (characterView == null)
		{
			characterView = this.ParentController().AddView<MiniCharacterView>(MiniCharacterView.Prefab, layerDepth);
		}
		else
		{
			characterView.SsMotionManager.Clear();
		}

		var characterAssetDictionary = new Dictionary<string, Asset>();
		foreach (var userCard in userCards)
		{
			var key = CharacterKey(userCard);
			var assetCode = userCard.MiniCharacterAssetCode;
			// Skipped: a second card with the same id, no dictionary, an empty asset code, or a
			// code not in the dictionary.
			if (characterAssetDictionary.ContainsKey(key) || assetDictionary == null || string.IsNullOrEmpty(assetCode) || !assetDictionary.ContainsKey(assetCode))
			{
				continue;
			}
			characterAssetDictionary.Add(key, assetDictionary[assetCode]);
		}

		characterView.SsMotionManager.Ready(characterAssetDictionary, () =>
		{
			// Readied characters stay hidden until ShowCharacters places them.
			foreach (var key in characterAssetDictionary.Keys)
			{
				characterView.SsMotionManager.Hide(key);
			}
			if (completion != null)
			{
				completion();
			}
		});
	}

	public void ShowCharacters(List<UserCard> userCards)
	{
		foreach (var userCard in userCards)
		{
			var key = CharacterKey(userCard);
			if (Contains(key))
			{
				characterView.SsMotionManager.Show(key, CharacterPosition(userCard, userCards), characterScale);
			}
		}
	}

	public void HideCharacters(List<UserCard> userCards)
	{
		foreach (var userCard in userCards)
		{
			var key = CharacterKey(userCard);
			if (Contains(key))
			{
				characterView.SsMotionManager.Hide(key);
			}
		}
	}

	/// <summary>
	/// 待機モーションを繰り返す
	/// </summary>
	public void PlayIdleMotion(List<UserCard> userCards)
	{
		foreach (var userCard in userCards)
		{
			var key = CharacterKey(userCard);
			if (Contains(key))
			{
				characterView.PlayLoop(key, MiniCharacterView.MotionType.Wait);
			}
		}
	}

	/// <summary>
	/// レッスンのモーションを連鎖の回数だけ続けて再生する
	/// 各連鎖のモーションを全員が終えるごとに onChain (1 からの連鎖数) を呼ぶ
	/// </summary>
	public void PlayMotions(List<UserCard> userCards, QuestArea.LessonType lessonType, int chainCount, Action<int> onChain)
	{
		var motionType = LessonMotionType(lessonType);
		var keys = new List<string>();
		foreach (var userCard in userCards)
		{
			var key = CharacterKey(userCard);
			// Keys are made unique so the countdown in each step matches the number of PlayOnce
			// callbacks.
			if (Contains(key) && !keys.Contains(key))
			{
				keys.Add(key);
			}
		}

		var actionChain = ActionChainManager.Create(gameObject);
		for (int chain = 1; chain <= chainCount; chain++)
		{
			// A copy per iteration, because the lambda would otherwise see the shared loop
			// variable and report chainCount + 1 for every step.
			var currentChain = chain;
			// Chains beyond 5 reuse 5: chain 7 passes 5.
			var number = Mathf.Clamp(chain, 1, 5);
			actionChain.Add((Action _completion) =>
			{
				// Each step ends when the last character's callback brings the count to 0; with no
				// characters it ends at once so the chain does not stall.
				var remaining = keys.Count;
				if (remaining == 0)
				{
					_completion();
					return;
				}
				foreach (var key in keys)
				{
					characterView.PlayOnce(key, motionType, number, _key =>
					{
						remaining--;
						if (remaining == 0)
						{
							_completion();
						}
					});
				}
			});
			// Runs only after the previous step completes, so onChain(n) follows every character's
			// motion for chain n.
			actionChain.Add(() =>
			{
				if (onChain != null)
				{
					onChain(currentChain);
				}
			});
		}
		actionChain.Execute();
	}

	/// <summary>
	/// エリアのカードの並びでのキャラの位置
	/// </summary>
	public Vector3 CharacterPosition(UserCard userCard, List<UserCard> userCards)
	{
		var index = userCards.IndexOf(userCard);
		if (index < 0)
		{
			// Falls back to matching CardId when the list holds a different instance of the card.
			index = userCards.FindIndex(_userCard => _userCard.CardId == userCard.CardId);
		}
		// Centered on basePosition: three cards with spacing 120 give offsets -120, 0 and 120;
		// four give -180, -60, 60 and 180.
		var offset = (index - 0.5f * (userCards.Count - 1)) * characterSpacing;
		return basePosition + new Vector3(offset, 0f, 0f);
	}

	public List<Vector3> CharacterPositions(List<UserCard> userCards)
	{
		var positions = new List<Vector3>();
		foreach (var userCard in userCards)
		{
			positions.Add(CharacterPosition(userCard, userCards));
		}
		return positions;
	}

	private bool Contains(string key)
	{
		return characterView != null && characterView.SsMotionManager.Contains(key);
	}

	private static string CharacterKey(UserCard userCard)
	{
		return "card_" + userCard.CardId;
	}

	private static MiniCharacterView.MotionType LessonMotionType(QuestArea.LessonType lessonType)
	{
		switch (lessonType)
		{
		case QuestArea.LessonType.Vocal:
			return MiniCharacterView.MotionType.Vocal;
		case QuestArea.LessonType.Perf:
			return MiniCharacterView.MotionType.Perf;
		default:
			return MiniCharacterView.MotionType.Dance;
		}
	}
}
