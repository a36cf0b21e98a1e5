using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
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
		/// <summary>
		/// One folder per test run, with a subfolder per test class, so saved data is shared by the
		/// tests of one class but not between classes. The setting is process-wide, which is one
		/// reason parallel tests are turned off for the assembly.
		/// </summary>
		static readonly string runFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		protected EngineTest()
		{
			// The folder is set before the engine is reset, so the reset engine starts on this
			// class's folder.
			Environment.SetEnvironmentVariable(Application.DataDirVariable, Path.Combine(runFolder, GetType().Name));
			EngineLoop.Reset();
		}

		/// <summary>Runs frames until the condition holds; fails after the frame limit.</summary>
		protected static void RunUntil(Func<bool> condition, int maxFrames = 300)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				// The condition is checked before each frame, so a condition that already holds
				// costs no frame.
				if (condition())
					return;
				EngineLoop.Step();
				Thread.Sleep(1);
			}
			// Checked once more after the last frame, so the result of the final frame still
			// counts.
			Assert.True(condition(), "condition not met within " + maxFrames + " frames");
		}

		/// <summary>Sends the request through ServerCommunicator.Load and runs frames until its completion is called.</summary>
		protected static ServerResponse Load(ServerRequest request)
		{
			ServerResponse response = null;
			// A completion called with null counts as not called, and the wait then fails at the
			// frame limit.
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
			// While the object is inactive, its components do not start. The private field is set
			// first, and they start only when the object is activated below.
			app.SetActive(false);
			var application = app.AddComponent<GKApplication>();
			// The field is found by name, so renaming it makes GetField return null and this line
			// throw.
			typeof(GKApplication).GetField("rootGameObject", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(application, uiRoot);
			var activator = app.AddComponent<PrefabControllerActivator>();
			app.AddComponent<AppApplication>();
			app.SetActive(true);
			// Lets the new components run their first frames before the activator is handed out.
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
		/// <summary>
		/// A fixed port: only one JsonServer can listen at a time, so each one must be disposed
		/// before the next is made.
		/// </summary>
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
				// The next request is accepted before this one is answered. After Close,
				// EndGetContext throws, and that ends the loop.
				listener.BeginGetContext(OnContext, null);
			}
			catch (Exception)
			{
				return;
			}
			// Only the last request received is kept. These are written on the listener's thread
			// without a lock.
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

	/// <summary>
	/// The program as a user runs it: the server stand-in on a data folder (a copy when one answer is changed) and the
	/// Player with a fresh data folder; commands go to the Player's standard input, the screen comes from its standard
	/// output. Dispose ends both processes.
	/// </summary>
	public sealed class GameRun : IDisposable
	{
		/// <summary>
		/// Walks up from the test binaries to the folder holding Game.slnx. If there is none, the
		/// type fails to initialize.
		/// </summary>
		public static readonly string Root = FindRoot(AppContext.BaseDirectory);
		public static readonly string ReturningUser = Path.Combine(Root, "stubs", "GameServer", "data");
		public static readonly string NewUser = Path.Combine(Root, "stubs", "GameServer", "data-newuser");

		readonly string temp = Path.Combine(Path.GetTempPath(), "game-run-" + Guid.NewGuid().ToString("N"));
		readonly BlockingCollection<string> output = new BlockingCollection<string>();
		readonly StringBuilder serverLog = new StringBuilder(), playerErrors = new StringBuilder();
		readonly Process server, player;

		/// <summary>Starts both on the data folder; with an answer file and a change, on a copy where that answer is changed.</summary>
		/// <param name="playerArgs">the Player's arguments: a development scene</param>
		public GameRun(string data = null, string answer = null, Action<JsonObject> change = null, params string[] playerArgs)
		{
			try
			{
				// With an answer file, a change is required, because CopyWithAnswer calls it
				// unconditionally.
				data = answer == null ? data ?? ReturningUser : CopyWithAnswer(data ?? ReturningUser, answer, change);
				server = Start("stubs/GameServer/bin/Debug/net10.0/GameServer.dll", null, "--port", "18080", "--data", data);
				server.ErrorDataReceived += (_, e) => { lock (serverLog) serverLog.AppendLine(e.Data); };
				server.BeginErrorReadLine();
				// Waits for the server's ready line, 30 seconds per line. A null line means the
				// server ended first.
				for (string line = ""; !line.StartsWith("listening on"); )
				{
					var read = server.StandardOutput.ReadLineAsync();
					Assert.True(read.Wait(TimeSpan.FromSeconds(30)) && read.Result != null, "the server did not start: " + ServerLog);
					line = read.Result;
				}
				// The Player's data folder lies under temp, so each run starts empty and Dispose
				// removes it.
				player = Start("Player/bin/Debug/net10.0/Player.dll", Path.Combine(temp, "player"), playerArgs);
				// At the end of the stream, e.Data is null. Next then returns null, which Show and
				// Exit read as the Player having ended.
				player.OutputDataReceived += (_, e) => output.Add(e.Data);
				player.ErrorDataReceived += (_, e) => { lock (playerErrors) playerErrors.AppendLine(e.Data); };
				player.BeginOutputReadLine();
				player.BeginErrorReadLine();
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		string CopyWithAnswer(string data, string answer, Action<JsonObject> change)
		{
			// The copy is under this run's temp folder, so File.Copy never meets an existing file.
			string copy = Path.Combine(temp, "data");
			foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(copy, Path.GetRelativePath(data, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			JsonObject json = Answer(answer, copy).AsObject();
			change(json);
			File.WriteAllText(Path.Combine(copy, answer), json.ToJsonString());
			return copy;
		}

		// what the server received and answered, a line a request
		public string ServerLog { get { lock (serverLog) return serverLog.ToString(); } }

		/// <summary>An answer file of a data folder (the returning user's by default).</summary>
		public static JsonNode Answer(string file, string data = null)
		{
			return JsonNode.Parse(File.ReadAllText(Path.Combine(data ?? ReturningUser, file)));
		}

		/// <summary>A text of the game's language texts (the English ones by default).</summary>
		public static string Text(string key, string dictionary = "BoysLanguageDictionary.json")
		{
			return (string)Answer(dictionary, Path.Combine(Root, "src", "Resources", "Languages"))[key];
		}

		public void Send(params string[] commands)
		{
			foreach (string command in commands)
				player.StandardInput.WriteLine(command);
			player.StandardInput.Flush();
		}

		/// <summary>Sends the commands, then show: the screen printed. Fails on a wait that timed out or a tap that found nothing.</summary>
		public string Show(params string[] commands)
		{
			Send(commands);
			Send("show");
			var screen = new StringBuilder();
			// The Player prints "--- screen ---", the "UI Root/" lines, then "--- end ---". Any
			// other line, such as an error from a command, fails the test.
			for (string line = Next(); line != "--- end ---"; line = Next())
			{
				if (line == null || line != "--- screen ---" && !line.StartsWith("UI Root/"))
					Assert.Fail("the Player answered: " + (line ?? "(it ended)") + "\n" + screen + Errors);
				if (line.StartsWith("UI Root/"))
					screen.AppendLine(line);
			}
			return screen.ToString();
		}

		/// <summary>Shows the screen every half second until it holds the text.</summary>
		public string ShowUntil(string text, double seconds = 30)
		{
			string screen = "";
			// The time limit is checked between rounds, so the wait can run one round past it.
			for (var clock = Stopwatch.StartNew(); clock.Elapsed.TotalSeconds < seconds; )
			{
				screen = Show("wait 0.5");
				if (screen.Contains(text))
					return screen;
			}
			Assert.Fail("the screen never showed " + text + ":\n" + screen + Errors);
			return null;
		}

		/// <summary>Waits for the Player to end; the lines it printed last.</summary>
		public string Exit()
		{
			Assert.True(player.WaitForExit(30000), "the Player did not end" + Errors);
			var lines = new StringBuilder();
			for (string line = Next(); line != null; line = Next())
				lines.AppendLine(line);
			return lines.ToString();
		}

		string Next()
		{
			string line;
			// Every line is waited for up to 60 seconds.
			Assert.True(output.TryTake(out line, TimeSpan.FromSeconds(60)), "the Player printed nothing" + Errors);
			return line;
		}

		string Errors { get { lock (playerErrors) return "\nstandard error:\n" + playerErrors; } }

		Process Start(string dll, string dataDir, params string[] args)
		{
			var info = new ProcessStartInfo("dotnet") { WorkingDirectory = Root, UseShellExecute = false,
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
			// Runs the Debug build, so the server and the Player must be built before the tests.
			info.ArgumentList.Add(Path.Combine(Root, dll));
			foreach (string arg in args)
				info.ArgumentList.Add(arg);
			if (dataDir != null)
			{
				Directory.CreateDirectory(dataDir);
				info.Environment[Application.DataDirVariable] = dataDir;
			}
			return Process.Start(info);
		}

		static string FindRoot(string folder)
		{
			while (!File.Exists(Path.Combine(folder, "Game.slnx")))
				folder = Path.GetDirectoryName(folder) ?? throw new InvalidOperationException("no Game.slnx above the tests");
			return folder;
		}

		public void Dispose()
		{
			// Also called from the constructor's catch, when one or both processes may still be
			// null. Kill(true) ends child processes too. Errors from an already ended process are
			// ignored.
			foreach (Process process in new[] { player, server })
			{
				if (process == null)
					continue;
				try { process.Kill(true); process.WaitForExit(5000); } catch (SystemException) { }
				process.Dispose();
			}
			// Files still held open can block the delete. That is ignored, and the folder is left
			// behind.
			try { Directory.Delete(temp, true); } catch (IOException) { }
		}
	}
}
