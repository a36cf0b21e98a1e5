/*
 * Spins two light textures while rotation is on. Over each 12-second cycle, light1 turns 720
 * degrees and light2 turns 360 degrees the other way.
 */
using GameKit;
using UnityEngine;

public class TwinkleView : PlainView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/TwinkleView"); }
    }

    [SerializeField]
    UITexture light1;
    [SerializeField]
    UITexture light2;
    static readonly float rotationDuration = 12.0f;
    bool isRotating;
    float currentTime;

    public void StartRotation()
    {
        currentTime = 0f;
        isRotating = true;
    }

    public void StopRotation()
    {
        isRotating = false;
    }

    void Update()
    {
        if(isRotating)
        {
            // At 3 seconds normalizedTime is 0.25, which turns light1 to 180 degrees and light2 to
            // -90.
            var normalizedTime = currentTime / rotationDuration;
            light1.transform.localRotation = Quaternion.Euler(0f, 0f, normalizedTime * 720f);
            light2.transform.localRotation = Quaternion.Euler(0f, 0f, normalizedTime * -360f);
            currentTime += Time.deltaTime;
            // Both angles are whole turns at the cycle end, so resetting to 0 causes no visible
            // jump.
            if(currentTime >= rotationDuration)
            {
                currentTime = 0f;
            }
        }
    }
}
