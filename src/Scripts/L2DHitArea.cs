/*
 * Maps a point, relative to the character's center, to a body part. It uses fixed horizontal bands
 * measured from the top and a central body column. Points outside the box, outside the body in the
 * hair or face bands, or in the lowest part all return null.
 */
using UnityEngine;

/// <summary>
/// Live2Dキャラクターの当たり判定の部位
/// キャラクターの表示範囲を部位ごとの領域に分けて、タッチした位置の部位を求める
/// </summary>
public class L2DHitArea
{
    public enum HitAreaType
    {
        Hair,
        Face,
        Chest,
        Stomach,
        RightUpperArm,
        RightForeArm,
        LeftUpperArm,
        LeftForeArm,
        Mademoiselle,
    }

    // 上端からの割合で区切った各部位の下端
    private const float HairBottom = 0.10f;
    private const float FaceBottom = 0.22f;
    private const float ChestBottom = 0.38f;
    private const float StomachBottom = 0.50f;
    private const float MademoiselleBottom = 0.60f;
    // 胴体の幅(キャラクターの幅に対する割合)。これより外側は腕
    private const float BodyWidthRate = 0.5f;

    /// <summary>
    /// キャラクターの中心を原点とした位置 localPoint の部位(範囲外なら null)
    /// </summary>
    public static HitAreaType? HitTest(Vector2 localPoint, Vector2 size)
    {
        // A non-positive size cannot contain any point, and it would also divide by zero below.
        if (size.x <= 0f || size.y <= 0f)
        {
            return null;
        }
        float halfWidth = size.x * 0.5f;
        float halfHeight = size.y * 0.5f;
        if (localPoint.x < -halfWidth || halfWidth < localPoint.x || localPoint.y < -halfHeight || halfHeight < localPoint.y)
        {
            return null;
        }

        // Example with size (400, 1000) and point (0, 400): fromTop = (500 - 400) / 1000 = 0.10.
        // That is not below HairBottom, so the point is Face.
        float fromTop = (halfHeight - localPoint.y) / size.y;
        // With width 400, the body column is |x| ≤ 100. A point at x = 150 and fromTop 0.3 falls
        // outside it in the chest band, so it is LeftUpperArm.
        bool isBody = Mathf.Abs(localPoint.x) <= halfWidth * BodyWidthRate;
        // キャラクターの右手は画面の左側
        bool isRightSide = localPoint.x < 0f;

        // The bands are tested from the top in order, so each check only needs the lower bound of
        // its band.
        if (fromTop < HairBottom)
        {
            return isBody ? HitAreaType.Hair : (HitAreaType?)null;
        }
        if (fromTop < FaceBottom)
        {
            return isBody ? HitAreaType.Face : (HitAreaType?)null;
        }
        if (fromTop < ChestBottom)
        {
            if (isBody)
            {
                return HitAreaType.Chest;
            }
            return isRightSide ? HitAreaType.RightUpperArm : HitAreaType.LeftUpperArm;
        }
        if (fromTop < StomachBottom)
        {
            if (isBody)
            {
                return HitAreaType.Stomach;
            }
            return isRightSide ? HitAreaType.RightForeArm : HitAreaType.LeftForeArm;
        }
        // Below 0.60, or off the body column in this band, nothing is hit.
        if (fromTop < MademoiselleBottom && isBody)
        {
            return HitAreaType.Mademoiselle;
        }
        return null;
    }
}
