/*
 * Extends UserSettingBase with a Name string read from the name entry in AfterInitialize.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserSetting : UserSettingBase
{
    public string Name { get; set; }
    private class ValueKey
    {
        public static readonly string Name = "name";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Name = dictionary.Value<string>(ValueKey.Name);
    }
}
