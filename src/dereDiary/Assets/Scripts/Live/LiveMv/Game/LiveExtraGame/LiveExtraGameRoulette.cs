/*
 * Initialize copies the cards and asset map, resets speed, state and index, and shows the first
 * card. StartRoll copies the succeeded ids, picks a random start and sets Rolling, after which
 * Update steps one card per interval scaled by Speed. StopRoll only clears Rolling, so the shown
 * card stays and CurrentCardId reads it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// アンコールゲームのルーレット
/// 回している間、ユニットのカードを一定間隔で順に切り替えて表示し、止めた時のカードが当たりになる
/// 既に成功したカードには印を出す (止めると失敗)
/// </summary>
public class LiveExtraGameRoulette : MonoBehaviour
{
    // 速さ 1 の時にカードを切り替える間隔 (秒)
    private static readonly float BaseSwitchInterval = 0.15f;

    [SerializeField]
    private UITexture cardTexture;
    [SerializeField]
    private GameObject successedMark;

    private List<UserCard> userCards = new List<UserCard>();
    private Dictionary<string, Asset> assetDictionary;
    private List<int> successedCardIds = new List<int>();
    private int currentIndex;
    private float elapsed;

    /// <summary>切り替えの速さ (大きいほど速い)</summary>
    public float Speed { get; set; }

    /// <summary>回しているか</summary>
    public bool Rolling { get; private set; }

    /// <summary>ルーレットのカードの数</summary>
    public int CardsCount
    {
        get { return userCards.Count; }
    }

    /// <summary>表示中のカードの ID (カードが無ければ 0)</summary>
    public int CurrentCardId
    {
        get { return (userCards.Count > 0) ? userCards[currentIndex].CardId : 0; }
    }

    public void Initialize(List<UserCard> userCards, Dictionary<string, Asset> assetDictionary)
    {
        // Copied so later changes to the caller's list do not change the roulette.
        this.userCards = (userCards != null) ? new List<UserCard>(userCards) : new List<UserCard>();
        this.assetDictionary = assetDictionary;
        successedCardIds = new List<int>();
        Speed = 1f;
        Rolling = false;
        currentIndex = 0;
        UpdateView();
    }

    /// <summary>
    /// 回し始める (開始位置はランダム)
    /// </summary>
    /// <param name="successedCardIds">既に成功したカード</param>
    public void StartRoll(List<int> successedCardIds)
    {
        // With no cards StartRoll does nothing and Rolling stays false.
        if (userCards.Count == 0)
        {
            return;
        }
        this.successedCardIds = (successedCardIds != null) ? new List<int>(successedCardIds) : new List<int>();
        // Random.Range with ints excludes the maximum, so the start is any index from 0 to Count -
        // 1.
        currentIndex = Random.Range(0, userCards.Count);
        elapsed = 0f;
        Rolling = true;
        UpdateView();
    }

    /// <summary>
    /// 止める (表示中のカードで止まる)
    /// </summary>
    public void StopRoll()
    {
        Rolling = false;
    }

    void Update()
    {
        if (!Rolling || userCards.Count == 0)
        {
            return;
        }
        // Speed 2 gives 0.075 seconds; Speed is floored at 0.01, so the interval is at most 15
        // seconds.
        var interval = BaseSwitchInterval / Mathf.Max(Speed, 0.01f);
        elapsed += Time.deltaTime;
        if (elapsed < interval)
        {
            return;
        }
        // Steps several cards in a long frame: elapsed 0.32 with interval 0.15 steps twice and
        // keeps 0.02.
        while (elapsed >= interval)
        {
            elapsed -= interval;
            currentIndex = (currentIndex + 1) % userCards.Count;
        }
        UpdateView();
    }

    private void UpdateView()
    {
        if (userCards.Count == 0)
        {
            // With no cards only the mark is hidden; the texture keeps its last image.
            UIUtil.TrySetActive(successedMark, false);
            return;
        }
        var userCard = userCards[currentIndex];
        if (assetDictionary != null)
        {
            UIUtil.TrySetTexture(cardTexture, assetDictionary, userCard.CardCharacterIconTextureAssetCode);
        }
        UIUtil.TrySetActive(successedMark, successedCardIds.Contains(userCard.CardId));
    }
}
