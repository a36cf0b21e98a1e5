/*
 * A view that shows one texture, read and written through the Texture property.
 */
using UnityEngine;

/// <summary>
/// テクスチャを一枚表示するだけのビュー (背景など)
/// </summary>
public class TextureView : PlainView
{
	[SerializeField]
	private UITexture texture;

	public static GameObject Prefab
	{
		get { return Resources.Load<GameObject>("Prefabs/Common/TextureView"); }
	}

	/// <summary>
	/// 表示するテクスチャ
	/// </summary>
	public Texture Texture
	{
		// Returns null when no texture widget is assigned, instead of throwing.
		get { return (texture != null) ? texture.mainTexture : null; }
		set { GameKit.UIUtil.TrySetTexture(texture, value); }
	}
}
