/*
 * Lays out characters on a fixed list of buttons. All buttons are hidden first, then each
 * character fills the button at its position. Characters beyond the number of buttons are not
 * shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class StillCharacterScrollViewItem : MonoBehaviour {

  [SerializeField] List<StillCharacterButton> buttons;

  public void Initialize(
    List<Character> characters,
    Dictionary<string, Asset> assetMap,
    Action<Character> onClick
  ) {
    this.buttons.ForEach(
      (StillCharacterButton _button) => {
        UIUtil.TrySetActive(_button, false);
      }
    );

    int index = 0;
    foreach (var character in characters) {
      if (this.buttons.Count > index) {
        // The drag listener is added on each button so drags on a button can reach the scroll
        // view.
        this.buttons[index].gameObject.AddComponent<SimpleScrollDragListener>();
        this.buttons[index].Initialize(character, assetMap, onClick);
        UIUtil.TrySetActive(this.buttons[index], true);
      }

      ++index;
    }
  }

}
