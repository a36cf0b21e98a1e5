/*
 * Adds analytics components to the service's game object on demand, each only if not already
 * present, so repeated calls add nothing more: Initialize adds the session component and
 * SendConversionData adds the plugin component.
 */
using UnityEngine;
using GameKit;

/// <summary>
/// FOXライブラリ周りの処理を行う。
///  インストール計測トラッキングを行う。
/// </summary>
public class AppFoxService : Service<AppFoxService>
{
    #region Public Methods

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize()
    {
        if (GetComponent<FoxAnalyticsSession>() == null)
        {
            gameObject.AddComponent<FoxAnalyticsSession> ();
        }
    }
    /// <summary>
    /// ConversionDataをトラッキングする
    /// </summary>
    public void SendConversionData()
    {
        if (GetComponent<FoxPlugin>() == null)
        {
            gameObject.AddComponent<FoxPlugin> ();
        }
    }
		
    #endregion
}
