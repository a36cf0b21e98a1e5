/*
 * Tab item that restyles itself on focus. When focused, it switches to the focused sprite, label
 * color and outline effect and tweens its x to slideX over slideDuration. When unfocused, it
 * restores the unfocused look and tweens x back to 0. With the defaults, a focused tab slides to x
 * 15 in 0.1 seconds.
 */
using UnityEngine;

public class StickeyTabBarItem : TabBarItem
{
    [SerializeField]
    UISprite body;
    [SerializeField]
    UILabel label;
    [SerializeField]
    UILabel.Effect textEffectUnfocused = UILabel.Effect.None;
    [SerializeField]
    float slideDuration = 0.1f;
    [SerializeField]
    float slideX = 15;

    [SerializeField]
    string spriteFocused = "9s_btn_square_yellow";
    [SerializeField]
    Color textColorFocused = Color.white;
    [SerializeField]
    UILabel.Effect textEffectFocused = UILabel.Effect.Outline8;
    [SerializeField]
    Color textEffectColorFocused = new Color(0.49803922f, 0.3647059f, 0.007843138f);

    [SerializeField]
    string spriteUnfocused = "9s_btn_square_white";
    [SerializeField]
    Color textColorUnfocused = new Color(0.0784313725f, 0.149019608f, 0.333333343f);
    [SerializeField]
    Color textEffectColorUnfocused = Color.black;

    public override void OnChangeFocus(bool focus)
    {
        if (focus)
        {
            body.spriteName = spriteFocused;
            label.color = textColorFocused;
            label.effectStyle = textEffectFocused;
            label.effectColor = textEffectColorFocused;
            // The sprite and label change at once, while the position follows over slideDuration.
            TweenX.Add(gameObject, slideDuration, slideX);
        }
        else
        {
            body.spriteName = spriteUnfocused;
            label.color = textColorUnfocused;
            label.effectStyle = textEffectUnfocused;
            label.effectColor = textEffectColorUnfocused;
            TweenX.Add(gameObject, slideDuration, 0);
        }
    }
}
