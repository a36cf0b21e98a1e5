using System;
using System.Collections;

namespace GameKit
{
	/// <summary>
	/// Decodes JSON text into the same shape as a server answer (objects Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;).
	/// </summary>
	public class GKJsonSerializer
	{
		public void Deserialize(string json, Action<IDictionary> completion)
		{
			var dictionary = GKHttpClient.DecodeJson(json) as IDictionary;
			if (completion != null)
			{
				completion(dictionary);
			}
		}
	}
}
