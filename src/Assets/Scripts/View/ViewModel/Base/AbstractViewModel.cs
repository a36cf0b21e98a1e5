/*
 * Base MonoBehaviour holding an asset dictionary for subclasses that implement BindDataToView.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameKitに定義されていないViewModelの基礎クラス
/// </summary>
public abstract class AbstractViewModel : MonoBehaviour
{
    public Dictionary<string, Asset> AssetDictionary { get; set; }

    public abstract void BindDataToView();
}
