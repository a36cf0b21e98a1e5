/*
 * Shows the current user's AP, LP and experience from UserService and keeps them live. Start
 * subscribes Reload to OnReceiveUser, and OnDestroy unsubscribes. Reload rebinds the view model
 * and writes the experience percentage. While AP or LP is below its maximum, Reload drives a
 * one-second CallBackPerInterval that reruns UpdateAp and UpdateLp until both are full. The click
 * handlers open the shop, the item dialog for AP or LP recovery, or a single experience detail
 * popup.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class UserInfoView : MonoBehaviour
{
    [SerializeField]
    UserViewModel userViewModel;

    [SerializeField]
    UILabel apRatioNum;
    [SerializeField]
    UILabel apRatioDen;
    [SerializeField]
    UILabel apRatioSlash;
    [SerializeField]
    UILabel apRatio;
    [SerializeField]
    UILabel apRecoveryTime;
    [SerializeField]
    UISlider apGauge;

    [SerializeField]
    UILabel lpRatioNum;
    [SerializeField]
    UILabel lpRatioDen;
    [SerializeField]
    UILabel lpRatioSlash;
    [SerializeField]
    UILabel lpRatio;
    [SerializeField]
    UILabel lpRecoveryTime;
    [SerializeField]
    List<UISprite> lpGaugeItems;

    [SerializeField]
    UILabel expPercentLabel;

    UserService.UserDelegate receiveUserAction;
    ExpDetailView expDetailView;

    void Start()
    {
        // The delegate is kept in a field so OnDestroy can remove the same instance.
        receiveUserAction = (_user) =>
        {
            Reload();
        };
        Service<UserService>.SharedInstance.OnReceiveUser += receiveUserAction;

        Reload();
    }

    void OnDestroy()
    {
        // The service may already be gone during teardown, hence the check.
        if(Service<UserService>.SharedInstance != null)
        {
            Service<UserService>.SharedInstance.OnReceiveUser -= receiveUserAction;
        }
    }

    bool IsNeedRecovery()
    {
        var ap = Service<UserService>.SharedInstance.User.ComputeCurrentAp();
        var lp = Service<UserService>.SharedInstance.User.ComputeCurrentLp();
        return ap < Service<UserService>.SharedInstance.User.MaxAp || lp < Service<UserService>.SharedInstance.User.MaxLp;
    }

    public void Reload()
    {
        // Without a user there is nothing to show, and the updates below read User without
        // checking it.
        if(Service<UserService>.SharedInstance.User == null)
        {
            return;
        }
        if(userViewModel != null && userViewModel.gameObject != null)
        {
            userViewModel.BindEntityToView(Service<UserService>.SharedInstance.User);
        }
        // The NextLevelExp > 0 check prevents division by zero; with integer values, Exp 45 of 120
        // gives 4500 / 120 = 37%.
        if(expPercentLabel != null && Service<UserService>.SharedInstance.User.NextLevelExp > 0)
        {
            var per = (100 * Service<UserService>.SharedInstance.User.Exp / Service<UserService>.SharedInstance.User.NextLevelExp);
            expPercentLabel.text = string.Format("{0}%", per);
        }

        if(IsNeedRecovery())
        {
            // The callback is assigned rather than added, so repeated reloads replace it.
            var callbackPerInterval = ComponentUtil.GetComponent<CallBackPerInterval>(gameObject);
            callbackPerInterval.Interval = 1.0f;
            callbackPerInterval.Callback = () =>
            {
                // Doing is cleared before the final update, so the last tick still draws the full
                // state.
                if(!IsNeedRecovery())
                {
                    callbackPerInterval.Doing = false;
                }
                UpdateAp();
                UpdateLp();
            };
            callbackPerInterval.Doing = true;
        }
        // Updates at once so the labels don't wait for the first interval.
        UpdateAp();
        UpdateLp();
    }

    void UpdateAp()
    {
        var ap = Service<UserService>.SharedInstance.User.ComputeCurrentAp();

        // Above the cap, the value and the maximum go to separate labels around a slash, for
        // example 120 and 100. At or below the cap, one label reads "80/100".
        if(ap > Service<UserService>.SharedInstance.User.MaxAp)
        {
            UIUtil.TrySetActive(apRatioNum, true);
            UIUtil.TrySetActive(apRatioDen, true);
            UIUtil.TrySetActive(apRatioSlash, true);
            UIUtil.TrySetActive(apRatio, false);
            UIUtil.TrySetText(apRatioNum, ap.ToString());
            UIUtil.TrySetText(apRatioDen, Service<UserService>.SharedInstance.User.MaxAp.ToString());
        }
        else
        {
            UIUtil.TrySetActive(apRatioNum, false);
            UIUtil.TrySetActive(apRatioDen, false);
            UIUtil.TrySetActive(apRatioSlash, false);
            UIUtil.TrySetActive(apRatio, true);
            UIUtil.TrySetText(apRatio, string.Format("{0}/{1}", ap, Service<UserService>.SharedInstance.User.MaxAp));
        }

        if(apGauge != null)
        {
            // The float casts give a fraction, so 80/100 gives 0.8, and Mathf.Min caps overfull
            // values such as 1.2 at 1.0.
            apGauge.value = Mathf.Min((float)ap / (float)Service<UserService>.SharedInstance.User.MaxAp, 1.0f);
        }

        if(ap < Service<UserService>.SharedInstance.User.MaxAp)
        {
            // Time left until the next AP point, as a TimeSpan from the two service times.
            var recoveryTime = Service<UserService>.SharedInstance.User.ComputeApNextRecoveryAt() - Service<TimeService>.SharedInstance.CurrentTime;
            UIUtil.TrySetText(apRecoveryTime, GetTimeString(recoveryTime));
        }
        else
        {
            UIUtil.TrySetText(apRecoveryTime, AppLocalization.Dictionary.APMaxMessage);
        }
    }

    string GetTimeString(TimeSpan time)
    {
        var result = string.Empty;
        // 1h 5m 9s shows as "01:05:09"; under an hour, 4m 7s becomes "04:07" inside the localized
        // RecoveryTimeFormat.
        if(time.Hours > 0)
        {
            result = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
        }
        else
        {
            result = string.Format(AppLocalization.Dictionary.RecoveryTimeFormat, string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds));
        }
        return result;
    }

    void UpdateLp()
    {
        var lp = Service<UserService>.SharedInstance.User.ComputeCurrentLp();

        // Same split or joined display as for AP.
        if(lp > Service<UserService>.SharedInstance.User.MaxLp)
        {
            UIUtil.TrySetActive(lpRatioNum, true);
            UIUtil.TrySetActive(lpRatioDen, true);
            UIUtil.TrySetActive(lpRatioSlash, true);
            UIUtil.TrySetActive(lpRatio, false);
            UIUtil.TrySetText(lpRatioNum, lp.ToString());
            UIUtil.TrySetText(lpRatioDen, Service<UserService>.SharedInstance.User.MaxLp.ToString());
        }
        else
        {
            UIUtil.TrySetActive(lpRatioNum, false);
            UIUtil.TrySetActive(lpRatioDen, false);
            UIUtil.TrySetActive(lpRatioSlash, false);
            UIUtil.TrySetActive(lpRatio, true);
            UIUtil.TrySetText(lpRatio, string.Format("{0}/{1}", lp, Service<UserService>.SharedInstance.User.MaxLp));
        }


        if(lpGaugeItems != null)
        {
            // One sprite per point: lp 3 with 5 items shows items 0 to 2 and hides items 3 and 4.
            for(var i = 0; i < lpGaugeItems.Count; i++)
            {
                UIUtil.TrySetActive(lpGaugeItems[i], i < lp);
            }
        }

        if(lp < Service<UserService>.SharedInstance.User.MaxLp)
        {
            var recoveryTime = Service<UserService>.SharedInstance.User.ComputeLpNextRecoveryAt() - Service<TimeService>.SharedInstance.CurrentTime;
            lpRecoveryTime.SetText(GetTimeString(recoveryTime));
        }
        else
        {
            UIUtil.TrySetText(lpRecoveryTime, AppLocalization.Dictionary.LPMaxMessage);
        }
    }

    public void OnClickShop()
    {
        // Builds parameters carrying a return action to the current controller before switching to
        // the purchase screen.
        var controllerParam = this.ParentController().CreateControllerParameterAddedReturnAction();
        AppApplication.SwitchController<PurchaseController>(controllerParam);
    }

    public void OnClickRecoverAp()
    {
        // The dialog opens only after the server returns the user's items, and it is told the
        // items are for AP recovery.
        var request = new ItemListRequest();
        this.ParentController().CommunicateServer(request, (_response) =>
        {
            var itemDialog = this.ParentController().PresentModalView<ItemDialogView>(ItemDialogView.Prefab);
            itemDialog.Initialize((_response as ItemListResponse).UserItems, Item.RecoverType.Ap);
        });
    }

    public void OnClickRecoverLp()
    {
        var request = new ItemListRequest();
        this.ParentController().CommunicateServer(request, (_response) =>
        {
            var itemDialog = this.ParentController().PresentModalView<ItemDialogView>(ItemDialogView.Prefab);
            itemDialog.Initialize((_response as ItemListResponse).UserItems, Item.RecoverType.Lp);
        });
    }

    public void OnClickRank()
    {
        // Only one detail popup exists at a time; its close delegate clears the reference so
        // another can open.
        if(expDetailView != null)
        {
            return;
        }

        if(Service<UserService>.SharedInstance.User != null)
        {
            expDetailView = this.ParentController().AddView<ExpDetailView>(ExpDetailView.Prefab, LayerDefine.LayerDepth.UILayerL3);
            expDetailView.Initialize(Service<UserService>.SharedInstance.User, gameObject.transform.localPosition);
            expDetailView.AddOnCloseDelegate((_layer) =>
            {
                expDetailView = null;
            });
            var notifier = ComponentUtil.GetComponent<TouchNotifier>(expDetailView.gameObject);
            // Touching the popup closes it.
            notifier.OnTouch += (_pos) =>
            {
                if(expDetailView != null)
                {
                    expDetailView.Close();
                }
            };
        }
    }
}
