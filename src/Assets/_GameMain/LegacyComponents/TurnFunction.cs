/*
 * Moves an object between two fixed local XY points, its starting position and that position plus
 * Diff, by tweening over Duration. Initialize captures both points and must run before any turn.
 * Each finished tween snaps to the exact point, raises OnTurned and then records the new side.
 * TurnOtherSide reads that recorded side to pick the opposite target.
 */
using System;
using UnityEngine;

public class TurnFunction : MonoBehaviour
{
    public float Duration = 0.2f;
    public Vector2 Diff;

    public Action<PositionType> OnTurned;

    PositionType currentPositionType;
    Vector2 srcPosition;
    Vector2 destPosition;

    bool isTurning;
    
    public enum PositionType
    {
        Src,
        Dest,
    }

    public void Initialize()
    {
        currentPositionType = PositionType.Src;
        srcPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
        // A position of (10, 20) with Diff (5, -5) gives dest (15, 15).
        destPosition = new Vector2(srcPosition.x + Diff.x, srcPosition.y + Diff.y);
    }

    public void TurnDest()
    {
        Turn(PositionType.Dest);
    }

    public void TurnSrc()
    {
        Turn(PositionType.Src);
    }

    void Turn(PositionType positionType)
    {
        // Requests made while a tween runs are dropped, not queued.
        if(isTurning)
        {
            return;
        }

        isTurning = true;
        var target = srcPosition;
        if(positionType == PositionType.Dest)
        {
            target = destPosition;
        }
        TweenXY.Add(gameObject, Duration, target).Then(() =>
        {
            isTurning = false;
            // isTurning clears before ChangePosition, so a turn requested from an OnTurned handler
            // is accepted.
            ChangePosition(positionType);
        });
    }

    public void TurnOtherSide()
    {
        switch(currentPositionType)
        {
            case PositionType.Src:
                TurnDest();
                break;
            case PositionType.Dest:
                TurnSrc();
                break;
        }
    }

    void ChangePosition(PositionType positionType)
    {
        switch(positionType)
        {
            case PositionType.Src:
                GameKit.PositionUtil.LocalPositionAtXY(gameObject, srcPosition.x, srcPosition.y);
                break;
            case PositionType.Dest:
                GameKit.PositionUtil.LocalPositionAtXY(gameObject, destPosition.x, destPosition.y);
                break;
        }

        if(OnTurned != null)
        {
            OnTurned(positionType);
        }

        // Set after OnTurned, so inside the handler currentPositionType still names the previous
        // side.
        currentPositionType = positionType;
    }
}
