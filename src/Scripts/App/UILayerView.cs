using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// レイヤー上に表示するViewの基底
/// GKUILayerUI.Create で生成され、Show で表示、Close でレイヤーごと破棄される
/// </summary>
public class UILayerView : GKUILayerUI
{
	/// <summary>
	/// ownLayer is set only through InitializeOnLayer and decides what Close destroys. layer may
	/// instead be found lazily by walking up the parents.
	/// </summary>
	private GKUILayer ownLayer;
	private GKUILayer layer;
	private readonly List<Action<UILayerView>> onCloseDelegates = new List<Action<UILayerView>>();
	private bool isClosed;
	private bool isDestroyNotified;

	public event Action OnDestroyDelegate;

	public delegate void CloseDelegate(UILayerView layer);

	public GKUILayer Layer
	{
		get
		{
			if (layer == null)
			{
				layer = FindLayer();
			}
			return layer;
		}
	}

	internal void InitializeOnLayer(GKUILayer layer)
	{
		this.ownLayer = layer;
		this.layer = layer;
		// Hooks the layer's destruction so OnDestroyDelegate fires even if the layer goes away
		// before this component's own OnDestroy. isDestroyNotified keeps it to a single call.
		layer.OnLayerDestroy += NotifyDestroy;
		initialize();
	}

	public virtual void Show()
	{
		gameObject.SetActive(true);
		show();
	}

	public virtual void Close()
	{
		// this == null uses Unity's overloaded check for an already destroyed object. isClosed
		// makes every later Close a no-op.
		if (this == null || isClosed)
		{
			return;
		}
		isClosed = true;

		close();

		// The handlers run from a copy, and the list is cleared first. Delegates added during a
		// handler are kept but not run in this Close.
		var delegates = new List<Action<UILayerView>>(onCloseDelegates);
		onCloseDelegates.Clear();
		foreach (var onClose in delegates)
		{
			onClose(this);
		}

		// Destroys the whole layer when this view created it. Otherwise it destroys only this
		// GameObject.
		Destroy(ownLayer != null ? ownLayer.gameObject : gameObject);
	}

	public void AddOnCloseDelegate(CloseDelegate onClose)
	{
		if (onClose != null)
		{
			onCloseDelegates.Add(onClose.Invoke);
		}
	}

	public AppPrefabController ParentController()
	{
		return MonoBehaviourExtensions.ParentController(this);
	}

	protected virtual void initialize()
	{
	}

	protected virtual void show()
	{
	}

	protected virtual void close()
	{
	}

	private GKUILayer FindLayer()
	{
		for (var current = transform; current != null; current = current.parent)
		{
			var found = current.GetComponent<GKUILayer>();
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	private void NotifyDestroy()
	{
		if (isDestroyNotified)
		{
			return;
		}
		isDestroyNotified = true;

		if (OnDestroyDelegate != null)
		{
			OnDestroyDelegate();
		}
	}

	private void OnDestroy()
	{
		NotifyDestroy();
	}
}
