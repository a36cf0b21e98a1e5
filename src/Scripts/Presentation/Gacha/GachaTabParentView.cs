/*
 * Instantiates gacha tab pages under this object, choosing the prefab by the gacha's kind, and
 * returns each page already initialized.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class GachaTabParentView : MonoBehaviour
{
	[SerializeField]
	GachaTabContentView ppGachaContentViewPrefab;

	[SerializeField]
	GachaTabContentView coinGachaContentViewPrefab;
	
	[SerializeField]
	GachaTabContentSelectableCharacterView gachaSelectableCharacterViewPrefab;

	/// <summary>
	/// A paid gacha uses the coin prefab and any other uses the pp prefab. The page is initialized
	/// with the default group id 0.
	/// </summary>
	public GachaTabContentView CreateNormal(Gacha gacha, 
		Dictionary<string, Asset> assetDictionary)
	{
		GameObject gachaContentPrefab;
		if (gacha.Paid)
		{
			gachaContentPrefab = coinGachaContentViewPrefab.gameObject;
		}
		else
		{
			gachaContentPrefab = ppGachaContentViewPrefab.gameObject;
		}
		var instance = GameObjectUtil.CreateGameObject(gachaContentPrefab, gameObject);
		var gachaContentView = instance.GetComponent<GachaTabContentView>();
		gachaContentView.Initialize(gacha, assetDictionary);

		return gachaContentView;
	}
	
	/// <summary>
	/// The character-selectable page is returned as the base page type, and initialCharacterId may
	/// be null.
	/// </summary>
	public GachaTabContentView CreateCharacterSelectable(Gacha gacha, 
		Dictionary<string, Asset> assetDictionary,
		List<Character> characters,
		int? initialCharacterId)
	{
		var instance = GameObjectUtil.CreateGameObject(gachaSelectableCharacterViewPrefab.gameObject, gameObject);
		var gachaContentView = instance.GetComponent<GachaTabContentSelectableCharacterView>();
		gachaContentView.Initialize(gacha, characters, initialCharacterId, assetDictionary);

		return gachaContentView;
	}
}
