/*
 * A shared base for the takeover views that holds the code input, the password input and the code
 * label.
 */
using GameKit;
using UnityEngine;
using LS = AppLocalization;

public class TakeOverViewBase : TweenView
{
    //
    // protected
    //
    [SerializeField]
    protected InputExtentionConsiderWebGL takeOverCode;

    [SerializeField]
    protected UIInput password;

    [SerializeField]
    protected UILabel takeOverCodeLabel;

    protected override void initialize()
    {
        // The code input is optional, and views that leave it unassigned skip its initialization.
        if (this.takeOverCode != null)
            this.takeOverCode.Initialize(null);
    }
}
