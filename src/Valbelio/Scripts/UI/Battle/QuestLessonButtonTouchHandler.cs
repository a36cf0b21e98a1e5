/*
 * Turns touches on one wide widget into lesson-button picks. The widget is sized to fit all the
 * buttons, and the touch x value is divided by the button width to find an index. A click reports
 * the button through onClickButton; a drag reports the button under the finger through
 * onSelectButton. Both are ignored while IsEnabled is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestLessonButtonTouchHandler : MonoBehaviour {

    private List<QuestLessonButton> lessonButtons;
	private System.Action<QuestLessonButton> onSelectButton;
    private System.Action<QuestLessonButton> onClickButton;
	public bool IsEnabled { get; set; }

	/// <summary>
	/// The click callback comes before the select callback in the parameters, which is the reverse
	/// of the field order.
	/// </summary>
	public void Initialize(List<QuestLessonButton> lessonButtons, System.Action<QuestLessonButton> onClickButton, System.Action<QuestLessonButton> onSelectButton) {
        this.lessonButtons = lessonButtons;
        this.onClickButton = onClickButton;
		this.onSelectButton = onSelectButton;

        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) {
            // Example: 3 buttons give a width of floor(3 × 170.4) = 511. The widget is then moved
            // to x = -255.5, which centres the strip.
            widget.width = Mathf.FloorToInt(QuestLessonButton.Width * lessonButtons.Count);
            GameKit.PositionUtil.LocalPositionAtX(this.gameObject, -1 * widget.width / 2f);
        }

        TouchEventListener.Get(this.gameObject).onClick = onClick;
		TouchEventListener.Get(this.gameObject).onDrag = onDrag;
	}

    private void onClick(GameObject go, Vector2 position) {
        if (IsEnabled) {
            // Example: x = 200 gives floor(200 / 170.4) = 1, the second button. A negative or
            // too-large index gives no callback.
            int index = Mathf.FloorToInt(position.x / QuestLessonButton.Width);
            if (index >= 0 && index < lessonButtons.Count) {
                onClickButton(lessonButtons[index]);
            }
        }
    }

    private void onDrag(GameObject go,Vector2 position,Vector2 delta) {
        if (IsEnabled) {
            int index = Mathf.FloorToInt(position.x / QuestLessonButton.Width);
            if (index >= 0 && index < lessonButtons.Count) {
                onSelectButton(lessonButtons[index]);
            }
        }
    }
   

}
