/*
 * Reads only the authorization URL string, as a plain value, from the payload's
 * "authorization_url" entry.
 */
using System.Collections;

using GameKit;

public class TwitterAccountDisconnectWithPrepareAuthorizationResponse : ServerResponse
{
	public string AuthorizationUrl { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		AuthorizationUrl = dictionary.Value<string> (ValueKey.AuthorizationUrl);
	}
	
	class ValueKey
	{
		public static readonly string AuthorizationUrl = "authorization_url";
	}
}
