/*
 * Popup selector for cards. Each choice becomes a row from the card prefab under the scroll view,
 * with the selector's assets and the card set on its view model and lazy assets loaded at once. A
 * null card gets an empty name.
 */
using UnityEngine;
using GameKit;

public class PopupCardSelector : PopupSelector<Card>
{
    [SerializeField]
    UIWidget itemPrefabCardType;

    protected override UIWidget CreateWidget(ListScrollView scrollView, Card choice)
    {
        var item = GameObjectUtil.CreateGameObject(this.itemPrefabCardType.gameObject, scrollView.gameObject);
        var viewModel = item.GetComponent<CardViewModel>();
        viewModel.AssetDictionary = this.assets;
        viewModel.Card = choice;
        viewModel.LoadLazyAssets();

        return item.GetComponent<UIWidget>();
    }

    protected override string GetChoiceName(Card choice)
    {
        var name = string.Empty;
        if (choice != null) {
            name = choice.FullName;
        }
        return name;
    }
}
