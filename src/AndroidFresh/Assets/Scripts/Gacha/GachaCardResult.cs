/*
 * Plays the reveal of one gacha card. Initialize stores the asset map and shared animation asset,
 * then hides every widget. Play clears the last reveal and starts a line effect and a background
 * effect. When the background effect completes, it queues the sound, the name and card slide-in,
 * the background texture, the speech bubble, and then one star per rarity step. Every spawned
 * effect object goes into objectPool so the next Clear destroys it. Initialize must run before
 * Play, because the pool and assets are unset until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;


public class GachaCardResult : MonoBehaviour
{
    /// <summary>
    /// Root prefab names looked up in commonAnimationAsset for each effect.
    /// </summary>
    private class PartsRootNames
    {
        public static readonly string Result = "ani_gacha_result";

        public static readonly string ResultBackground = "ani_gacha_result_bg";

        public static readonly string Serif = "ani_gacha_result_serif";

        public static readonly string Line = "ani_gacha_result_line";

        public static readonly string Star = "ani_gacha_star";
    }

    private class ObjectNames
    {
        public static readonly string CharacterCutin = "character_cutin";

        public static readonly string CharacterName = "character_name";
    }

    private class AnimationKey
    {
        public static readonly string PlaySerif = "play_serif";

        public static readonly string PlayStar = "play_star";
    }

    [SerializeField]
    private UITexture cardTexture;

    [SerializeField]
    private UILabel cardCommentLabel;

    [SerializeField]
    private UILabel cardNameLabel;

    [SerializeField]
    private UILabel cardKanaLabel;

    [SerializeField]
    private UITexture cardBackgroundTexture;

    [SerializeField]
    private List<Transform> starPositions;

    [SerializeField]
    private Transform cardStartPosition;

    [SerializeField]
    private Transform cardFinishPosition;

    [SerializeField]
    private Transform nameStartPosition;

    [SerializeField]
    private Transform nameFinishPosition;

    [SerializeField]
    private SsMotionView effectView1;

    [SerializeField]
    private SsMotionView effectView2;

    [SerializeField]
    private SsMotionView effectView3;

    /// <summary>
    /// Local position where the speech-bubble effect is spawned by PlaySerif.
    /// </summary>
    private Vector3 serifPosition = new Vector3(180, 150);

    /// <summary>
    /// Index 0 is the fallback background used when the asset map has no entry for the card's
    /// background code.
    /// </summary>
    [SerializeField]
    List<Texture2D> cardBackgrounds;

    private Dictionary<string, Asset> assetMap;
    private SsAnimationAsset commonAnimationAsset;

    private GameObject characterCutinObject;

    /// <summary>
    /// Effect objects spawned for the current reveal, destroyed together by Clear.
    /// </summary>
    private List<GameObject> objectPool;

    public GachaCardResult()
    {
    }

    public void Initialize(Dictionary<string, Asset> assetMap, SsAnimationAsset commonAnimationAsset)
    {
        this.assetMap = assetMap;
        this.commonAnimationAsset = commonAnimationAsset;
        // The pool must exist before Clear runs, since Clear iterates it.
        this.objectPool = new List<GameObject>();
        this.Clear();
    }


    public void Play(UserCard userCard, bool isLast, Action<Action> completion)
    {
        Clear();
        objectPool.Add(this.effectView2.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.Line), Vector3.zero));
        // The rest of the reveal runs from this effect's completion callback, so nothing
        // card-specific appears until the background animation has finished.
        objectPool.Add(this.effectView1.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.ResultBackground), Vector3.zero, false, delegate (GameObject _)
        {
            // Each step carries a timing value for the task chain; the star step passes 0 and
            // finishes the sequence.
            var task = Service<TaskChainService>.SharedInstance.TaskQueue();

            // カード
            task.Add(() => CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GetCard), 0.1f);
            task.Add(() =>
            {
                this.CutinCardName(userCard);
                this.CutinCard(userCard);
            }, 0.1f);

            // カード背景
            task.Add(() => this.ShowCardBackground(userCard), 0.23333f);

            // サーリフ
            task.Add(() => this.PlaySerif(userCard), 0.3333f);

            // スター
            task.Add(() => this.PlayStars(userCard, () =>
            {
                // The caller receives an action to run when it dismisses this card. Unless this is
                // the last card, that action hides the background, so the last card's background
                // stays on screen.
                completion(() =>
                {
                    if (!isLast)
                    {
                        this.HideCardBackground();
                    }
                });
            }), 0f);
            Service<TaskChainService>.SharedInstance.DoTaskChain(task);
        }));

    }

    private void Clear()
    {
        // Destroys every object from the previous reveal, then replaces the list, so pooled
        // objects from an older Play are never destroyed twice.
        foreach (var obj in objectPool)
        {
            Destroy(obj);
        }
        objectPool = new List<GameObject>();

        cardCommentLabel.gameObject.SetActive(false);
        cardTexture.gameObject.SetActive(false);
        cardNameLabel.gameObject.SetActive(false);
        cardKanaLabel.gameObject.SetActive(false);
        cardBackgroundTexture.gameObject.SetActive(false);
    }

    private void ShowCardBackground(UserCard userCard)
    {
        // Starts from the fallback and switches to the card's own texture only when the asset map
        // contains its code.
        Texture2D backgroundTexture = cardBackgrounds[0];
        if (this.assetMap.ContainsKey(userCard.GachaBgTextureAssetCode))
        {
            backgroundTexture = this.assetMap[userCard.GachaBgTextureAssetCode].GetMainAsset<Texture2D>();
        }
        UIUtil.TrySetTexture(cardBackgroundTexture, backgroundTexture);
        cardBackgroundTexture.gameObject.SetActive(true);
    }

    private void HideCardBackground()
    {
        cardBackgroundTexture.gameObject.SetActive(false);
    }

    private void PlaySerif(UserCard userCard)
    {
        // The comment text is set and shown only once the bubble animation completes, so it never
        // appears before its bubble.
        objectPool.Add(this.effectView3.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.Serif), serifPosition, false, (GameObject _3) =>
        {

            this.cardCommentLabel.text = userCard.Comment;
            this.cardCommentLabel.gameObject.SetActive(true);
        }));
    }

    private void CutinCard(UserCard userCard)
    {
        NGUIExtensions.SetTextureFromAsset(this.cardTexture, assetMap, userCard.TransparentFullAssetCode);
        this.cardTexture.gameObject.SetActive(true);
        // Resetting to the start position before tweening makes every reveal slide in from the
        // same point, even if the last tween was left partway.
        this.cardTexture.transform.localPosition = cardStartPosition.localPosition;
        TweenXYZ.Add(this.cardTexture.gameObject, 0.1333f, cardFinishPosition.localPosition);
    }

    private void CutinCardName(UserCard userCard)
    {
        this.cardNameLabel.text = userCard.Name;
        // The kana label shows the English name from the character catalog, looked up by character
        // id.
        this.cardKanaLabel.text = GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.GetEnglishName(userCard.CharacterId);
        this.cardNameLabel.transform.localPosition = nameStartPosition.localPosition;
        this.cardNameLabel.gameObject.SetActive(true);
        this.cardKanaLabel.gameObject.SetActive(true);
        TweenXYZ.Add(this.cardNameLabel.gameObject, 0.1333f, nameFinishPosition.localPosition);
    }

    private void PlayStars(UserCard userCard, Action completion)
    {
        var manager = ActionChainManager.Create(gameObject);
        // Spawns one star per integer value of RareType. For example, a value of 3 gives three
        // stars, each after a 0.05s wait, then a 0.5s wait before completion. starPositions needs
        // at least that many entries.
        for (var i = 0; i < (int)userCard.RareType; i++)
        {
            // The loop variable is copied so that each star action captures its own index.
            var index = i;
            manager.Wait(0.05f).Add(this.CreateStarAction(index));
        }
        manager.Wait(0.5f);
        manager.Add(() => completion()).Execute();
    }

    private Action CreateStarAction(int index)
    {
        return () =>
        {
            var textureObject = effectView3.PlayOnce(commonAnimationAsset.GetRootPrefab(PartsRootNames.Star), starPositions[index].localPosition);
            // Stars are enlarged to 1.2 on x and y; z stays 1.
            textureObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            objectPool.Add(textureObject);
        };
    }
}
