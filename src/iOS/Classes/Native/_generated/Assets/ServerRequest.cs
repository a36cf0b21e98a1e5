/*
 * Base for the request classes here: each subclass supplies a path, its parameters and a blank
 * response object. This class joins the path to AppConfig.APIBaseURL, uses GET unless a subclass
 * overrides it, and fills the response from a finished GKHttpClient.
 */
using System.Collections.Generic;
using GameKit;

public abstract class ServerRequest
{
	public abstract string RequestPath { get; }

	public string URL
	{
		get
		{
			return UrlUtil.Combine(AppConfig.APIBaseURL, RequestPath);
		}
	}

	public virtual MethodType MethodType
	{
		get
		{
			return MethodType.GET;
		}
	}

	/// <summary>
	/// Calls CreateQueryDictionary on every read, so nothing is cached between reads.
	/// </summary>
	public Dictionary<string, object> QueryDictionary
	{
		get
		{
			return CreateQueryDictionary();
		}
	}

	public abstract Dictionary<string, object> CreateQueryDictionary();

	public abstract ServerResponse CreateResponse();

	/// <summary>
	/// Sets the status code first and skips Initialize when the client has no response body, so a
	/// failed call still returns a response with its status set.
	/// </summary>
	public ServerResponse CreateResponseAndInitialize(GKHttpClient client)
	{
		ServerResponse serverResponse = CreateResponse();
		serverResponse.AppStatusCode = AppStatus.ConvertFromHttpStatusCode(client.StatusCode);
		object response = client.Response;
		if (response != null)
		{
			serverResponse.Initialize(response);
		}
		return serverResponse;
	}
}
