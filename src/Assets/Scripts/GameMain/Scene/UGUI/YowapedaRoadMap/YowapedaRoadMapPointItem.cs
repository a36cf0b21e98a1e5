/*
 * Places this object at the road map point's X and Y in local space.
 */
using UnityEngine;
using GameKit;

public class YowapedaRoadMapPointItem : MonoBehaviour
{
    public void Initialize(YowapedaRoadMapPoint roadMapPoint)
    {
        //座標をUIで指定
        PositionUtil.LocalPositionAtXY(gameObject, roadMapPoint.X, roadMapPoint.Y);
    }
}
