/*
 * Represents one of the player's card buttons in the selection row and tells a tap apart from a
 * long press. Initialize stores three callbacks, records the resting position and parks the button
 * below it, disabled; Show and Hide then tween between the two positions. Update polls the NGUI
 * button state every frame to time presses: once a press passes longPressTime it fires the
 * long-press callback, and on release it fires the end callback. Select raises the icon to mark
 * the chosen card, and UseCard keeps the button disabled even when it is shown again.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class BattleSelectCardButton : MonoBehaviour
{
    [SerializeField] UITexture icon = null;
    [SerializeField] UIButton button = null;
    public UserCard UserCard { get; set; }
    /// <summary>
    /// Captured in Initialize as the shown position; the hidden position is this plus
    /// hiddenPositionDiff, so a resting y of 0 hides at y -200.
    /// </summary>
    Vector3 initialPosition;
    Vector3 buttonUpPosition = new Vector3(0f, 30f, 0f);
    Vector3 hiddenPositionDiff = new Vector3(0f, -200f, 0f);
    Action<BattleSelectCardButton> onClick;
    Action<BattleSelectCardButton> onLongPressBegan;
    Action<BattleSelectCardButton> onLongPressEnded;
    bool selected;

    bool isPressed;
    bool isLongPressBegan;
    DateTime pressStartTime;
    /// <summary>
    /// Seconds a press must last before it counts as a long press.
    /// </summary>
    float longPressTime = 0.3f;

    public bool IsUsed { get; set; }

    public void Initialize(UserCard userCard, Dictionary<string, Asset> assetDictionary,
                           Action<BattleSelectCardButton> onClick,
                           Action<BattleSelectCardButton> onLongPressBegan,
                           Action<BattleSelectCardButton> onLongPressEnded)
    {
        UserCard = userCard;

        IsUsed = false;

        this.onClick = onClick;
        this.onLongPressBegan = onLongPressBegan;
        this.onLongPressEnded = onLongPressEnded;
        
        initialPosition = this.transform.localPosition;
        button.isEnabled = false;
        this.transform.localPosition = initialPosition + hiddenPositionDiff;

        isPressed = false;
        isLongPressBegan = false;

        GameKit.UIUtil.TrySetTexture(icon, assetDictionary, UserCard.IconAssetCode);
    }

    public void OnClickButton()
    {
        // A click that arrives while a long press is still flagged is ignored, so releasing after
        // a long press does not also select or play the card.
        if (!isLongPressBegan)
        {
            onClick(this);
        }
    }

    public bool IsSelected()
    {
        return selected;
    }

    public void UseCard()
    {
        IsUsed = true;
        button.isEnabled = false;
    }

    public void Select()
    {
        if (!selected)
        {
            icon.transform.localPosition = buttonUpPosition;
            selected = true;
        }
    }

    public void UnSelect()
    {
        if (selected)
        {
            icon.transform.localPosition = Vector3.zero;
            selected = false;
        }
    }

    public void Hide()
    {
        button.isEnabled = false;
        Move(initialPosition + hiddenPositionDiff);
    }

    public void Show()
    {
        // Used cards move back into place but stay disabled.
        if (!IsUsed)
        {
            button.isEnabled = true;
        }
        Move(initialPosition);
    }

    private void Move(Vector3 position)
    {
        // Each call adds a 0.2-second tween toward the target position.
        TweenXYZ.Add(gameObject, 0.2f, position);
    }

    void Update()
    {
        if (button.state == UIButtonColor.State.Pressed)
        {
            if (isLongPressBegan)
            {
                return;
            }

            if (isPressed)
            {
                // Measured with wall-clock time; for example, a press held for 0.35 s passes the
                // 0.3 s threshold and the long press begins once.
                var elapsedTime = DateTime.Now - pressStartTime;

                if (elapsedTime.TotalSeconds > longPressTime)
                {
                    isLongPressBegan = true;
                    onLongPressBegan(this);
                }
            }
            else
            {
                // First pressed frame: start the timer.
                pressStartTime = DateTime.Now;
                isPressed = true;
            }
        }
        else
        {
            if (isPressed && isLongPressBegan)
            {
                onLongPressEnded(this);
                // The flag stays set for 0.1 seconds, so the click produced by the release still
                // sees it and is dropped.
                Invoke("ReleaseLongPress", 0.1f);
            }
            // A short press that never reached the threshold is just reset here, leaving
            // OnClickButton to handle the tap.
            isPressed = false;
        }
    }

    void ReleaseLongPress()
    {
        isLongPressBegan = false;
    }
}
