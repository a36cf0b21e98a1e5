/*
 * Base view model whose AssetDictionary setter stores the assets and immediately calls
 * BindDataToView, so anything the binding reads must be set before the dictionary is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entityを表示するViewModelのベースクラス
/// </summary>
/// <remarks>
/// 型のあるEntity関連のViewModelに実装すると良い
/// </remarks>
public abstract class EntityViewModel : MonoBehaviour
{
    public Dictionary<string, Asset> AssetDictionary
    {
        get
        {
            return this.assets;
        }
        set
        {
            this.assets = value;
            this.BindDataToView();
        }
    }

    protected Dictionary<string, Asset> assets;

    protected abstract void BindDataToView();
}
