/*
 * Fills one row of the character list. It first picks the door, room-number plate and panel
 * sprites from the year and class. It then hides every button slot and fills and shows one slot
 * per character, in list order. Slots beyond the number of characters stay hidden, and characters
 * beyond the number of slots are not shown.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

// キャラクター一覧で使われるScrollView Item
public class CharacterCharacterScrollViewItem : MonoBehaviour
{
        [SerializeField]
        private UISprite classNameRoot;

        [SerializeField]
        private UISprite className;

        [SerializeField]
        private UISprite classPanel;

        [SerializeField]
        List<CharacterButton> buttons;

        /// <summary>
        /// Number of button slots in the row, which is the most characters it can display.
        /// </summary>
        public int ButtonsCount {
            get {
                return buttons.Count;
            }
        }

        public void Initialize(Character.YearType yearType,
                               Character.ClassType? classType,
                               List<Character> characters,
                               Dictionary<string, Asset> assetMap,
                               System.Action<Character> onClick)
        {
            // Default door and panel used for the first, second and third years, the teacher row
            // and any year not handled below; the other-school years replace them and clear the
            // plate.
            var _classNameRoot = "img_roomDoor"; // 扉
            var _className = string.Empty; // 表札
            var _classPanel = "9s_bg_wood"; // パネル
            switch (yearType)
            {
                case Character.YearType.First:
                    // Only class A picks the A plate; a null class or any other class falls back
                    // to B, so Second with no class shows img_roomNum_2B.
                    if (classType.HasValue && classType.Value == Character.ClassType.A)
                    {
                        _className = "img_roomNum_1A";
                    }
                    else
                    {
                        _className = "img_roomNum_1B";
                    }
                    break;
                case Character.YearType.Second:
                    if (classType.HasValue && classType.Value == Character.ClassType.A)
                    {
                        _className = "img_roomNum_2A";
                    }
                    else
                    {
                        _className = "img_roomNum_2B";
                    }
                    break;
                case Character.YearType.Third:
                    if (classType.HasValue && classType.Value == Character.ClassType.A)
                    {
                        _className = "img_roomNum_3A";
                    }
                    else
                    {
                        _className = "img_roomNum_3B";
                    }
                    break;
                // Teachers get the OB plate on the default door and panel.
                case Character.YearType.Teacher:
                    _className = "img_roomNum_OB";
                    break;
                case Character.YearType.OtherSchool1:
                    _classNameRoot = "img_roomDoor_reimei";
                    _className = string.Empty;
                    _classPanel = "9s_bg_character_reimei";
                    break;
                case Character.YearType.OtherSchool2:
                    _classNameRoot = "img_roomDoor_shuetsu";
                    _className = string.Empty;
                    _classPanel = "9s_bg_character_shuetsu";
                    break;
                // Other uses its own door, no plate and the same wood panel as the default.
                case Character.YearType.Other:
                    _classNameRoot = "img_roomDoor_yumenosaki";
                    _className    = string.Empty;
                    _classPanel   = "9s_bg_wood";
                break;
            }

            classNameRoot.spriteName = _classNameRoot;
            className.spriteName = _className;
            classPanel.spriteName = _classPanel;

            // 最初は全部非表示にしておく
            buttons.ForEach(_button => {
                _button.gameObject.SetActive(false);
            });

            var i = 0;
            foreach(var character in characters)
            {
                // Characters past the slot count are skipped, so seven characters in a five-button
                // row show only the first five.
                if (buttons.Count > i)
                {
                    // Lets a drag that starts on a button scroll the surrounding list instead of
                    // being taken by the button.
                    buttons[i].gameObject.AddComponent<UIDragScrollView>();
                    buttons[i].Initialize(character, assetMap, onClick);
                    buttons[i].gameObject.SetActive(true);
                }
                i++;
            }
        }
}
