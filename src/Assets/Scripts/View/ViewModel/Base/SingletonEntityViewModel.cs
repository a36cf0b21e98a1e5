/*
 * Singleton view model base: SharedInstance returns getInstance() from the GameKit base. Both Bind
 * methods store their arguments before calling BindEntityToView, so the override sees the new
 * entity and, for the second method, the new assets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// シングルトンのEntityViewModel
/// </summary>
public abstract class SingletonEntityViewModel<T> : GameKit.SingletonGameObject<T>
	where T : MonoBehaviour
{
	public static new T SharedInstance
	{
		get
		{
			var instance = getInstance();
			return instance;
		}
	}

	public Dictionary<string, Asset> AssetDictionary { get; set; }

	public IEntity Entity { get; set; }

	public void BindEntity(IEntity entity)
	{
		Entity = entity;
		BindEntityToView();
	}

	public void BindEntityAndAssetDictionary(IEntity entity, Dictionary<string, Asset> assetDictionary)
	{
		Entity = entity;
		AssetDictionary = assetDictionary;
		BindEntityToView();
	}

	public abstract void BindEntityToView();
}
