/*
 * Reads the connected Twitter account entity from the payload's "twitter_account" entry.
 */
using System.Collections;

public class TwitterAccountConnectResponse : ServerResponse
{
	public TwitterAccount TwitterAccount { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		TwitterAccount = dictionary.ConvertToEntity<TwitterAccount> (ValueKey.TwitterAccount);
	}
	
	class ValueKey
	{
		public static readonly string TwitterAccount = "twitter_account";
	}
}
