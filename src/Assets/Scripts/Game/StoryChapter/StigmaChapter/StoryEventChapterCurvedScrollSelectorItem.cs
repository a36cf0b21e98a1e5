/*
 * A curved-scroll selector item that also moves its loading widget with the image offset and
 * scale, and can show or hide a new mark.
 */
using UnityEngine;
using GameKit;

public class StoryEventChapterCurvedScrollSelectorItem : CurvedScrollSelectorItem {
  [SerializeField] UIWidget nowLoadingWidget;
  [SerializeField] UIWidget newMarkWidget;

  public override void SetImageOffset(Vector2 offset, float scale) {
    // The loading widget gets the same x and y offset and uniform scale as the image but keeps its
    // own depth.
    base.SetImageOffset(offset, scale);
    if(this.nowLoadingWidget != null) {
      Vector3 originalLocalPosition = this.nowLoadingWidget.transform.localPosition;
      this.nowLoadingWidget.transform.localPosition = new Vector3(offset.x, offset.y, originalLocalPosition.z);
      this.nowLoadingWidget.transform.localScale = new Vector3(scale, scale, 1f);
    }
  }

  public void SetNewMark(bool state) {
    UIUtil.TrySetActive(this.newMarkWidget, state);
  }
}
