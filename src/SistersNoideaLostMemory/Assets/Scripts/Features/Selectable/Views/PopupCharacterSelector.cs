/*
 * Popup selector for characters. Each row is created from the character prefab under the scroll
 * view, bound with the selector's assets, and loads its lazy assets at once. The name is the
 * character's Name, or empty for null.
 */
using UnityEngine;
using GameKit;

public class PopupCharacterSelector : PopupSelector<Character>
{
    [SerializeField]
    UIWidget itemPrefabCharacterType;

    protected override UIWidget CreateWidget(ListScrollView scrollView, Character choice)
    {
        var item = GameObjectUtil.CreateGameObject(this.itemPrefabCharacterType.gameObject, scrollView.gameObject);
        var viewModel = item.GetComponent<CharacterViewModel>();
        viewModel.BindEntityToView(this.assets, choice);
        viewModel.LoadLazyAssets();

        return item.GetComponent<UIWidget>();
    }

    protected override string GetChoiceName(Character choice)
    {
        var name = string.Empty;
        if (choice != null) {
            name = choice.Name;
        }
        return name;
    }
}
