/*
 * Plain data for one story scene's background, time of day, effects, BGM and still image with its
 * move animation. HasBackground and HasStill treat null and empty strings alike as absent, and
 * StillAnimationDuration starts at 1 second.
 */
using UnityEngine;

public class StoryEnvironment
{
  public string Background; // 背景
  public string Timezone; // 時間帯
  public string ScreenEffect; // スクリーンエフェクト
  public string BackgroundEffect; // 背景エフェクト
  public string Bgm; // BGM
  public string Still; // スチルID
  public string StillAnimationName; // スチル移動アニメーション
  public float StillAnimationToX; // スチル移動アニメーションの到着座標
  public float StillAnimationDuration = 1; // スチル移動アニメーションの秒数
  public bool StillWithMessage; // スチルをメッセージと同時に表示する
  public int StillWidth; // スチル横幅
  public int StillHeight; // スチル高さ

  public bool HasBackground()
  {
    return !string.IsNullOrEmpty(this.Background);
  }

  public bool HasStill()
  {
    return !string.IsNullOrEmpty(this.Still);
  }
}
