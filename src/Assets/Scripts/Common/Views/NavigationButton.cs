/*
 * Styles a button from a ButtonType, which sets the sprite used for both the background and the
 * NGUI button's normal state, as well as the label's colour and outline. It runs OnSelected when
 * it gets NGUI's OnClick message, and turns clicks on or off by toggling its collider.
 */
using UnityEngine;
using System;
using GameKit;

[RequireComponent(typeof(UISprite))]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(PlayAudio))]
[RequireComponent(typeof(ColiderExpander))]
[RequireComponent(typeof(ButtonEffectFunction))]
public class NavigationButton : MonoBehaviour
{
	/// <summary>
	/// Runs from OnClick, and NavigationMenu also calls it directly.
	/// </summary>
	public Action OnSelected;
	[SerializeField] UILabel label;
	UISprite background;
	UIButton button;

	public bool MakePixelPerfect = true;
	public ButtonType Type = ButtonType.SquareWhite;
	
	/// <summary>
	/// Applies the serialized Type when the object loads.
	/// </summary>
	void Awake()
	{
		UpdateView();
	}

	public UILabel Label {
		get {
			return label;
		}
	}

	public void ChangeButtonType(ButtonType type)
	{
		Type = type;
		UpdateView();
	}

	public void ChangeText(string text)
	{
		label.TrySetText(text);
	}

	public void ChangeAudioType(PlayAudio.AudioType type)
	{
		GetComponent<PlayAudio>().Type = type;
	}

	/// <summary>
	/// Gets the components once, then keeps them. The UIButton is optional.
	/// </summary>
	public void UpdateView()
	{
		if (background == null) {
			background = gameObject.GetComponent<UISprite>();
		}
		background.spriteName = GetSpriteName(Type);

		if (button == null) {
			button = gameObject.GetComponent<UIButton>();
		}
		if (button != null) {
			// Sets the button's normal sprite as well, so that its state changes return to the new
			// sprite and not the old one.
			button.normalSprite = GetSpriteName(Type);
		}


		if (label != null) {
			SetLabelStyle(label, Type);
		}
	}

	/// <summary>
	/// A ButtonType not listed here gives an empty sprite name.
	/// </summary>
	public static string GetSpriteName(ButtonType buttonType)
	{
		switch (buttonType) {
		case ButtonType.SquareWhite:
			return "9s_btn_square_white";
		case ButtonType.SquareYellow:
			return "9s_btn_square_yellow";
		case ButtonType.SquareRed:
			return "9s_btn_square_red";
		case ButtonType.SquareGray:
			return "9s_btn_square_gray";
		case ButtonType.BasicWhite:
			return "btn_basicwhite";
		case ButtonType.BasicYellow:
			return "btn_basicyellow";
		case ButtonType.BasicRed:
			return "btn_basicred";
		case ButtonType.BasicGray:
			return "btn_basicgray";
		case ButtonType.SmallWhite:
			return "btn_smallwhite";
		case ButtonType.SmallYellow:
			return "btn_smallyellow";
		case ButtonType.SmallRed:
			return "btn_smallred";
		case ButtonType.SmallGray:
			return "btn_smallgray";
		case ButtonType.BasicBlue:
			return "btn_basicblue";
		case ButtonType.SmallBlue:
			return "btn_smallblue";
		case ButtonType.SquareBlue:
			return "9s_btn_square_blue";
		}
		return string.Empty;
	}

	/// <summary>
	/// UILabelのスタイルを変更
	/// </summary>
	public static void SetLabelStyle(UILabel label, ButtonType buttonType)
	{
		// Gradients are turned off for every type, then each colour family sets its own colour and
		// effect.
		label.applyGradient = false;
		switch (buttonType) {
		case ButtonType.SquareWhite:
		case ButtonType.BasicWhite:
		case ButtonType.SmallWhite:
			// Colours are written as 0–255 channel values divided by 255.
			label.color = new Color(20 / 255f, 38 / 255f, 85 / 255f);
			label.effectStyle = UILabel.Effect.None;
			break;

		case ButtonType.SquareYellow:
		case ButtonType.BasicYellow:
		case ButtonType.SmallYellow:
			label.color = Color.white;
			// The yellow, red and blue families use a white label with an eight-direction outline;
			// the white and gray families use no outline.
			label.effectStyle = UILabel.Effect.Outline8;
			label.effectColor = new Color(127 / 255f, 93 / 255f, 2 / 255f);
			break;

		case ButtonType.SquareRed:
		case ButtonType.BasicRed:
		case ButtonType.SmallRed:
			label.color = Color.white;
			label.effectStyle = UILabel.Effect.Outline8;
			label.effectColor = new Color(114 / 255f, 38 / 255f, 46 / 255f);
			break;

		case ButtonType.SquareGray:
		case ButtonType.BasicGray:
		case ButtonType.SmallGray:
			label.color = new Color(0.8f, 0.8f, 0.8f);
			label.effectStyle = UILabel.Effect.None;
			break;

		case ButtonType.BasicBlue:
		case ButtonType.SmallBlue:
		case ButtonType.SquareBlue:
			label.color = Color.white;
			label.effectStyle = UILabel.Effect.Outline8;
			label.effectColor = new Color(32 / 255f, 55 / 255f, 113 / 255f);
			break;
		}
	}

	public void EnableButton()
	{
		GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// With the collider off, the button gets no clicks at all.
	/// </summary>
	public void DisableButton()
	{
		GetComponent<Collider>().enabled = false;
	}

	void OnClick()
	{
		if (OnSelected != null) {
			OnSelected();
		}
	}

	/// <summary>
	/// Each type has its own sprite name in GetSpriteName, and each belongs to one colour family in
	/// SetLabelStyle.
	/// </summary>
	public enum ButtonType {
		SquareWhite,
		SquareYellow,
		SquareRed,
		SquareGray,
		BasicWhite,
		BasicYellow,
		BasicRed,
		BasicGray,
		SmallWhite,
		SmallYellow,
		SmallRed,
		SmallGray,
		BasicBlue,
		SmallBlue,
		SquareBlue
	};
}
