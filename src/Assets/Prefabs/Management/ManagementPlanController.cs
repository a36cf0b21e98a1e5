/*
 * Lets the player plan a management run: choose one of the released activities from a scroll list,
 * choose a card, optionally choose items, and execute. onWillAppear fetches the plan response.
 * onAppear sets up the item view, the background and the scroll list, which selects its first
 * released activity, and then restores the card last used for this management id. ChangeCard is
 * the single place where the chosen card and its display change. It is reached from that restore
 * and from the card-picking child controller. OnClickExecute checks AP, then checks the card, and
 * then runs an action chain. The chain asks for item confirmation if items were picked, then sends
 * the execute request and switches to the management top screen.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ManagementPlanController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string ManagementId = "ManagementId";
    }

    [SerializeField]
    private ListScrollView scrollView;
    [SerializeField]
    private ManagementActivityScrollViewItem scrollViewItemPrefab;
    [SerializeField]
    private CardViewModel cardViewModel;
    [SerializeField]
    private UILabel cardLoveRatio;
    [SerializeField]
    private UITexture cardIconTexture;
    [SerializeField]
    private ManagementActivityViewModel activityViewModel;
    [SerializeField]
    private UILabel requiredApLabel;
    [SerializeField]
    private ManagementPlanItemView effectiveItemView;

    private ManagementPlanResponse response;
    private int managementId;
    /// <summary>
    /// Stays null until a card is chosen; OnClickExecute asks for a card while it is null.
    /// </summary>
    private UserCard selectedUserCard;
    /// <summary>
    /// Holds the icon asset currently displayed, so that it can be released when a new card's icon
    /// replaces it.
    /// </summary>
    private Asset cardIconAsset;
    /// <summary>
    /// Set only by the scroll item selection callback.
    /// </summary>
    private ManagementActivity selectedActivity;

    /// <summary>
    /// The items built for released activities. They are kept so that every item's highlight can be
    /// updated when one is selected.
    /// </summary>
    private List<ManagementActivityScrollViewItem> releasedActivityItems;

    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Management";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "ManagementPlanController";
        }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        managementId = controllerParameter.GetValue<int>(ParameterKey.ManagementId);

        var request = new ManagementPlanRequest(managementId);
        CommunicateServerOnWillAppear(request, _response =>
        {
            response = _response as ManagementPlanResponse;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        effectiveItemView.Initialize(response.EffectiveUserItems);

        UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);

        // The scroll list is built before the card is restored; building it also selects the first
        // released activity.
        SetupScrollView();

        var initialCardId = response.UserManagement.ManagementIdLastManagedCardIdMap.Get(managementId);
        
        // When no owned card matches the remembered id, no card is selected and the player must
        // pick one.
        var userCard = response.UserCards.Find(_userCard => _userCard.CardId == initialCardId);
        
        if (userCard != null)
        {
            ChangeCard(userCard);
            
            // The gray tint comes after ChangeCard because ChangeCard resets the icon color to
            // white. Gray marks a character already busy in a current management.
            if (response.CurrentManagementCharacterIds.Contains(userCard.CharacterId))
            {
                cardIconTexture.color = Color.gray;
            }
        }
    }

    private void SetupScrollView()
    {
        var widgets = new List<UIWidget>();

        releasedActivityItems = new List<ManagementActivityScrollViewItem>();
        
        foreach (var managementActivity in response.ManagementActivityMap.Values)
        {
            // Only activities that have an entry in UserManagementActivityMap get a list item; all
            // other activities are skipped.
            if (response.UserManagementActivityMap.ContainsKey(managementActivity.Id))
            {
                var userManagementActivity = response.UserManagementActivityMap[managementActivity.Id];
                var widget = CreateScrollViewReleasedItem(managementActivity, userManagementActivity);
                widgets.Add(widget);
            }
        }

        scrollView.Initialize(widgets);

        // Selecting the first item runs its callback, which sets selectedActivity. With no
        // released activities, selectedActivity stays null.
        if (!releasedActivityItems.IsNullOrEmpty())
        {
            releasedActivityItems[0].OnClickSelect();   
        }
    }
    
    private UIWidget CreateScrollViewReleasedItem(ManagementActivity managementActivity, UserManagementActivity userManagementActivity)
    {
        // The local variable named gameObject hides the component's own property, so
        // base.gameObject is used to name the parent.
        var gameObject = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, base.gameObject);

        var scrollViewItem = gameObject.GetComponent<ManagementActivityScrollViewItem>();
        // Runs when this item is selected. It records the activity, binds it, highlights only the
        // item whose activity id matches, and shows the activity's AP cost.
        scrollViewItem.Initialize(managementActivity, userManagementActivity, response.AssetDictionary, () =>
        {
            selectedActivity = managementActivity;

            activityViewModel.BindEntityToView(response.AssetDictionary, selectedActivity);

            releasedActivityItems.ForEach(item =>
            {
                item.SetNowSelecting(item.ManagementActivity.Id == selectedActivity.Id);
            });
            
            UIUtil.TrySetText(requiredApLabel, selectedActivity.Ap.ToString());
        });
        
        // The callback reads releasedActivityItems when it is clicked, so it sees every item added
        // by then.
        releasedActivityItems.Add(scrollViewItem);

        return gameObject.GetComponent<UIWidget>();
    }
    
    public void OnClickChangeCard()
    {
        // Both locals are captured by the closures below and assigned only when the child
        // controller has been added.
        ManagementSelectCardController childController = null;
        PlainView touchDefenseView = null;
        
        var param = new ControllerParameter();
        param.Add(ManagementSelectCardController.ParameterKey.UserCards, response.UserCards);
        param.Add(ManagementSelectCardController.ParameterKey.AssetDictionary, response.AssetDictionary);
        param.Add(ManagementSelectCardController.ParameterKey.CardIdSpecialEffectsMap, response.CardIdSpecialEffectsMap);
        param.BackKeyAction = () =>
        {
            AppApplication.RemoveController(childController);
            
            // touchDefenseView is still null if back is pressed before the add callback has run.
            if (touchDefenseView != null)
            {
                touchDefenseView.Close();
            }
        };

        AppApplication.AddController<ManagementSelectCardController>(param, _controller =>
        {
            childController = _controller as ManagementSelectCardController;
            childController.OnSelect = _userCard =>
            {
                // Applies the same card rules as OnClickExecute, so an invalid card is rejected at
                // pick time with the same dialogs.
                if (!_userCard.IsMainSchoolStudent())
                {
                    ShowDialogView(AppLocalization.Dictionary.ManagementMainSchoolOnlyMessage);
                }
                else if (response.CurrentManagementCharacterIds.Contains(_userCard.CharacterId))
                {
                    ShowDialogView(AppLocalization.Dictionary.ManagementSameCharacterMessage);
                }
                else
                {
                    ChangeCard(_userCard);
                }
                
                // Runs the back key service after every pick, whether the card was accepted or a
                // dialog was shown.
                if (childController != null)
                {
                    Service<BackKeyService>.SharedInstance.Execute();
                }
            };
            
            // Adds a plain view at the middle layer while the picker is open.
            touchDefenseView = AddView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.MiddleLayer);
            // タッチイベントを吸う
            TouchEventListener.Get(touchDefenseView.Layer.gameObject);
        });
    }

    public void OnClickExecute()
    {
        // The AP check comes first and is skipped when there is no user. If the activity's AP
        // exceeds the current AP, nothing is executed and an AP recovery item dialog opens
        // instead.
        if (Service<UserService>.SharedInstance.User != null && selectedActivity.Ap > Service<UserService>.SharedInstance.User.ComputeCurrentAp())
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
            
            var itemListRequest = new ItemListRequest();

            this.ParentController().CommunicateServer(itemListRequest,
                _response =>
                {
                    var itemListResponse = _response as ItemListResponse;

                    var itemDialog = PresentModalView<ItemDialogView>(ItemDialogView.Prefab);
                    itemDialog.Initialize(itemListResponse.UserItems, Item.RecoverType.Ap);
                    itemDialog.Title.text = AppLocalization.Dictionary.APRecoverConfirmTitleBeforeQuest;
                });
        }
        else
        {
            // The card checks run in order: a card must be chosen, it must be a main school
            // student, and its character must not already be in a current management.
            if (selectedUserCard == null)
            {
                ShowDialogView(AppLocalization.Dictionary.ManagementSelectCardMessage);
                return;
            }
            
            if (!selectedUserCard.IsMainSchoolStudent())
            {
                ShowDialogView(AppLocalization.Dictionary.ManagementMainSchoolOnlyMessage);
                return;
            }
            
            if (response.CurrentManagementCharacterIds.Contains(selectedUserCard.CharacterId))
            {
                ShowDialogView(AppLocalization.Dictionary.ManagementSameCharacterMessage);
                return;
            }

            // The request is built now; selected item ids are attached later, only if the player
            // confirms them.
            var request = new ManagementExecuteRequest(managementId, selectedActivity.Id, selectedUserCard.CardId);

            var actionChain = ActionChainManager.Create(gameObject);

            if (!effectiveItemView.SelectedItemIds.IsNullOrEmpty())
            {
                // Keeps only the effective items whose ids were selected, for display in the
                // confirmation dialog.
                var effectiveUserItems = response.EffectiveUserItems
                    .FindAll(_userItem => effectiveItemView.SelectedItemIds.Contains(_userItem.ItemId));

                actionChain.Add(_completion =>
                {
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                    
                    var itemUseConfirmView = PresentModalView<QuestDetailItemUseConfirmView>(QuestDetailItemUseConfirmView.Prefab);
                    itemUseConfirmView.Initialize(effectiveUserItems, AppLocalization.Dictionary.ManagementItemUseConfirmViewTitle,
                        AppLocalization.Dictionary.ManagementItemUseConfirmViewMessage);
                    itemUseConfirmView.AddOnCloseDelegate(_layer =>
                    {
                        if (itemUseConfirmView.OkClicked)
                        {
                            // On OK the item ids are attached and the chain moves on to the
                            // request. On cancel the chain is disabled, so the request step never
                            // runs.
                            request.EffectiveItemIds = effectiveItemView.SelectedItemIds;
                            _completion();
                        }
                        else
                        {
                            actionChain.Disable();
                        }
                    });
                });
            }

            actionChain.Add(() =>
            {
                CommunicateServer(request, _response =>
                {
                    // Updates the local finish notification for this management and activity
                    // before leaving the screen.
                    LocalPushConductor.UpdateManagementFinishNotice(managementId, selectedActivity);
                    
                    var param = new ControllerParameter();
                    param.Add(ManagementTopController.ParameterKey.ManagementId, managementId);
                    // Pressing back on the management top screen goes to MyPage.
                    param.BackKeyAction = () =>
                    {
                        AppApplication.SwitchController<MyPageController>();
                    };
                    AppApplication.SwitchController<ManagementTopController>(param, true);
                }, true);
            });

            actionChain.Execute();
        }
    }

    private void ChangeCard(UserCard userCard)
    {
        selectedUserCard = userCard;
        cardViewModel.UserCard = userCard;

        // The love points and their maximum are read for this card. For example, 30 and 100 are
        // formatted through RatioFormat into the ratio label.
        var love = response.CardIdLovePointMap.Get(userCard.CardId);
        var maxLove = response.CardIdMaxLovePointMap.Get(userCard.CardId);
        
        UIUtil.TrySetText(cardLoveRatio, string.Format(AppLocalization.Dictionary.RatioFormat, love, maxLove));

        // Works on a clone of the dictionary's asset; that clone is what cardIconAsset keeps and
        // what is later released.
        var iconAsset = response.AssetDictionary[userCard.IconAssetCode].Clone() as Asset;

        iconAsset.LazyGetMainAsset<Texture2D>(_texture =>
        {
            UIUtil.TrySetTexture(cardIconTexture, _texture);
            
            // The previous icon is released only after the new texture is set, so an icon stays on
            // screen until its replacement has loaded.
            if (cardIconAsset != null)
            {
                cardIconAsset.ReleaseObjects();
            }

            cardIconAsset = iconAsset;
        });

        // Set at once, before the texture arrives; this clears any gray tint left by an earlier
        // card.
        cardIconTexture.color = Color.white;
    }
}
