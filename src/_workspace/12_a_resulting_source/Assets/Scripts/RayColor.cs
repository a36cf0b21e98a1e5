/*
 * A serializable pair of begin and end colors, each returned with its own alpha scaled by a
 * factor. For example, a stored alpha of 0.8 with alpha 0.5 gives 0.4.
 */
using System;
using UnityEngine;

[Serializable]
public class RayColor
{
    [SerializeField]
    private Color beginColor = Color.white;

    [SerializeField]
    private Color endColor = Color.white;

    public Color BeginColorWithAlpha(float alpha = 1f)
    {
        return new Color(this.beginColor.r, this.beginColor.g, this.beginColor.b, this.beginColor.a * alpha);
    }

    public Color EndColorWithAlpha(float alpha = 1f)
    {
        return new Color(this.endColor.r, this.endColor.g, this.endColor.b, this.endColor.a * alpha);
    }
}
