/*
 * Presents a scrollable character picker. Initialize stores the title, the list, the excluded ids,
 * the focus id, the unset label and the assets. It then builds one item per allowed character,
 * plus an optional unset item. Clicking an item records SelectedCharacterId and closes the view,
 * so callers read the choice after it closes.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class SelectCharacterView : TweenView
{
  public static GameObject Prefab
  {
    get
    {
      return Resources.Load<GameObject>("Prefabs/MyPage/SelectCharacterView");
    }
  }

  [SerializeField]
  private UILabel title = null;

  [SerializeField]
  private ListGridScrollView scrollView = null;

  [SerializeField]
  private UIWidget scrollViewItemPrefab = null;

  [SerializeField]
  private UIWidget unsetScrollViewItemPrefab = null;

  private List<CharacterForList> characterForLists = null;

  /// <summary>
  /// Characters whose ids are listed here are skipped; a null list excludes nothing.
  /// </summary>
  private List<int> rejectCharacterIds = null;

  private int? initialFocusCharacterId = null;

  private string unsetString = null;

  private Dictionary<string, Asset> assetDictionary = null;

  /// <summary>
  /// Stays null until an item is clicked; the unset item stores 0.
  /// </summary>
  public int? SelectedCharacterId { get; private set; }

  public void Initialize(string title, List<CharacterForList> characterForLists, List<int> rejectCharacterIds, int? initialFocusCharacterId, string unsetString, Dictionary<string, Asset> assetDictionary)
  {
    this.title.TrySetText(title);
    this.characterForLists = characterForLists;
    this.rejectCharacterIds = rejectCharacterIds;
    this.initialFocusCharacterId = initialFocusCharacterId;
    this.unsetString = unsetString;
    this.assetDictionary = assetDictionary;

    SetupScrollView();
  }

  private void SetupScrollView()
  {
    var uiWidgets = new List<UIWidget>();
    UIWidget initialFocusUIWidget = null;
    foreach (CharacterForList character in characterForLists)
    {
      if (rejectCharacterIds != null && rejectCharacterIds.Contains(character.Id)) {
        continue;
      }
      UIWidget uiWidget = CreateScrollViewItem(character);
      // Focus goes to the item that matches initialFocusCharacterId. If that id is absent or
      // rejected, null is passed and the scroll view gets no focus target.
      if (initialFocusCharacterId.HasValue && character.Id == initialFocusCharacterId.Value) {
        initialFocusUIWidget = uiWidget;
      }
      uiWidgets.Add(uiWidget);
    }

    // The unset item is appended after all characters, and only when unsetString is non-empty.
    if (!string.IsNullOrEmpty(unsetString))
    {
      UIWidget unsetScrollViewItem = CreateUnsetScrollViewItem();
      uiWidgets.Add(unsetScrollViewItem);
    }

    scrollView.Initialize(uiWidgets, initialFocusUIWidget);
  }

  private UIWidget CreateScrollViewItem(CharacterForList character)
  {
    GameObject gameObject = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
    var characterForListViewModel = gameObject.GetComponent<CharacterForListViewModel>();
    characterForListViewModel.BindEntityToView(assetDictionary, character);
    characterForListViewModel.LoadLazyAssets();

    var touchEventListener = TouchEventListener.Get(gameObject);
    // The id is read from the clicked object's view model, not from the loop variable.
    touchEventListener.onClick += (_gameObject, _position) => {
      var entity = ComponentUtil.GetComponent<CharacterForListViewModel>(_gameObject).Entity;
      SelectedCharacterId = entity.Id;
      Close();
    };

    return gameObject.GetComponent<UIWidget>();
  }

  private UIWidget CreateUnsetScrollViewItem()
  {
    GameObject gameObject = GameObjectUtil.CreateGameObject(unsetScrollViewItemPrefab.gameObject, scrollView.gameObject);
    var textViewModel = gameObject.GetComponent<TextViewModel>();
    textViewModel.Text = unsetString;

    var touchEventListener = TouchEventListener.Get(gameObject);
    touchEventListener.onClick += (_gameObject, _position) => {
      SelectedCharacterId = 0;
      Close();
    };

    return gameObject.GetComponent<UIWidget>();
  }
}
