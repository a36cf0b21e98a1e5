/*
 * Shows the birthday rule pages one image at a time. Initialize stores the birthday and its
 * assets, sets up pagination with one page per rule image starting at page 1, renders, and wires
 * swipes to the page handlers. Every page change goes through UpdateView. UpdateView rebinds the
 * birthday view model and the pagination widgets, shows the left and right buttons according to
 * HasPrevious and HasNext, and loads the image for the current page. OnClickMoreDetail opens the
 * birthday's URL through the browser service.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using PositionType = SwipeEventListener.PositionType;

public class CharacterBirthdayRuleView : TweenView {

        public static GameObject Prefab {
            get {
                return Resources.Load<GameObject>("Prefabs/Character/CharacterBirthdayRuleView");
            }
        }

        [SerializeField]
        CharacterBirthdayViewModel characterBirthdayViewModel;

        [SerializeField]
        UITexture ruleTexture;

        [SerializeField]
        SwipeEventListener swipeEventListener;

        [SerializeField]
        ArrowButton paginationButton;

        [SerializeField]
        UIButton leftButton;

        [SerializeField]
        UIButton rightButton;

        [SerializeField]
        PaginationViewModel paginationViewModel;

        CharacterBirthday characterBirthday;
        Dictionary<string, Asset> assetDictionary;
        Pagination pagination;

        public void Initialize(CharacterBirthday characterBirthday, Dictionary<string, Asset> assetDictionary)
        {
            this.characterBirthday = characterBirthday;
            this.assetDictionary = assetDictionary;

            // Pages are numbered from 1 while rule images are indexed from 0; three images give
            // TotalPages 3.
            pagination = new Pagination();
            pagination.TotalPages = characterBirthday.RuleImageAssetCodes.Count;
            pagination.CurrentPage = 1;

            UpdateView();

            // The first argument is the next-page handler and the second the previous-page
            // handler; swipes are wired only after the first page is drawn.
            swipeEventListener.Initialize(OnClickNextPage, OnClickPreviousPage);
        }


        public void OnClickMoreDetail()
        {
            Service<BrowserService>.SharedInstance.OpenURL(characterBirthday.Url, null, true);
        }

        void UpdateView()
        {
            characterBirthdayViewModel.BindEntityToView(assetDictionary, characterBirthday);
            paginationViewModel.BindEntityToView(pagination);

            paginationButton.UpdateByPagination(pagination);

            UIUtil.TrySetActive(leftButton, pagination.HasPrevious);
            UIUtil.TrySetActive(rightButton, pagination.HasNext);

            // Guards the index lookup: with no rule images the condition 0 >= 1 fails and no
            // texture is set, while page 2 of 3 loads the image at index 1.
            if (characterBirthday.RuleImageAssetCodes.Count >= pagination.CurrentPage)
            {
                UIUtil.TrySetTexture(ruleTexture, assetDictionary, characterBirthday.RuleImageAssetCodes[pagination.CurrentPage - 1]);
            }
        }

        public void OnClickPreviousPage()
        {
            // The page only moves when Pagination reports a neighbor, so a tap on the edge page
            // leaves the view unchanged.
            if (pagination.HasPrevious)
            {
                pagination.CurrentPage--;
                UpdateView();
            }
        }

        public void OnClickNextPage()
        {
            if (pagination.HasNext)
            {
                pagination.CurrentPage++;
                UpdateView();
            }
        }
}
