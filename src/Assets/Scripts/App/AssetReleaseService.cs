/*
 * Defers asset release by chaining a 0.1 s wait and then the release step on a new
 * ActionChainManager created on the service object. The two overloads differ only in releasing one
 * asset or a list before completion runs.
 */
using System;
using System.Collections.Generic;
using GameKit;

public class AssetReleaseService : Service<AssetReleaseService>
{
	/// <summary>
	/// 与えられたアセットのオブジェクトを少し待ってからReleaseする
	/// </summary>
	/// <param name="asset"></param>
	public void ReleaseLater(Asset asset, Action completion)
	{
		ActionChainManager manager = ActionChainManager.Create(gameObject);

		// 少し待ってから開放処理する
		// 表示オブジェクトRelease時にLifeManagerで管理しているCordへ影響を及ぼす可能性がある
		// Cordを操作して開放していないのでレアケースで不具合が出るかも
		manager.Wait(0.1f);
		manager.Add(() =>
		{
			asset.ReleaseObjects();
			// completion runs inside the chained step, only after the objects are released.
			completion();
		});
		manager.Execute();
	}

	public void ReleaseLater(List<Asset> assets, Action completion)
	{
		ActionChainManager manager = ActionChainManager.Create(gameObject);

		// 少し待ってから開放処理する
		// 表示オブジェクトRelease時にLifeManagerで管理しているCordへ影響を及ぼす可能性がある
		// Cordを操作して開放していないのでレアケースで不具合が出るかも
		manager.Wait(0.1f);
		manager.Add(() =>
		{
			// An empty list releases nothing and still calls completion after the wait.
			foreach(Asset asset in assets)
			{
				asset.ReleaseObjects();
			}
			completion();
		});
		manager.Execute();
	}
}
