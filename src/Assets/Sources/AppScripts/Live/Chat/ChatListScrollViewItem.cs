/*
 * Scroll list row that exposes its button and label for the chat list to fill.
 */
using UnityEngine;

public class ChatListScrollViewItem : ScrollViewItem
{
	public UIButton ItemButton;
	public UILabel ItemLabel;
}
