/*
 * Adds one serialized sprite field to the DrefesSkill view; all binding comes from its base class.
 */
using System;
using UnityEngine;
using GameKit;

public class DrefesSkillViewModel : DrefesSkillViewModelBase
{
    [SerializeField]
    private UISprite Type;
}
