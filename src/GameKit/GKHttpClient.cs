/*
 * Sends one HTTP GET or POST per call through a process-wide HttpClient on a worker task, and
 * reports back on Unity's frame loop. GET and POST first turn the parameter dictionary into
 * name/value pairs. Send then starts SendAsync on the thread pool and hands the task to a
 * coroutine that polls it every frame. When the task finishes, the coroutine stores StatusCode and
 * the decoded Response on this instance and then calls the completion, unless Dispose ran first.
 * Timeouts and transport failures come back as status codes with a null Response instead of
 * exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameKit
{
	/// <summary>
	/// Sends a GET or POST request, decodes the JSON answer into Response and calls the completion on the frame loop.
	/// </summary>
	public class GKHttpClient : IDisposable
	{
		/// <summary>
		/// Shared by every instance. Its own timeout is infinite, so only the per-request
		/// CancellationTokenSource ends a slow request.
		/// </summary>
		private static readonly HttpClient httpClient = new HttpClient() { Timeout = Timeout.InfiniteTimeSpan };

		/// <summary>
		/// Created anew by each Send, and cancelled by its timeout or by Dispose.
		/// </summary>
		private CancellationTokenSource cancellation;
		/// <summary>
		/// Read by the coroutine once the task completes, so a disposed client never updates its
		/// properties or calls its completion.
		/// </summary>
		private bool isDisposed;

		public string URL { get; private set; }

		public HttpStatusCode? StatusCode { get; private set; }

		public object Response { get; private set; }

		public void GET(string url, Dictionary<string, object> parameters, Action<GKHttpClient> completion, float timeoutSeconds)
		{
			this.URL = url;
			// Example: {"id": 5, "name": "a b"} gives "id=5&name=a%20b", with pairs in the
			// dictionary's enumeration order.
			var query = string.Join("&", CreateParameterPairs(parameters).Select(_pair => Uri.EscapeDataString(_pair.Key) + "=" + Uri.EscapeDataString(_pair.Value)));
			// An empty query leaves the URL as it is. Otherwise the query is joined with "&" if
			// the URL already contains "?", and with "?" if not.
			var requestUrl = string.IsNullOrEmpty(query) ? url : url + (url.Contains("?") ? "&" : "?") + query;
			// The message is built inside SendAsync, which also disposes it.
			Send(() => new HttpRequestMessage(HttpMethod.Get, requestUrl), completion, timeoutSeconds);
		}

		public void POST(string url, Dictionary<string, object> parameters, Action<GKHttpClient> completion, float timeoutSeconds)
		{
			this.URL = url;
			var pairs = CreateParameterPairs(parameters);
			// Parameters travel in the body as form-urlencoded content. The pairs are computed
			// now, on the caller's thread.
			Send(() => new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(pairs) }, completion, timeoutSeconds);
		}

		/// <summary>
		/// Aborts the request; its completion is not called any more.
		/// </summary>
		public void Dispose()
		{
			this.isDisposed = true;
			if (this.cancellation != null)
			{
				this.cancellation.Cancel();
			}
		}

		private void Send(Func<HttpRequestMessage> createMessage, Action<GKHttpClient> completion, float timeoutSeconds)
		{
			this.cancellation = new CancellationTokenSource();
			// A timeout of zero or less means no deadline; for example, 2.5 cancels the token
			// after 2500 ms.
			if (timeoutSeconds > 0f)
			{
				this.cancellation.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
			}
			var token = this.cancellation.Token;
			// Task.Run keeps the network I/O off the main thread, and WaitForCompletion brings the
			// result back to it.
			var task = Task.Run(() => SendAsync(createMessage, token));
			GKCoroutineHost.Run(WaitForCompletion(task, completion));
		}

		private IEnumerator WaitForCompletion(Task<KeyValuePair<HttpStatusCode, byte[]>> task, Action<GKHttpClient> completion)
		{
			// Polls once per frame, so the property writes and the completion happen on the main
			// thread.
			while (!task.IsCompleted)
			{
				yield return null;
			}

			if (this.isDisposed)
			{
				yield break;
			}

			// SendAsync catches its own exceptions, so reading Result here does not throw.
			this.StatusCode = task.Result.Key;
			// A missing or empty body, whitespace, or text the parser rejects all give a null
			// Response.
			this.Response = DecodeJson(DecodeText(task.Result.Value));

			if (completion != null)
			{
				completion(this);
			}
		}

		/// <summary>
		/// Runs off the frame loop: returns the HTTP status and the body, a timeout as RequestTimeout and a transport failure as ServiceUnavailable.
		/// </summary>
		internal static async Task<KeyValuePair<HttpStatusCode, byte[]>> SendAsync(Func<HttpRequestMessage> createMessage, CancellationToken token)
		{
			try
			{
				using (var message = createMessage())
				using (var response = await httpClient.SendAsync(message, token).ConfigureAwait(false))
				{
					// The same token covers reading the body, so the timeout also bounds a slow
					// download.
					var body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
					return new KeyValuePair<HttpStatusCode, byte[]>(response.StatusCode, body);
				}
			}
			catch (OperationCanceledException)
			{
				// Both the timeout and Dispose arrive here as 408 with a null body.
				return new KeyValuePair<HttpStatusCode, byte[]>(HttpStatusCode.RequestTimeout, null);
			}
			catch (Exception)
			{
				// Any other failure, including one thrown while building the message, becomes 503
				// with a null body.
				return new KeyValuePair<HttpStatusCode, byte[]>(HttpStatusCode.ServiceUnavailable, null);
			}
		}

		internal static object DecodeJson(string json)
		{
			if (string.IsNullOrWhiteSpace(json))
			{
				return null;
			}
			try
			{
				return MiniJSON.Json.Deserialize(json);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static string DecodeText(byte[] body)
		{
			if (body == null || body.Length == 0)
			{
				return null;
			}
			// Encoding.UTF8.GetString keeps a leading byte order mark as U+FEFF, so it is trimmed
			// before the text reaches the JSON parser.
			return Encoding.UTF8.GetString(body).TrimStart('\uFEFF');
		}

		/// <summary>
		/// Parameters as name/value pairs: values written invariantly, a key ending in "[]" once per element of its list.
		/// </summary>
		private static List<KeyValuePair<string, string>> CreateParameterPairs(Dictionary<string, object> parameters)
		{
			var pairs = new List<KeyValuePair<string, string>>();
			if (parameters == null)
			{
				return pairs;
			}
			foreach (var pair in parameters)
			{
				var values = pair.Value as IEnumerable;
				// A string is excluded because it is itself IEnumerable. For "ids[]" holding [1,
				// 2], this sends ids[]=1 and ids[]=2. A list under a key without "[]" is sent as
				// one value through ToString.
				if (pair.Key.EndsWith("[]") && values != null && !(pair.Value is string))
				{
					foreach (var value in values)
					{
						pairs.Add(new KeyValuePair<string, string>(pair.Key, ToParameterString(value)));
					}
				}
				else
				{
					pairs.Add(new KeyValuePair<string, string>(pair.Key, ToParameterString(pair.Value)));
				}
			}
			return pairs;
		}

		private static string ToParameterString(object value)
		{
			if (value == null)
			{
				// Null becomes an empty value, so the key is still sent.
				return string.Empty;
			}
			if (value is bool)
			{
				// Lower case, unlike bool.ToString, which gives "True" or "False".
				return (bool)value ? "true" : "false";
			}
			if (value is Enum)
			{
				// Enums are sent as their numeric value; for example, a member equal to 3 becomes
				// "3".
				return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
			}
			var formattable = value as IFormattable;
			if (formattable != null)
			{
				// Numbers and dates use the invariant culture, so 1.5 is sent as "1.5" even where
				// the decimal separator is a comma.
				return formattable.ToString(null, CultureInfo.InvariantCulture);
			}
			return value.ToString();
		}
	}
}
