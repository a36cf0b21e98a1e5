/*
 * Plain data for a story character's main motion, sub motion and effect, with four motion name
 * strings idl_1 to idl_4.
 */
using UnityEngine;

public class StoryCharaMotion
{
  public string MainMotion; // メインモーション
  public string SubMotion; // サブモーション
  public string Effect; // エフェクト
}

public static class StoryCharaMotionNames
{
  public static readonly string Idol1 = "idl_1";
  public static readonly string Idol2 = "idl_2";
  public static readonly string Idol3 = "idl_3";
  public static readonly string Idol4 = "idl_4";
}
