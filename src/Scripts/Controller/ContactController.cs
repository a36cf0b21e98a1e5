/*
 * Contact menu screen that, each time it appears, creates a footer view under its own game object
 * and shows it.
 */
using GameKit;
using UnityEngine;

public class ContactController : AppPrefabController
{
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Menu";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "ContactController";
        }
    }

    public override void onAppear()
    {
        var footerView = GKUILayerUI.Create<FooterView>(gameObject, FooterView.Prefab, 30, false);
        footerView.Show();
    }

    public void OnClickContact()
    {
    }
}
