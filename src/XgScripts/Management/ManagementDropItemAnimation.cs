/*
 * Spawns a burst of bouncing items from a character position. StartAnimation builds one sprite
 * name for each jewel type with a positive count and one for each distinct present item, plays a
 * sound if there is anything to show, and hands each name to DropItem. DropItem creates a
 * ManagementDropItem from the prefab under this object and starts it with a random launch force.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class ManagementDropItemAnimation : MonoBehaviour
{
	static float characterPositionY = -40f; // キャラクター位置 + キャラクター位置Yのアイテムが落ちます

    [SerializeField]
    ManagementDropItem itemPrefab;

	// アニメーションのスタート準備
	void Awake ()
	{
		// Physics2D.gravity is global, so this gravity applies to every 2D body in the scene, not
		// only to the dropped items.
		Physics2D.gravity = new Vector2 (0, -8);
	}

	/** アニメーションの開始 **/
	public void StartAnimation (Vector3 characterPosition, Dictionary<Jewel.Type, int> jewelCountMap, List<Present> presents)
	{
		List<string> jewelSpriteNames = new List<string> ();

		foreach( Jewel.Type type in Jewel.NonPartialJewelTypes )
		{
			if (jewelCountMap.ContainsKey (type) && jewelCountMap [type] > 0) {
				Jewel jewel = new Jewel ();
				jewel.TypeID = (int)type;
				jewel.Amount = jewelCountMap [type];
				// Only one sprite is added per jewel type, whatever the Amount.
				jewelSpriteNames.Add (jewel.SpriteName);
			}
		}

		List<string> itemSpriteNames = new List<string> ();

		foreach (Present present in presents) {
			Item item = present.Content.Item;
			if (null != item && (false == itemSpriteNames.Contains (item.SpriteName))) {
				itemSpriteNames.Add (item.SpriteName);
			}
		}

		// With nothing to drop, the method returns without playing a sound.
		if (0 < jewelSpriteNames.Count || 0 < itemSpriteNames.Count) {
			CommonAudioPlayer.PlaySE (CommonAudioPlayer.SEType.Jewel);
		} else {
			return;
		}

        // Each list is shuffled on its own, and jewels are always dropped before items.
        ListUtil.Shuffle (jewelSpriteNames);
        ListUtil.Shuffle (itemSpriteNames);

		foreach (string spriteName in jewelSpriteNames) {
			DropItem  (characterPosition, spriteName);
		}

		foreach (string spriteName in itemSpriteNames) {
			DropItem  (characterPosition, spriteName);
		}
	}

	/** アイテムの発生 **/
	void DropItem (Vector3 characterPosition, string spriteName)
	{
		bool isRight = UnityEngine.Random.value < 0.5f;
		// The int overload of Random.Range excludes the maximum, so forceX is 20 to 39 and forceY
		// is 50 to 79.
		float forceX = UnityEngine.Random.Range (20, 40);
		float forceY = UnityEngine.Random.Range (50, 80);

		ManagementDropItem item =
			GameKit.GameObjectUtil.CreateGameObject (itemPrefab.gameObject, gameObject).GetComponent<ManagementDropItem> ();
		// characterPosition is a copy, so this offset does not build up across calls.
		characterPosition.y += characterPositionY;
		item.transform.localPosition = characterPosition;
		item.UpdateSprite (spriteName);
		item.StartDrop (new Vector2 (forceX * (isRight ? -1 : 1), forceY), 0f);
	}
}
