/*
 * Popup selector for units. Rows are bound to the unit with the selector's assets and load only
 * their lazy texture right away. The name is the unit's Name, or empty for null.
 */
using UnityEngine;
using GameKit;

public class PopupUnitSelector : PopupSelector<Unit>
{
    [SerializeField]
    UIWidget itemPrefabUnitType;

    protected override UIWidget CreateWidget(ListScrollView scrollView, Unit choice)
    {
        var item = GameObjectUtil.CreateGameObject(this.itemPrefabUnitType.gameObject, scrollView.gameObject);
        var viewModel = item.GetComponent<UnitViewModel>();
        viewModel.BindEntityToView(this.assets, choice);
        viewModel.LoadLazyTexture();

        return item.GetComponent<UIWidget>();
    }

    protected override string GetChoiceName(Unit choice)
    {
        var name = string.Empty;
        if (choice != null) {
            name = choice.Name;
        }
        return name;
    }
}
