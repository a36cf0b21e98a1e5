/*
 * Popup selector for plain strings. Each row only sets the text on its view model, with no assets
 * to load. The name is the string itself, or empty for null.
 */
using UnityEngine;
using GameKit;

public class PopupTextSelector : PopupSelector<string>
{
    [SerializeField]
    UIWidget itemPrefabTextType;

    protected override UIWidget CreateWidget(ListScrollView scrollView, string choice)
    {
        var item = GameObjectUtil.CreateGameObject(this.itemPrefabTextType.gameObject, scrollView.gameObject);
        var viewModel = item.GetComponent<TextViewModel>();
        viewModel.Text = choice;

        return item.GetComponent<UIWidget>();
    }

    protected override string GetChoiceName(string choice)
    {
        var name = string.Empty;
        if (choice != null) {
            name = choice;
        }
        return name;
    }
}
