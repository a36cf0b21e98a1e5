/*
 * Routes Android back-key presses, which Unity reports as KeyCode.Escape, to registered actions.
 * Update calls Execute on each press, and Execute does nothing while loading is suspended and
 * hands the press to OnSuspend while suspended. Otherwise it runs the newest view-type action, and
 * only when there is none, the newest controller-type action, removing whichever action it ran.
 * When both lists are empty, OnExecuteEmptyActionStack runs instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GameKit;
using UnityEngine;

//Android端末のbackキー押下の制御を行う
public class BackKeyService : Service<BackKeyService>
{
    public bool isSuspended;

    public bool IsSuspended
    {
        get { return isSuspended; }
        set
        {
            // Leaving suspension drops OnSuspend, so a handler set for one suspension does not
            // outlive it.
            isSuspended = value;
            if (!isSuspended)
            {
                OnSuspend = null;
            }
        }
    }

    public bool IsSuspendedForLoading { get; set; }

    public Action OnExecuteEmptyActionStack;
    public Action OnSuspend;

    List<Action> backKeyControllerTypeActionStack = new List<Action>();
    List<Action> backKeyViewTypeActionStack = new List<Action>();

    public void ClearControllerType()
    {
        backKeyControllerTypeActionStack.Clear();
    }

    public void AddControllerType(Action action)
    {
        backKeyControllerTypeActionStack.Add(action);
    }

    public void RemoveControllerType(Action action)
    {
        if (backKeyControllerTypeActionStack.Contains(action))
        {
            backKeyControllerTypeActionStack.Remove(action);
        }
    }

    public void ClearViewType()
    {
        backKeyViewTypeActionStack.Clear();
    }

    public void AddViewType(Action action)
    {
        backKeyViewTypeActionStack.Add(action);
    }

    public void RemoveViewType(Action action)
    {
        if (backKeyViewTypeActionStack.Contains(action))
        {
            backKeyViewTypeActionStack.Remove(action);
        }
    }

    public void Execute()
    {
        // Loading suspension takes priority over everything else, including OnSuspend.
        if (IsSuspendedForLoading)
        {
            return;
        }

        if (IsSuspended)
        {
            if (OnSuspend != null)
            {
                OnSuspend();
            }
        }
        else if (backKeyViewTypeActionStack.Count > 0)
        {
            // Last() makes the list act as a stack: the action added most recently runs first.
            Action action = backKeyViewTypeActionStack.Last();
            if (action != null)
            {
                action();
                RemoveViewType(action);
            }
        }
        else if (backKeyControllerTypeActionStack.Count > 0)
        {
            Action action = backKeyControllerTypeActionStack.Last();
            if (action != null)
            {
                action();
                backKeyControllerTypeActionStack.Remove(action);
            }
        }
        else
        {
            if (OnExecuteEmptyActionStack != null)
            {
                OnExecuteEmptyActionStack();
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Execute();
        }
    }
}
