/*
 * Reads both the Twitter account entity and the authorization URL string. It uses the same keys
 * that the connect and disconnect responses each read alone.
 */
using System.Collections;

using GameKit;

public class TwitterAccountShowWithPrepareAuthorizationResponse : ServerResponse
{
	public TwitterAccount TwitterAccount { get; private set; }

	public string AuthorizationUrl { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		TwitterAccount = dictionary.ConvertToEntity<TwitterAccount> (ValueKey.TwitterAccount);
		AuthorizationUrl = dictionary.Value<string> (ValueKey.AuthorizationUrl);
	}
	
	class ValueKey
	{
		public static readonly string TwitterAccount = "twitter_account";
		public static readonly string AuthorizationUrl = "authorization_url";
	}
}
