/*
 * Holds one shared string constant used as the user name placeholder.
 */
using UnityEngine;


public class UserStorySetting
{
    public static readonly string UserNamePlaceHolder = "●●";
}
