/*
 * Null-tolerant extension methods for NGUI labels, textures and GameObject activity, plus texture
 * setters that look up an Asset by code in a dictionary. A missing target, dictionary, code or
 * asset makes each call return without effect. The asset setters use Asset's eager or lazy
 * main-asset access, and TryUnSetTextureLazy pairs with the lazy one by clearing the texture and
 * releasing the asset's objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// NGUI の部品を安全に操作するユーティリティ
	/// 対象やアセットが無いときは何もしない
	/// </summary>
	public static class UIUtil
	{
		/// <summary>
		/// ラベルに値を文字列にして設定する (null は空文字)
		/// </summary>
		public static void TrySetText(this UILabel label, object value)
		{
			if (label == null)
			{
				return;
			}
			// Non-null values go through ToString, so 12 shows as "12".
			label.text = (value == null) ? string.Empty : value.ToString();
		}

		/// <summary>
		/// コンポーネントの GameObject の表示を切り替える
		/// </summary>
		public static void TrySetActive(this Component component, bool isVisible)
		{
			if (component == null)
			{
				return;
			}
			// Unity's null check also catches a destroyed component here.
			TrySetActive(component.gameObject, isVisible);
		}

		/// <summary>
		/// GameObject の表示を切り替える
		/// </summary>
		public static void TrySetActive(this GameObject gameObject, bool isVisible)
		{
			if (gameObject == null)
			{
				return;
			}
			// Compares activeSelf, the object's own flag, so an object under an inactive parent
			// still counts as active; SetActive is called only on a change.
			if (gameObject.activeSelf != isVisible)
			{
				gameObject.SetActive(isVisible);
			}
		}

		/// <summary>
		/// テクスチャを設定する
		/// </summary>
		public static void TrySetTexture(this UITexture uiTexture, Texture texture)
		{
			if (uiTexture == null)
			{
				return;
			}
			uiTexture.mainTexture = texture;
		}

		/// <summary>
		/// 読み込み済みのアセットのテクスチャを設定する
		/// </summary>
		public static void TrySetTexture(this UITexture uiTexture, Dictionary<string, Asset> assetDictionary, string assetCode)
		{
			var asset = FindAsset(assetDictionary, assetCode);
			if (uiTexture == null || asset == null)
			{
				return;
			}
			Texture2D texture;
			// If the main asset is not a Texture2D, the current texture is left unchanged.
			if (Asset.TryGetMainAsset<Texture2D>(asset, out texture))
			{
				uiTexture.mainTexture = texture;
			}
		}

		/// <summary>
		/// アセットを必要なときに読み込んでテクスチャを設定する
		/// </summary>
		public static void TrySetTextureLazy(this UITexture uiTexture, Dictionary<string, Asset> assetDictionary, string assetCode)
		{
			var asset = FindAsset(assetDictionary, assetCode);
			if (uiTexture == null || asset == null)
			{
				return;
			}
			asset.LazyGetMainAsset<Texture2D>(_texture =>
			{
				// Checked again inside the callback; Unity's null rules also catch a widget
				// destroyed before the callback ran.
				if (uiTexture != null && _texture != null)
				{
					uiTexture.mainTexture = _texture;
				}
			});
		}

		/// <summary>
		/// TrySetTextureLazy で設定したテクスチャを外し、アセットをメモリから解放する
		/// </summary>
		public static void TryUnSetTextureLazy(this UITexture uiTexture, Dictionary<string, Asset> assetDictionary, string assetCode)
		{
			// The texture is cleared even when the asset is not found.
			if (uiTexture != null)
			{
				uiTexture.mainTexture = null;
			}
			var asset = FindAsset(assetDictionary, assetCode);
			if (asset != null)
			{
				asset.ReleaseObjects();
			}
		}

		/// <summary>
		/// テクスチャの大きさに合わせる
		/// </summary>
		public static void TryAdjustTextureSize(this UITexture uiTexture, Texture2D texture)
		{
			if (uiTexture == null || texture == null)
			{
				return;
			}
			// Example: a 256 by 128 texture makes the widget 256 by 128.
			uiTexture.width = texture.width;
			uiTexture.height = texture.height;
		}

		private static Asset FindAsset(Dictionary<string, Asset> assetDictionary, string assetCode)
		{
			Asset asset;
			// An empty code counts as not found.
			if (assetDictionary == null || string.IsNullOrEmpty(assetCode) || !assetDictionary.TryGetValue(assetCode, out asset))
			{
				return null;
			}
			return asset;
		}
	}
}
