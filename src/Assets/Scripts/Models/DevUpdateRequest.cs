/*
 * Builds a POST to /dev/ followed by the menu name, e.g. point gives /dev/point. It sends the
 * query dictionary as given and expects a DevResponse.
 */
using System.Collections.Generic;

public class DevUpdateRequest : ServerRequest
{
	private string menu;
	private Dictionary<string, object> query;

	public DevUpdateRequest(string menu)
	{
		this.menu = menu;
		// The one-argument form sends an empty dictionary, not null.
		this.query = new Dictionary<string, object>();
	}

	public DevUpdateRequest(string menu, Dictionary<string, object> query)
	{
		this.menu = menu;
		this.query = query;
	}

	public override string RequestPath
	{
		get
		{
			return "/dev/" + menu;
		}
	}

	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return query;
	}

	public override ServerResponse CreateResponse()
	{
		return new DevResponse();
	}

	/// <summary>
	/// Public, unlike the other ValueKey classes, so outside code can use point and coin as query
	/// keys.
	/// </summary>
	public class ValueKey
	{
		public static readonly string ProducePoint = "point";
		public static readonly string Coin = "coin";
	}
}
