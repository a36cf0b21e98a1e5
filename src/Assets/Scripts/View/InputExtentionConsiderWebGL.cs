/*
 * Text entry for WebGL builds, where input goes through an overlay dialog. OnClickLabel remembers
 * the current value, opens the dialog, and starts a coroutine that waits until the dialog closes.
 * On cancel, the remembered value is written back. Otherwise the dialog text is cut to the limit
 * captured by Initialize and written to the input and label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIInput))]
public class InputExtentionConsiderWebGL : MonoBehaviour
{
	private string inputValue;
	private string asterisk;
	private UILabel inputLabel;
	private List<EventDelegate> onValueChanged;
	private int characterLimit;

	public string InputValue
	{
		get
		{
			// Reads the live UIInput value rather than the cached field.
			return Input.value;
		}
		set
		{
			inputValue = value;
			Input.value = inputValue;
			GameKit.UIUtil.TrySetText(inputLabel, inputValue);
		}
	}

	public UIInput Input
	{
		get
		{
			return GetComponent<UIInput>();
		}
	}

	public void Initialize(string labelText = null)
	{
		if (Input == null)
		{
			return;
		}
		if (labelText != null)
		{
			Input.value = labelText;
		}
		// Captured once; if Initialize never runs it stays 0, which disables truncation.
		characterLimit = Input.characterLimit;
	}

	private void OnClickLabel()
	{
		inputValue = InputValue;
		WebNativeDialog.SetUpOverlayDialog("入力", InputValue, "OK", "Cancel");
		StartCoroutine(OverlayHtmlCoroutine());
	}

	private IEnumerator OverlayHtmlCoroutine()
	{
		// Waiting to the end of the frame gives the overlay time to open before polling whether it
		// is active.
		yield return new WaitForEndOfFrame();
		while (WebNativeDialog.IsOverlayDialogActive())
		{
			yield return null;
		}
		if (WebNativeDialog.IsOverlayDialogCanceled())
		{
			InputValue = inputValue;
		}
		else
		{
			string overlayDialogValue = WebNativeDialog.GetOverlayDialogValue();
			// A limit of 0 or less means no limit; with a limit of 10, a 14-character entry keeps
			// its first 10 characters.
			if (characterLimit > 0 && overlayDialogValue.Length > characterLimit)
			{
				overlayDialogValue = overlayDialogValue.Substring(0, characterLimit);
			}
			InputValue = overlayDialogValue;
		}
		if (!ListUtil.IsNullOrEmpty(onValueChanged))
		{
			EventDelegate.Execute(onValueChanged);
		}
	}
}
