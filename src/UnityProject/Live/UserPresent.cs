/*
 * Declares UserPresent, a subclass that adds nothing to UserPresentBase.
 */
using UnityEngine;


public class UserPresent : UserPresentBase
{
}
