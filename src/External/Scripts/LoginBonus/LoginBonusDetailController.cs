/*
 * Shows the detail screen for one login bonus and lets the player replay past days. onWillAppear
 * fetches the detail for the id passed in the controller parameter and finishes the transition
 * only once the response is stored. onAppear then fills the header, the view model and a scroll
 * list with one item per bonus day. Tapping an item calls PlayLoginBonus, which builds an
 * ActionChainManager chain: a read request first, then one of three presentations chosen by the
 * bonus type. Each presentation adds a child controller with IsPlayAsHistory set to true, and when
 * it finishes it removes that controller and plays the BGM again.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LoginBonusDetailController : AppPrefabController
{

	#region ------ Parameters
	public class ParameterKey
	{
		/// <summary>
		/// The caller stores the bonus id under this key as an int, and onWillAppear reads it back
		/// with GetValue&lt;int&gt;.
		/// </summary>
		public static readonly string LoginBonusId = "LoginBonusId";      
	}
	#endregion

	[SerializeField] Header header;
	[SerializeField] LoginBonusViewModel loginBonusViewModel;
	[SerializeField] ListScrollView scrollView;
	[SerializeField] LoginBonusScrollViewItem scrollViewItemPrefab;
	[SerializeField] LoginBonusScrollViewItem lockedScrollViewItemPrefab;
	/// <summary>
	/// Set in onWillAppear's server callback and null until then. onAppear, SetUpScrollView and
	/// CreateScrollViewItem all dereference it, so they depend on that request having succeeded.
	/// </summary>
	LoginBonusDetailResponse response;

	#region ------ Prefab
	public static string PrefabDirPath
	{
		get {
			return "Prefabs/LoginBonus";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "LoginBonusDetailController";
		}
	}
	#endregion

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}
	#region ------ Life Cycle
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		int loginBonusId = controllerParameter.GetValue<int>(ParameterKey.LoginBonusId);
		LoginBonusDetailRequest loginBonusDetailRequest = new LoginBonusDetailRequest(loginBonusId);
		// The transition is completed only after the response is stored, so onAppear can read the
		// field. The same completion is also passed as the last argument.
		CommunicateServerOnWillAppear(loginBonusDetailRequest, (ServerResponse _response) => {
			// The as cast yields null if the server returns a different response type.
			response = _response as LoginBonusDetailResponse;
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		header.SetTitle(response.LoginBonus.Name);
		loginBonusViewModel.BindEntityToView(response.AssetDictionary, response.LoginBonus);
		SetUpScrollView();
	}
	#endregion

	#region ------ Methods
	private void SetUpScrollView()
	{

		List<UIWidget> widgets = new List<UIWidget>();
		// Days are 1-based, and the count comes from the user's bonus rather than
		// response.LoginBonus. With 7 bonuses the loop builds days 1 to 7; with 0 bonuses an empty
		// list is passed to Initialize.
		for (int i = 1; i <= response.UserLoginBonus.LoginBonus.Bonuses.Count; i++)
		{
			UIWidget widget = CreateScrollViewItem(response.LoginBonus, i);
			widgets.Add(widget);
		}
		scrollView.Initialize(widgets);
	}

	/// <summary>
	/// Starts from the locked prefab and switches to the normal one only for days listed in
	/// DayList. For example, with DayList {1, 2, 3}, day 3 gets the normal prefab and day 4 gets
	/// the locked one.
	/// </summary>
	private UIWidget CreateScrollViewItem(LoginBonus loginBonus, int day)
	{
		GameObject prefab = lockedScrollViewItemPrefab.gameObject;
		if(response.UserLoginBonus.DayList.Contains(day))
		{
			prefab = scrollViewItemPrefab.gameObject;
		}

		GameObject itemGameObject = GameObjectUtil.CreateGameObject(prefab, scrollView.gameObject);
		LoginBonusScrollViewItem scrollViewItem = itemGameObject.GetComponent<LoginBonusScrollViewItem>();
        // PlayLoginBonus is registered as the item's callback together with this bonus and day.
        scrollViewItem.Initialize(loginBonus, day, PlayLoginBonus);
        // Both prefabs must carry a LoginBonusScrollViewItem and a UIWidget on their root, because
        // both components are looked up on the new object.
        return itemGameObject.GetComponent<UIWidget>();
	}

    /// <summary>
    /// Builds the chain in order: the read request, then the steps of the chosen presentation. Only
    /// the presentation functions call Execute.
    /// </summary>
    private void PlayLoginBonus(LoginBonus loginBonus, int day)
    {
        ActionChainManager actionChain = ActionChainManager.Create(gameObject);
        // Assigned by the first chain step and read by every later step, so the presentation steps
        // must stay after the request step.
        LoginBonusReadResponse loginBonusReadResponse = null;
        actionChain.Add((Action _completion) => {
            AppErrorHandler appErrorHandler = new AppErrorHandler(this);
            // On failure or a network error, closing the dialog disables the chain. This stops
            // later steps from running with a null loginBonusReadResponse.
            appErrorHandler.OnFailure = (AppStatus.Code _code) => {
                ShowDialogView(
                    AppErrorHandler.GetErrorMessage(_code), null,
                    () => { actionChain.Disable(); });
            };
            appErrorHandler.OnNetworkError = (AppStatus.Code _code) => {
                ShowDialogView(
                    AppErrorHandler.GetErrorMessage(_code), null,
                    () => { actionChain.Disable(); });
            };
            LoginBonusReadRequest request = new LoginBonusReadRequest(loginBonus.Id, day);
            CommunicateServer(request, (ServerResponse _response) => {
                loginBonusReadResponse = _response as LoginBonusReadResponse;
                _completion();
            }, appErrorHandler);
        });
        // Execute is called only inside the three local functions. For a type outside these cases,
        // the chain is built but never run, so not even the request is sent.
        switch (loginBonus.LoginBonusTypeValue)
        {
            case LoginBonus.LoginBonusType.Normal:
                PlayNormalType();
                break;
            case LoginBonus.LoginBonusType.Story:
                PlayStoryType();
                break;
            case LoginBonus.LoginBonusType.Anniversary:
                PlayAnniversaryType();
                break;
        }

        // The background modal is presented before the controller is added. When StartLoginBonus
        // finishes, the controller is removed, the background is closed and the BGM resumes.
        void PlayNormalType()
        {
            LoginBonusBackgroundView loginBonusBackgroundView = null;
            LoginBonusController loginBonusController = null;
            actionChain.Add((Action _completion) => {
                loginBonusBackgroundView = PresentModalView<LoginBonusBackgroundView>(LoginBonusBackgroundView.Prefab, LayerDefine.LayerDepth.SecondBackGroundLayerL1);
                loginBonusBackgroundView.Initialize();
                AppApplication.AddController<LoginBonusController>(
                    new ControllerParameter {
                        {LoginBonusController.ParameterKey.UserLoginBonus, loginBonusReadResponse.UserLoginBonus},
                        {LoginBonusController.ParameterKey.AssetDictionary, loginBonusReadResponse.AssetDictionary},
                        {LoginBonusController.ParameterKey.IsPlayAsHistory, true}
                    },
                    (IController _controller) => {
                        loginBonusController = _controller as LoginBonusController;
                        _completion();
                    });
            });
			actionChain.Wait(0.1f);
            // This last step has no completion parameter and simply starts the bonus. Execute runs
            // the whole chain from the request step.
            actionChain.Add(() => {
				loginBonusController.StartLoginBonus(() => {
					AppApplication.RemoveController(loginBonusController);
					loginBonusBackgroundView.Close();
					PlayBGM();
				});
            }).Execute();
        }

        // This path has no wait and no chained completion. The cleanup and BGM restart are hooked
        // to OnFinishReceivedAnimation once the controller exists.
        void PlayAnniversaryType()
        {
            actionChain.Add(() => {
                    LoginBonusAnniversaryTypeController loginBonusAnniversaryTypeController = null;
                    AppApplication.AddController<LoginBonusAnniversaryTypeController>(
                        new ControllerParameter {
                            {LoginBonusAnniversaryTypeController.ParameterKey.UserLoginBonus, loginBonusReadResponse.UserLoginBonus},
                            {LoginBonusAnniversaryTypeController.ParameterKey.AssetDictionary, loginBonusReadResponse.AssetDictionary},
                            {LoginBonusAnniversaryTypeController.ParameterKey.IsPlayAsHistory, true}
                        },
                        (IController _controller) => {
                            loginBonusAnniversaryTypeController = _controller as LoginBonusAnniversaryTypeController;
                            loginBonusAnniversaryTypeController.OnFinishReceivedAnimation = () => {
                                AppApplication.RemoveController(loginBonusAnniversaryTypeController);
                                PlayBGM();
                            };
                        });
            }).Execute();
        }

        // Same flow as the normal type but without a background view. Note that this controller
        // takes the assets under the key Assets rather than AssetDictionary.
        void PlayStoryType()
        {
            LoginBonusStoryTypeController loginBonusStoryTypeController = null;
            actionChain.Add((Action _completion) => {
                AppApplication.AddController<LoginBonusStoryTypeController>(
                    new ControllerParameter {
                        {LoginBonusStoryTypeController.ParameterKey.UserLoginBonus, loginBonusReadResponse.UserLoginBonus},
                        {LoginBonusStoryTypeController.ParameterKey.Assets, loginBonusReadResponse.AssetDictionary},
                        {LoginBonusStoryTypeController.ParameterKey.IsPlayAsHistory, true}
                    },
                   (IController _controller) => {
                        loginBonusStoryTypeController = _controller as LoginBonusStoryTypeController;
                        _completion();
                   });
            });
            actionChain.Wait(0.1f);
            actionChain.Add(() => {
                loginBonusStoryTypeController.Play(() => {
                    AppApplication.RemoveController(loginBonusStoryTypeController);
                    PlayBGM();
                });
            }).Execute();
        }
    }
    #endregion
}
