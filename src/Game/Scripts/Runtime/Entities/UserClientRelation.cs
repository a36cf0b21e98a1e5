/*
 * Holds client id, user id, user agent, remote host and version, each read as a string in
 * Initialize. The setters are private, so these values change only when Initialize runs again.
 * Unlike the entities built on a base class, it has no AfterInitialize hook.
 */
using System;
using System.Collections;
using GameKit;

public class UserClientRelation : IEntity
{
	private class ValueKey
	{
		public static readonly string ClientId = "client_id";

		public static readonly string UserId = "user_id";

		public static readonly string UserAgent = "user_agent";

		public static readonly string RemoteHost = "remote_host";

		public static readonly string Version = "version";
	}

	public string ClientId { get; private set; }

	public string UserId { get; private set; }

	public string UserAgent { get; private set; }

	public string RemoteHost { get; private set; }

	public string Version { get; private set; }

	public void Initialize(IDictionary dictionary)
	{
		ClientId = dictionary.Value<string>(ValueKey.ClientId);
		UserId = dictionary.Value<string>(ValueKey.UserId);
		UserAgent = dictionary.Value<string>(ValueKey.UserAgent);
		RemoteHost = dictionary.Value<string>(ValueKey.RemoteHost);
		Version = dictionary.Value<string>(ValueKey.Version);
	}
}
