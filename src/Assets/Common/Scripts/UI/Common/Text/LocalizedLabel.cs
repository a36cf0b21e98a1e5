/*
 * A label that replaces its text with a localized string when it starts or when its key changes. A
 * key that is empty, or that names no public instance field of BoysLanguageDictionary, leaves the
 * text as set.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// アプリの文言のキーから文字を表示するラベル
/// キーが設定されていれば、表示時に現在の言語の文言に置き換える
/// </summary>
public class LocalizedLabel : UILabel
{
    [SerializeField]
    private string key;

    public string Key
    {
        get { return key; }
        set
        {
            // Setting the key localizes at once, so runtime changes take effect without waiting
            // for Start.
            key = value;
            Localize();
        }
    }

    void Start()
    {
        Localize();
    }

    void Localize()
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }
        // The reflection check stops AppLocalization.Get being asked for a key the dictionary
        // lacks.
        if (typeof(BoysLanguageDictionary).GetField(key, BindingFlags.Public | BindingFlags.Instance) == null)
        {
            return;
        }
        text = AppLocalization.Get(key);
    }
}
