/*
 * Shows a quest's name and Ap value. Assigning Quest stores it and refreshes both labels at once,
 * so the setter needs a non-null quest.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using GameKit;


public class QuestViewModel : MonoBehaviour
{
    [SerializeField]
    UILabel Name;
    [SerializeField]
    UILabel AP;

    Quest quest;

    public Quest Quest
    {
        get { return quest; }
        set
        {
            quest = value;
            BindEntityToView();
        }
    }

    void BindEntityToView()
    {
        Name.SetText(Quest.Name);
        AP.SetText(Quest.Ap);
    }
}
