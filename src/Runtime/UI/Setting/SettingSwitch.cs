/*
 * On/off toggle that flips on each tap, shows the matching background sprite and reports each new
 * value to a callback.
 */
using System;

using UnityEngine;

public class SettingSwitch : MonoBehaviour
{

	[SerializeField]
	UISprite onBackground = null;

	[SerializeField]
	UISprite offBackground = null;

	Action<bool> onValueChanged;

	bool currentValue = true;

	public bool CurrentValue
	{
		get
		{
			return currentValue;
		}
		set
		{
			// Notifies even when the value is unchanged, so setting an initial value also fires
			// the callback.
			currentValue = value;
			UpdateView();
			if(onValueChanged != null) onValueChanged(value);
		}
	}

	public void Initialize(Action<bool> onValueChanged)
	{
		this.onValueChanged = onValueChanged;
		var eventListener = ComponentUtil.GetComponent<TouchEventListener>(gameObject);
		eventListener.onClick += (TouchEventListener.VectorDelegate)((_go, _position) => OnClickSwitch());
	}

	void UpdateView()
	{
		onBackground.gameObject.SetActive(currentValue);
		offBackground.gameObject.SetActive(!currentValue);
	}

	void OnClickSwitch()
	{
		CurrentValue = !currentValue;
	}

}
