/*
 * One card in the category carousel. Initialize stores the category, the user record and the click
 * callback, fills the view model, and moves the view model's background texture under the shared
 * background parent so backgrounds are kept outside the scrolling card. On each scroll update the
 * card turns its horizontal distance from the scroll position into a ratio from 0 to 1. That ratio
 * drives its scale, offset, brightness and background fade, and decides whether the card counts as
 * current. A tap reaches the callback only on the current card.
 */
using GameKit;
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestCategoryListViewItem : MonoBehaviour
{
    [SerializeField]
	private QuestCategoryViewModel viewModel;

    [SerializeField]
    private UITexture texture;

    [SerializeField]
    private GameObject infoPanel;

    [SerializeField]
    private UISprite revivalEventMark;

    private QuestCategory questCategory;
    private UserQuestCategory userQuestCategory;
    private Action<QuestCategory, UserQuestCategory> onClick;
    /// <summary>
    /// Only UpdateScrollPosition sets this, so taps are ignored until the first scroll update.
    /// </summary>
    private bool isCurrent;

    private readonly Vector3 smallScale = new Vector3(0.75f, 0.75f, 1f);
    private readonly Vector3 centerPosition = new Vector3(0f, 22f, 0f); // QuestCategory の帯サイズを見て調整

    private const float itemDistance = 250f;
    private const float itemDistanceSpace = 50f;

    public void Initialize(GameObject backgroundParent, QuestCategory questCategory, UserQuestCategory userQuestCategory, Dictionary<string, Asset> assetDictionary, Action<QuestCategory, UserQuestCategory> onClick)
    {
        this.questCategory = questCategory;
        this.userQuestCategory = userQuestCategory;
        this.onClick = onClick;

		viewModel.SetQuestCategoryAndUserQuestCategory(questCategory, userQuestCategory, assetDictionary);

        UIUtil.TrySetActive(revivalEventMark, questCategory.IsRevival);

        GameObjectUtil.BelongToParentGameObject(viewModel.BackgroundTexture.gameObject, backgroundParent);
    }

    public void OnClick()
    {
        if (onClick != null && isCurrent)
        {
            onClick(questCategory, userQuestCategory);
        }
    }

    public void UpdateScrollPosition(Vector2 scrollPosition)
    {
        float positionX = scrollPosition.x;
        // Distances within itemDistanceSpace give 0, and the ratio reaches 1 at 300 units.
        // Example: a card 60 units from the scroll position gives (60 - 50) / 250 = 0.04, so it is
        // current. It stays current while closer than 75 units (ratio below 0.1).
        float distanceRatio = Mathf.Clamp((Mathf.Abs(this.gameObject.transform.localPosition.x - positionX) - itemDistanceSpace) / itemDistance, 0f, 1f);
        isCurrent = distanceRatio < 0.1f;

        UpdateFrontTexture(distanceRatio);
        UpdateBackgroundTexture(distanceRatio);
        viewModel.Icon.SetActive(isCurrent && viewModel.IsNew);
        infoPanel.SetActive(isCurrent);
    }

    private void UpdateFrontTexture(float distanceRatio)
    {
		// Blends linearly between a full-size card raised by centerPosition (ratio 0) and
		// smallScale at the origin (ratio 1). At a ratio of 0.5 the scale is 0.875 and the raise
		// is 11.
		viewModel.FrontTexture.transform.localScale = (Vector3.one * (1f - distanceRatio)) + (smallScale * distanceRatio);
		viewModel.FrontTexture.transform.localPosition = (centerPosition * (1f - distanceRatio)) + (Vector3.zero * distanceRatio);
        // Brightness falls from 1 for the centered card to 0.5 for the farthest cards.
        float colorRank = 1f - 0.5f * distanceRatio;
		viewModel.FrontTexture.color = new Color(colorRank, colorRank, colorRank);
    }

    private void UpdateBackgroundTexture(float distanceRatio)
    {
        // Alpha reaches 0 at a ratio of 1, that is 300 or more units away, and the texture object
        // is then deactivated instead of being drawn transparent.
        float alpha = Mathf.Clamp((1f - distanceRatio), 0, 1);
		viewModel.BackgroundTexture.alpha = alpha;
        bool isActive = alpha > 0f;
		viewModel.BackgroundTexture.gameObject.SetActive(isActive);
    }
}
