/*
 * Declares UserVoice, a subclass that adds nothing to UserVoiceBase.
 */
using UnityEngine;

public class UserVoice : UserVoiceBase
{
}
