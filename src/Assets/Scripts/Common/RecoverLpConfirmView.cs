/*
 * A confirmation popup for LP recovery: Initialize stores the amount and fills the message, and
 * submitting sends a request for that amount and closes once the server replies.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecoverLpConfirmView : TweenView
{
    [SerializeField] private UILabel message;
    private int recoverLp;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Common/RecoverLpConfirmView"); } }

    public void Initialize( int recoverLp )
    {
        this.recoverLp = recoverLp;
        // The literal backslash-n sequences in the localized text become real line breaks, and the
        // amount is passed as both format arguments 0 and 1.
        this.message.text = string.Format( AppLocalization.Dictionary.LPRecoverConfirmMessage.Replace( "\\n", "\n" ), recoverLp, recoverLp );
    }
    public void OnClickSubmit()
    {
        var request = new RecoverLpRequest( recoverLp );
        this.ParentController().CommunicateServer( request, ( _response ) =>
        {
            this.Close();
        } );
    }
}
