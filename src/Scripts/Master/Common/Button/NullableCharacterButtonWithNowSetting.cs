/*
 * Adds a now-setting marker to the nullable character button; its Initialize only forwards to the
 * base class.
 */
using GameKit;
using UnityEngine;

public class NullableCharacterButtonWithNowSetting : NullableCharacterButton
{
	[SerializeField]
	GameObject nowSetting;

	public void Initialize(System.Collections.Generic.Dictionary<string, Asset> assetMap, System.Action<CharacterForList> onClick)
	{
		base.Initialize(assetMap, onClick);
	}

	public void SetNowSetting(bool now)
	{
		UIUtil.TrySetActive(nowSetting, now);
	}
}
