/*
 * Shows the current user through userViewModel, binding on Start and again whenever UserService
 * reports a user, and unsubscribes on destroy if the service still exists.
 */
using GameKit;
using UnityEngine;

public class Wallet : UnityEngine.MonoBehaviour
{
    [SerializeField] UserViewModel userViewModel;

    void Start()
    {
        receiveUserAction = (_user) =>
        {
            // Unity reports a destroyed component as null, so a late event on a destroyed wallet
            // does nothing.
            if (this == null)
            {
                return;
            }
            Reload();
        };

        UserService.SharedInstance.OnReceiveUser += receiveUserAction;
        Reload();
    }

    private void OnDestroy()
    {
        if (GameKit.Service<UserService>.SharedInstance != null)
        {
            GameKit.Service<UserService>.SharedInstance.OnReceiveUser -= receiveUserAction;
        }
    }

    public void Reload()
    {
        userViewModel.BindEntityToView(UserService.SharedInstance.User);
    }


    private UserService.UserDelegate receiveUserAction;

    public void OnClickShop()
    {
        AppApplication.SwitchController<PurchaseController>();
    }
}
