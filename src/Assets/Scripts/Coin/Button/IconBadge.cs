/*
 * Wraps a label as a badge whose visibility follows its text: an empty string hides the badge
 * object and any other text shows it.
 */
using System;
using UnityEngine;

public class IconBadge : MonoBehaviour
{
    [SerializeField]
    private UILabel badgeLabel;

    public string Text
    {
        get
        {
            return this.badgeLabel.text;
        }
        set
        {
            this.badgeLabel.text = value;

            if (this.badgeLabel.text.Equals(string.Empty))
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
            }
        }
    }
}
