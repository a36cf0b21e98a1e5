/*
 * Shows one battle result: the enemy card's name and icon, plus exactly one of the win or lose
 * sprites, chosen by isWin.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestBattleViewModel : MonoBehaviour
{
    [SerializeField]
    UILabel enemyName;

    [SerializeField]
    UITexture enemyIcon;

    [SerializeField]
    UISprite winSprite;

    [SerializeField]
    UISprite loseSprite;

    public void Initialize(Dictionary<string, Asset> assetMap, Card enemyCard, bool isWin)
    {
        this.enemyName.text = enemyCard.Name;
        // Throws if the enemy's icon asset code is missing from assetMap.
        this.enemyIcon.SetTexture(assetMap[enemyCard.IconAssetCode].MainAsset as Texture2D);

        this.winSprite.gameObject.SetActive(isWin);
        this.loseSprite.gameObject.SetActive(!isWin);
    }
}
