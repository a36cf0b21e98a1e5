/*
 * Modal that loads a URL into its browser view model. On close, it waits for the browser to close,
 * then closes itself and runs the stored completion if one was given.
 */
using System;
using UnityEngine;
using GameKit;

[Serializable]
public class BrowserDialogView : TweenView
{
	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Common/BrowserDialogView");
		}
	}

    [SerializeField] private BrowserViewModel browserViewModel;

    private Action completion;

    public void Initialize(string url, Action completion)
    {
        this.completion = completion;
        browserViewModel.LoadURL(url);
    }
		
    public void OnClickClose()
    {
        browserViewModel.Close(() => {
            Close();
            if (completion != null)
            {
                completion();
            }
        });
    }
}
