using System;
using System.Collections;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using GameKit;

/// <summary>
/// Downloads the asset bundle of an Asset and opens it.
/// </summary>
public class AssetBundleClient : IDisposable
{
	private CancellationTokenSource cancellation;
	private bool isDisposed;

	public AssetBundleClient(Asset asset)
	{
		this.Asset = asset;
	}

	public Asset Asset { get; private set; }

	// null until the download ends, and after Dispose
	public HttpStatusCode? StatusCode { get; private set; }

	// the opened bundle, or null when the download failed
	public AssetBundle AssetBundle { get; private set; }

	/// <summary>
	/// Downloads Asset.URL; to be run as a coroutine.
	/// </summary>
	public IEnumerator Load(float timeoutSeconds)
	{
		this.cancellation = new CancellationTokenSource();
		if (timeoutSeconds > 0f)
		{
			this.cancellation.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
		}
		var url = this.Asset.URL;
		var token = this.cancellation.Token;
		var task = Task.Run(() => GKHttpClient.SendAsync(() => new HttpRequestMessage(HttpMethod.Get, url), token));
		while (!task.IsCompleted)
		{
			yield return null;
		}

		if (this.isDisposed)
		{
			yield break;
		}

		this.StatusCode = task.Result.Key;
		if (this.StatusCode == HttpStatusCode.OK)
		{
			this.AssetBundle = AssetBundle.LoadFromMemory(task.Result.Value ?? new byte[0]);
		}
	}

	/// <summary>
	/// Aborts the download.
	/// </summary>
	public void Dispose()
	{
		this.isDisposed = true;
		if (this.cancellation != null)
		{
			this.cancellation.Cancel();
		}
	}
}
