using System;
using UnityEngine;
using DeckCode;
using GameKit;

public class DrefesSkillViewModel : DrefesSkillViewModelBase
{
    [SerializeField]
    private UISprite Type;
}
