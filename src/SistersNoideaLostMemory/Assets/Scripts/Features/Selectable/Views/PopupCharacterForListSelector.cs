/*
 * Popup selector for list characters. Each row is instantiated under the scroll view, bound to the
 * choice with the selector's assets, and loads its lazy assets right away. The name is the
 * character's Name, or empty for null.
 */
using UnityEngine;
using GameKit;

public class PopupCharacterForListSelector : PopupSelector<CharacterForList>
{
    [SerializeField]
    UIWidget itemPrefabCharacterType;

    protected override UIWidget CreateWidget(ListScrollView scrollView, CharacterForList choice)
    {
        var item = GameObjectUtil.CreateGameObject(this.itemPrefabCharacterType.gameObject, scrollView.gameObject);
        var viewModel = item.GetComponent<CharacterForListViewModel>();
        viewModel.BindEntityToView(this.assets, choice);
        viewModel.LoadLazyAssets();

        return item.GetComponent<UIWidget>();
    }

    protected override string GetChoiceName(CharacterForList choice)
    {
        var name = string.Empty;
        if (choice != null) {
            name = choice.Name;
        }
        return name;
    }
}
