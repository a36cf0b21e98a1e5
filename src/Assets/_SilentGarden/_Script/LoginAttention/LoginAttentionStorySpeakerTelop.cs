/*
 * Sets the speaker name on one telop label.
 */
using UnityEngine;

public class LoginAttentionStorySpeakerTelop : MonoBehaviour
{
    [SerializeField]
    private UILabel speakerLabel;

    public void Initialize(string speaker)
    {
        GameKit.UIUtil.TrySetText(speakerLabel, speaker);
    }
}
