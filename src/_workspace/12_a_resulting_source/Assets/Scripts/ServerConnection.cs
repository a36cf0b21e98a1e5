/*
 * Tracks in-flight API and asset-bundle clients in two static lists, logging each request's start
 * and end with the time since startup. Begin adds a client and End removes it. Initialize disposes
 * every non-null client still tracked, then starts over with fresh empty lists.
 */
using System;
using System.Collections.Generic;
using GameKit;


public static class ServerConnection
{
	public static void Initialize()
	{
		// Disposing before replacing the lists drops connections left over from an earlier
		// session. The old lists are not cleared, only replaced.
		Dispose();

		apiConnections = new List<GKHttpClient>();
		assetbundleConnections = new List<AssetBundleClient>();
	}

	
	public static void Begin(ServerRequest request, GKHttpClient client)
	{
		// Null arguments return without logging or tracking.
		if (request == null || client == null)
		{
			return;
		}
		LogUtil.DebugLog(string.Format("begin connect : URL {0} / time {1}", request.URL, UnityEngine.Time.realtimeSinceStartup));
		apiConnections.Add(client);
	}

	// アセットバンドル用
	public static void Begin(AssetBundleClient client)
	{
		if (client == null) {
			return;
		}
		LogUtil.DebugLog(string.Format("begin connect : URL {0} / time {1}", client.Asset.URL, UnityEngine.Time.realtimeSinceStartup));
		assetbundleConnections.Add(client);
	}

	public static void End(GKHttpClient client)
	{
		if (client == null)
		{
			return;
		}
		LogUtil.DebugLog(string.Format("end connect : URL {0} / status code {1} / time {2}", client.URL, client.StatusCode, UnityEngine.Time.realtimeSinceStartup));
		// A client that was never begun, or has already ended, is only logged.
		if (apiConnections.Contains(client))
		{
			apiConnections.Remove(client);
		}
	}
	
	// アセットバンドル用
	public static void End(AssetBundleClient client) {
		if (client == null) {
			return;
		}
		LogUtil.DebugLog(string.Format("end connect : URL {0} / status code {1} / time {2}", client.Asset.URL, client.StatusCode, UnityEngine.Time.realtimeSinceStartup));
		if (assetbundleConnections.Contains(client)) {
			assetbundleConnections.Remove(client);
		}
	}

	private static void Dispose()
	{
		if (apiConnections != null)
		{
			apiConnections.ForEach((GKHttpClient _connection) =>
			{
				if (_connection != null)
				{
					_connection.Dispose();
					_connection = null;
				}
			});
		}
		
		if( assetbundleConnections != null ) {
			assetbundleConnections.ForEach( (AssetBundleClient _connection ) => {
				if( _connection != null )  {
					_connection.Dispose();
					_connection = null;
				}
			} );
		}
	}

	/// <summary>
	/// The lists are created at declaration, so Begin and End work even before Initialize is
	/// called.
	/// </summary>
	private static List<GKHttpClient> apiConnections = new List<GKHttpClient>();

	private static List<AssetBundleClient> assetbundleConnections = new List<AssetBundleClient>();
}
