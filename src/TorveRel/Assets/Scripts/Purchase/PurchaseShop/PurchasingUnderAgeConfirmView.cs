/*
 * Under-age confirmation dialog with two outcomes: each button closes the view first and then runs
 * its optional callback from Initialize, submit or cancel.
 */
using GameKit;
using UnityEngine;
using System;

public class PurchasingUnderAgeConfirmView : TweenView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Purchase/PurchasingUnderAgeConfirmView"); } }

    Action onSubmit;
    Action onCancel;

    public void Initialize(Action onSubmit, Action onCancel)
    {
        this.onSubmit = onSubmit;
        this.onCancel = onCancel;
    }

    public void OnSubmit()
    {
        Close();
        if (this.onSubmit != null)
        {
            this.onSubmit();
        }
    }

    public void OnCancel()
    {
        Close();
        if (this.onCancel != null)
        {
            this.onCancel();
        }
    }
}
