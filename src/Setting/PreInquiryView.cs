/*
 * Dialog whose info and help buttons open localized URLs through the browser service, and whose
 * mail button runs the caller's action.
 */
using UnityEngine;
using System;
using GameKit;


public class PreInquiryView : TweenView
{
	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Setting/PreInquiryView");
		}
	}
	
	private Action onClickMail;
	
	public void Initialize(Action onClickMail)
	{
		this.onClickMail = onClickMail;
	}
	
	public void OnClickInfo()
	{
		Service<BrowserService>.SharedInstance.OpenURL(AppLocalization.Dictionary.URLInfo, null, true);
	}
	
	public void OnClickHelp()
	{
		Service<BrowserService>.SharedInstance.OpenURL(AppLocalization.Dictionary.URLHelp, null, true);
	}
	
	/// <summary>
	/// Runs the callback, if one is set, before closing; the dialog closes either way.
	/// </summary>
	public void OnClickMail()
	{
		if (onClickMail != null)
		{
			onClickMail();
		}
		Close();
	}
}
