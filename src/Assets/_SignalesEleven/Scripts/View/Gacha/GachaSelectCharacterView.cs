/*
 * Modal character picker that lists characters, focuses the one matching initialFocusCharacterId,
 * and closes after a pick. Each row is a cloned item with its character bound to a
 * CharacterViewModel and a touch listener attached. The click reads the character back from the
 * clicked object's view model, passes it to onSelect, and then closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class GachaSelectCharacterView : TweenView
{
    [SerializeField]
    private ListScrollView scrollView;    //スクロールビュー
    [SerializeField]
    private UIWidget scrollViewItemPrefab;  //スクロールビューアイテム

    private List<Character> characters;
    private int initialFocusCharacterId;
    private Dictionary<string, Asset> assetDictionary;
    private Action<Character> onSelect;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Gacha/GachaSelectCharacterView"); }
    }

    public void Initialize(List<Character> characters, int initialFocusCharacterId, Dictionary<string, Asset> assetDictionary, Action<Character> onSelect)
    {
        this.characters = characters;
        this.initialFocusCharacterId = initialFocusCharacterId;
        this.onSelect = onSelect;
        this.assetDictionary = assetDictionary;

        SetupScrollView();
    }

    private void SetupScrollView()
    {
        List<UIWidget> list = new List<UIWidget>();
        UIWidget selectedScrollViewItem = null;

        foreach (Character character in characters)
        {
            UIWidget item = CreateScrollViewItem(character);

            // With no match the list opens unfocused, and if Ids repeat the last row wins.
            if (character.Id == initialFocusCharacterId)
            {
                selectedScrollViewItem = item;
            }

            list.Add(item);
        }

        scrollView.Initialize(list, selectedScrollViewItem);
    }

    private UIWidget CreateScrollViewItem(Character character)
    {
        GameObject clone = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        CharacterViewModel viewModel = ComponentUtil.GetComponent<CharacterViewModel>(clone);
        viewModel.BindEntityToView(assetDictionary, character);
        TouchEventListener listener = TouchEventListener.Get(clone);
        // The handler reads the character from the GameObject it receives, not from the loop
        // variable, so each row reports the entity bound to it. The += adds this handler to any
        // handlers already on the listener.
        listener.onClick += (_gameObject, _position) =>
        {
            Character _character = ComponentUtil.GetComponent<CharacterViewModel>(_gameObject).Entity;
            if (onSelect != null)
                onSelect(_character);
            // onSelect runs before Close, so the caller can update its state while the modal is
            // still open.
            Close(); //モーダルビューを閉じる
        };

        return clone.GetComponent<UIWidget>();
    }
}
