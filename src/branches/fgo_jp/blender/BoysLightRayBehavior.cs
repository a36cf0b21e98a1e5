/*
 * Animates one two-point LineRenderer ray whose endpoints, widths and colour are set by the
 * caller. The geometry is pushed to the line only on the first Update after ResetRay, through the
 * changed flag. Alpha follows a rise-and-fall curve over the duration and stays at zero once the
 * ray is complete.
 */
using UnityEngine;

public class BoysLightRayBehavior : MonoBehaviour
{
    public Vector3 beginPosition;
    public Vector3 endPosition;
    public float widthA = 1.0f;
    public float widthB = 1.0f;
    public float duration = 4.0f;
    public float alpha = 1.0f;
    public RayColor color;

    private LineRenderer line;
    private float time;
    private bool changed = true;

    public bool IsComplete => time >= duration;

    public void ResetRay()
    {
        time = 0;
        changed = true;
    }

    public void UpdateLineData()
    {
        line.SetPosition(0, beginPosition);
        line.SetPosition(1, endPosition);
        line.SetWidth(widthA, widthB);
    }

    public void SetCurrentTime(float newTime)
    {
        time = newTime;
    }

    private void Start()
    {
        // The line is fetched here, so UpdateLineData must not run before Start.
        line = GetComponent<LineRenderer>();
    }

    private void Update()
    {
        if (changed)
        {
            changed = false;
            UpdateLineData();
        }

        if (IsComplete)
        {
            line.SetColors(color.BeginColorWithAlpha(0), color.EndColorWithAlpha(0));
        }
        else
        {
            // linParam runs from 0 to 1, and 4·p·(1−p) peaks at 1 midway; squaring sharpens the
            // fade. For example, p = 0.25 gives 0.75, squared 0.5625, times alpha.
            var linParam = time / duration;
            var quadParam = linParam * (1 - linParam) * 4;
            var newAlpha = quadParam * quadParam * alpha;
            line.SetColors(color.BeginColorWithAlpha(newAlpha), color.EndColorWithAlpha(newAlpha));
        }

        time += Time.deltaTime;
    }
}
