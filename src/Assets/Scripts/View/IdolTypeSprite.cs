/*
 * Sets the UISprite on the same GameObject to a fixed sprite name chosen by Type. RequireComponent
 * makes the editor add that sprite component, so GetComponent finds it. Assigning the public Type
 * field alone changes nothing on screen until UpdateView runs, while ChangeType does both steps.
 */
using GameKit;
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class IdolTypeSprite : MonoBehaviour
{
	/// <summary>
	/// Fifteen styles in five groups (icon, square, tag, text, large text), each in dance, vocal
	/// and performance variants; every member has a case in UpdateView.
	/// </summary>
	public enum SpriteType
	{
		IconTypeDance,
		IconTypeVocal,
		IconTypePerformance,
		SquareTypeDance,
		SquareTypeVocal,
		SquareTypePerformance,
		TagTypeDance,
		TagTypeVocal,
		TagTypePerformance,
		TextTypeDance,
		TextTypeVocal,
		TextTypePerformance,
		TextTypeLDance,
		TextTypeLVocal,
		TextTypeLPerformance
	}

	public SpriteType Type;

	public void UpdateView()
	{
		// Looked up on each call rather than cached.
		UISprite component = GetComponent<UISprite>();
		switch (Type)
		{
		case SpriteType.IconTypeDance:
			component.spriteName = "icon_dance";
			break;
		case SpriteType.IconTypeVocal:
			component.spriteName = "icon_vocal";
			break;
		case SpriteType.IconTypePerformance:
			component.spriteName = "icon_performance";
			break;
		case SpriteType.SquareTypeDance:
			component.spriteName = "btn_live_unit_dance";
			break;
		case SpriteType.SquareTypeVocal:
			component.spriteName = "btn_live_unit_vocal";
			break;
		case SpriteType.SquareTypePerformance:
			component.spriteName = "btn_live_unit_performance";
			break;
		case SpriteType.TagTypeDance:
			component.spriteName = "img_tag_da";
			break;
		case SpriteType.TagTypeVocal:
			component.spriteName = "img_tag_vo";
			break;
		case SpriteType.TagTypePerformance:
			component.spriteName = "img_tag_pf";
			break;
		case SpriteType.TextTypeDance:
			component.spriteName = "text_Da";
			break;
		case SpriteType.TextTypeVocal:
			component.spriteName = "text_Vo";
			break;
		case SpriteType.TextTypePerformance:
			component.spriteName = "text_Pf";
			break;
		case SpriteType.TextTypeLDance:
			component.spriteName = "text_l_Da";
			break;
		case SpriteType.TextTypeLVocal:
			component.spriteName = "text_l_Vo";
			break;
		case SpriteType.TextTypeLPerformance:
			component.spriteName = "text_l_Pf";
			break;
		}
	}

	/// <summary>
	/// Use this instead of setting Type, so the sprite name follows the new value immediately.
	/// </summary>
	public void ChangeType(SpriteType spriteType)
	{
		Type = spriteType;
		UpdateView();
	}
}
