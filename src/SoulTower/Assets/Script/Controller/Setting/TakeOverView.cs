/*
 * A takeover input screen that sends the entered code and password and closes once the account has
 * been taken over.
 */
using UnityEngine;
using LS = AppLocalization;

public class TakeOverView : TakeOverViewBase
{
    //
    // Property
    //
    public static GameObject    Prefab  { get { return Resources.Load<GameObject>("Prefabs/Setting/TakeOverView"); } }

    //
    // public
    //
    public void OnClickTakeOverbyCodeDone()
    {
        var request = new TakeOverByCodeRequest(this.takeOverCode.InputValue, this.password.value);
        // The user reload runs only after the takeover succeeds, and the view closes only after
        // the reload completes.
        this.ParentController().CommunicateServer(request, _response =>
        {
            this.ParentController().CommunicateServer(new UserReloadRequest(), _response2 =>
            {
                this.Close();
            });
        });
    }
}
