/*
 * Describes where a story character stands, how it tweens and in which direction, with string
 * codes for positions and tweens. The X property turns PositionType into a screen x from
 * StoryConstants, falling back to the stored x only when no type is set.
 */
using UnityEngine;

public class StoryCharaPosition
{
  public string PositionType; // 表示位置種別
  public string Tween; // Tween種別
  public string Active; // アニメーションの方向

  public static class PositionTypeString
  {
    public const string Left = "l";
    public const string Center = "c";
    public const string Right = "r";
  }

  public static class TweenTypeString
  {
    public const string LeftIn = "li";
    public const string LeftOut = "lo";
    public const string RightIn = "ri";
    public const string RightOut = "ro";
  }

  // 新仕様でのX位置をここに入れておく
  // X位置を直接指定するフィールドがなくなったので、この設定値は実質使われてない。
  // positionTypeから値が返る様になっているはず。
  private float x;

  // X位置
  public float X
  {
    get
    {
      // Null or empty means no position type, so the value last given to the setter is returned.
      if (string.IsNullOrEmpty(PositionType)) return this.x;

      switch (PositionType)
      {
        // The literals match the PositionTypeString constants; "l" gives -180, "c" 0, "r" 180, and
        // any other non-empty text falls to LeftOffScreen at -1200.
        case "l":
          return StoryConstants.X.LeftOnScreen;
        case "c":
          return StoryConstants.X.CenterOnScreen;
        case "r":
          return StoryConstants.X.RightOnScreen;
        default:
          return StoryConstants.X.LeftOffScreen;
      }
    }

    set { this.x = value; }
  }
}

public static class StoryConstants
{
  public static class X
  {
    public static readonly float LeftOnScreen = -180;
    public static readonly float CenterOnScreen = 0;
    public static readonly float RightOnScreen = 180;
    public static readonly float LeftOffScreen = -1200;
    public static readonly float RightOffScressn = 1200;
  }
}
