/*
 * Displays the takeover code and password that were just registered.
 */
using GameKit;
using UnityEngine;
using LS = AppLocalization;

public class TakeOverRegisterdView : TweenView
{
    //
    // Serialize
    //
    [SerializeField]
    private UILabel    takeOverCode;

    [SerializeField]
    private UILabel    password;

    //
    // Property
    //
    public static GameObject    Prefab  { get { return Resources.Load<GameObject>("Prefabs/Setting/TakeOverRegisterdView"); } }

    //
    // public
    //
    public void Initialize(string takeOverCode, string password)
    {
        // Both labels are set through TrySetText; the values are only shown and are not kept
        // elsewhere.
        UIUtil.TrySetText(this.takeOverCode, takeOverCode);
        UIUtil.TrySetText(this.password, password);
    }
}
