/*
 * Tutorial popup that steps through a list of tasks, each with a message and an optional
 * explanation image. Initialize loads the task list, clears both windows and gathers each image
 * from the given dictionary or the preload service. When loading ends it shows the first task and
 * makes background taps advance. Once the list runs out, OnClickNext closes the popup and calls
 * the completion.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameKit;

/* チュートリアルポップアップ */
public class TutorialPopupView : TweenView
{
	public static GameObject Prefab
	{
		get { return (GameObject)Resources.Load("Prefabs/Tutorial/TutorialPopupView"); }
	}

	[SerializeField]
	private UISprite background;

	[SerializeField]
	private UITexture explainTexture;

	[SerializeField]
	private UILabel messageLabel;

	[SerializeField]
	private UILabel wideMessageLabel;

	[SerializeField]
	private GameObject messageWindow;

	[SerializeField]
	private GameObject wideMessageWindow;

	[SerializeField]
	private TutorialPopupTaskHolder taskHolder;

	private Action onClose;
	/// <summary>
	/// Index of the next task to show. The load callback shows task 0, so with 3 tasks, taps show
	/// tasks 1 and 2 and the third tap closes the popup.
	/// </summary>
	private int taskIndex;

	private Dictionary<string, Asset> assetMap;

	public void Initialize(TutorialPopupTaskHolder.TaskType taskType, Dictionary<string, Asset> assetDictionary, Action completion)
	{
		taskHolder = TutorialPopupTaskHolder.Load(taskType);

		onClose = completion;

		NGUIExtensions.SetTexture(explainTexture, null);
		messageLabel.text = string.Empty;
		messageWindow.SetActive(false);
		wideMessageLabel.text = string.Empty;
		wideMessageWindow.SetActive(false);

		// アセットのロード
		assetMap = new Dictionary<string, Asset>();

		List<string> assetsFromPreload = new List<string>();
		foreach (var task in taskHolder.tasks)
		{
			if (!string.IsNullOrEmpty(task.ExplainTextureAssetCode))
			{
				if (assetDictionary != null && assetDictionary.ContainsKey(task.ExplainTextureAssetCode))
				{
					assetMap[task.ExplainTextureAssetCode] = assetDictionary[task.ExplainTextureAssetCode];
				}
				else
				{
					// Codes missing from the given dictionary, or all codes when it is null, are
					// loaded through the preload service.
					assetsFromPreload.Add(task.ExplainTextureAssetCode);
				}
			}
		}

		Service<PreloadAssetService>.SharedInstance.Load(assetsFromPreload, (_assetMap) =>
		{
			foreach (var assetHash in _assetMap)
			{
				// Only requested codes are copied, so entries already taken from the given
				// dictionary are not replaced.
				if (assetsFromPreload.Contains(assetHash.Key))
				{
					assetMap[assetHash.Key] = assetHash.Value;
				}
			}

			OnClickNext();

			var listener = ComponentUtil.GetComponent<TouchEventListener>(background.gameObject);
			listener.onClick += (go, position) =>
			{
				OnClickNext();
			};
		});
	}

	private void OnClickNext()
	{
		if (taskHolder.tasks.Count <= taskIndex)
		{
			Close();
			if (onClose != null)
			{
				onClose();
			}
			return;
		}

		var task = taskHolder.tasks[taskIndex];
		// A task whose image is available uses the normal window; a task with no image or a failed
		// load uses the wide window.
		if (!string.IsNullOrEmpty(task.ExplainTextureAssetCode) && assetMap.ContainsKey(task.ExplainTextureAssetCode))
		{
			NGUIExtensions.SetTextureFromAsset(explainTexture, assetMap, task.ExplainTextureAssetCode);
			messageWindow.SetActive(true);
			messageLabel.text = AppLocalization.Get(task.MessageKey);
		}
		else
		{
			wideMessageWindow.SetActive(true);
			wideMessageLabel.text = AppLocalization.Get(task.MessageKey);
		}
		taskIndex += 1;
	}
}
