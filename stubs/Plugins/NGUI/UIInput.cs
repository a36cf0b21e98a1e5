// Stand-in for NGUI's UIInput (NGUI plug-in): an editable text shown on its label.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour, IScreenText
{
    // The input whose onChange list is running.
    public static UIInput current;

    public UILabel label;

    // Most characters the value may hold; 0 for no limit.
    public int characterLimit = 0;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mValue = "";

    // The text; longer text is cut at characterLimit. A change updates the label and runs onChange.
    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (mValue == v) return;
            mValue = v;
            UpdateLabel();
            UIInput before = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = before;
            }
        }
    }

    public void UpdateLabel()
    {
        if (label != null) label.text = mValue;
    }

    public string ScreenText
    {
        get { return "input:" + mValue; }
    }
}
