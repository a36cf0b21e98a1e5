using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using GameKit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Base of the in-process tests: a clean engine per test and a fresh data folder (PlayerPrefs) per test class.
	/// </summary>
	public abstract class EngineTest
	{
		static readonly string runFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		protected EngineTest()
		{
			Environment.SetEnvironmentVariable(Application.DataDirVariable, Path.Combine(runFolder, GetType().Name));
			EngineLoop.Reset();
		}

		/// <summary>Runs frames until the condition holds; fails after the frame limit.</summary>
		protected static void RunUntil(Func<bool> condition, int maxFrames = 300)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition())
					return;
				EngineLoop.Step();
				Thread.Sleep(1);
			}
			Assert.True(condition(), "condition not met within " + maxFrames + " frames");
		}

		/// <summary>Sends the request through ServerCommunicator.Load and runs frames until its completion is called.</summary>
		protected static ServerResponse Load(ServerRequest request)
		{
			ServerResponse response = null;
			ServerCommunicator.Load(request, _response => response = _response);
			RunUntil(() => response != null);
			return response;
		}

		protected static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				EngineLoop.Step();
		}

		/// <summary>The start scene as the Player builds it: UI root, then GKApplication, the activator and AppApplication.</summary>
		protected static PrefabControllerActivator BuildStartScene()
		{
			var uiRoot = new GameObject("UI Root");
			uiRoot.AddComponent<UIRoot>();
			var app = new GameObject("Application");
			app.SetActive(false);
			var application = app.AddComponent<GKApplication>();
			typeof(GKApplication).GetField("rootGameObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(application, uiRoot);
			var activator = app.AddComponent<PrefabControllerActivator>();
			app.AddComponent<AppApplication>();
			app.SetActive(true);
			RunFrames(3);
			return activator;
		}
	}

	/// <summary>
	/// The game server on the address of the settings (AppConfig): answers each request with the status and JSON it holds
	/// and records what it received.
	/// </summary>
	public sealed class JsonServer : IDisposable
	{
		public const string Prefix = "http://127.0.0.1:18080/";

		readonly HttpListener listener = new HttpListener();
		readonly int status;
		readonly string body;

		public JsonServer(string body, int status = 200)
		{
			this.body = body;
			this.status = status;
			listener.Prefixes.Add(Prefix);
			listener.Start();
			listener.BeginGetContext(OnContext, null);
		}

		public string Method { get; private set; }
		public string Path { get; private set; }
		public System.Collections.Specialized.NameValueCollection Query { get; private set; }

		void OnContext(IAsyncResult result)
		{
			HttpListenerContext context;
			try
			{
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnContext, null);
			}
			catch (Exception)
			{
				return;
			}
			Method = context.Request.HttpMethod;
			Path = context.Request.Url.AbsolutePath;
			Query = context.Request.QueryString;
			byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
