/*
 * Base class for a label that opens a popup list of typed choices and reports the chosen one.
 * Initialize must run first to supply the choices, the optional preference key and the callback.
 * ShowSelectList opens the popup, which builds one widget per distinct choice name through the
 * subclass hooks and passes the picked key to SelectKey. SelectKey updates the label, finds the
 * first choice with that name, stores the key when a preference key was given, and invokes the
 * callback. RestoreLastSelected reads the stored key back to reselect that choice later.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class PopupSelector<T> : MonoBehaviour
{
	[SerializeField]
	private UIWidget itemPrefabSelectAllType = null;
	[SerializeField]
	private UILabel currentLabel = null;

	protected List<T> choices;
	private bool isContainSelectAll;
	private string lastSelectedStoredKey;
	protected Dictionary<string, Asset> assets;
	private System.Action<T> onSelect;

	private ListScrollTweenView popupListScrollView;

	public string Current => currentLabel.text;

	protected abstract UIWidget CreateWidget(ListScrollView scrollView, T choice);
	protected abstract string GetChoiceName(T choice);

	public void Initialize(List<T> choices, bool isContainSelectAll, string lastSelectedStoredKey,
		Dictionary<string, Asset> assets, System.Action<T> onSelect)
	{
		this.choices = choices;
		this.isContainSelectAll = isContainSelectAll;
		this.lastSelectedStoredKey = lastSelectedStoredKey;
		this.assets = assets;
		this.onSelect = onSelect;
	}

	public void ShowSelectList()
	{
		PopupSelectListViewer.View
		(
			this.ParentController(),
			ListScrollTweenView.Prefab,
			LayerDefine.LayerDepth.ModalLayerL5,
			AppLocalization.Dictionary.SelectOne,
			CreateWidgets,
			Current,
			SelectKey
		);
	}

	private Dictionary<string, UIWidget> CreateWidgets(ListScrollView scrollView)
	{
		var widgets = new Dictionary<string, UIWidget>();
		
		if (isContainSelectAll)
		{
			// The select-all entry is added first under the localized "all" text, so a choice
			// whose name equals that text is skipped below.
			var key = AppLocalization.Dictionary.StoryFilterAll;
			var selectAllWidget = GameKit.GameObjectUtil.CreateGameObject(itemPrefabSelectAllType.gameObject, scrollView.gameObject);
			widgets.Add(key, selectAllWidget.GetComponent<UIWidget>());
		}

		foreach (var choice in choices)
		{
			var key = GetChoiceName(choice);

			// When names repeat, only the first choice gets a widget, since dictionary keys must
			// be unique.
			if (widgets.ContainsKey(key))
			{
				continue;
			}

			widgets.Add(key, CreateWidget(scrollView, choice));
		}
		
		return widgets;
	}

	// MARK: - 選択処理
	private void SelectKey(string key)
	{
		SetText(key);

		// If no choice matches, as with the "all" key, the callback receives default(T).
		var choice = default(T);
		foreach (var _choice in choices)
		{
			if (GetChoiceName(_choice) == key)
			{
				choice = _choice;
				break;
			}
		}

		if (!string.IsNullOrEmpty(lastSelectedStoredKey))
		{
			// Selecting "all" is stored as an empty string rather than as the localized text.
			if (key == AppLocalization.Dictionary.StoryFilterAll)
			{
				GameKit.PrefUtil.SetString(lastSelectedStoredKey, string.Empty);
			}
			else
			{
            GameKit.PrefUtil.SetString(lastSelectedStoredKey, key);
        }
		}
		
		onSelect?.Invoke(choice);
	}

	/// <summary>
	/// 選択する
	/// </summary>
	public void Select(T value)
	{
		// A default value (null for reference types) is treated as selecting "all".
		if (EqualityComparer<T>.Default.Equals(value, default(T)))
		{
			SelectKey(AppLocalization.Dictionary.StoryFilterAll);
		}
		else
		{
			SelectKey(GetChoiceName(value));
		}
	}

	public void RestoreLastSelected(T defaultValue)
	{
		var lastSelectedKey = default(string);

		if (!string.IsNullOrEmpty(lastSelectedStoredKey))
		{
			lastSelectedKey = GameKit.PrefUtil.GetString(lastSelectedStoredKey);
		}

		// With no preference key, lastSelectedKey stays null and defaultValue is used. Otherwise
		// the stored name is looked up; a name with no match, such as the empty string stored for
		// "all", resolves to default(T) and so back to "all".
		if (lastSelectedKey != null)
		{
			var defaultChoice = choices.Find(_choice => GetChoiceName(_choice) == lastSelectedKey);
			Select(defaultChoice);
		}
		else
		{
			Select(defaultValue);
		}
	}

	public void SetText(string text)
	{
		GameKit.UIUtil.TrySetText(currentLabel, text);
	}
}
