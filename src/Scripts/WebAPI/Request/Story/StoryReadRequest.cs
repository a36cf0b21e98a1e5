/*
 * Fetches /stories/{id}/read for one story, sending the without-voice flag, and parses the reply
 * as a StoryReadResponse.
 */
using System.Collections.Generic;

public class StoryReadRequest : ServerRequest 
{
	private int id;
	private bool isWithoutVoice;

	public StoryReadRequest(int id, bool isWithoutVoice)
	{
		this.id = id;
		this.isWithoutVoice = isWithoutVoice;
	}

	/// <summary>
	/// The id goes in the path, so id 7 gives "/stories/7/read".
	/// </summary>
	public override string RequestPath { get { return string.Format("/stories/{0}/read", id.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// The flag is always sent, as a boxed bool rather than text.
		return new Dictionary<string, object>() { { ValueKey.WithoutVoice, isWithoutVoice} };
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryReadResponse();
	}

	private class ValueKey
	{
		public static readonly string WithoutVoice = "without_voice";
	}
}
