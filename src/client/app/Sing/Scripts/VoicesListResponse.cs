/*
 * Parses the voices, the user's voices and their pagination. The pagination is read from
 * "character_voice_pagination", and unlike the topic list, no default is created when it is
 * missing.
 */
using System.Collections;
using System.Collections.Generic;

public class VoicesListResponse : ServerResponse
{
	public List<Voice> Voices { get; private set; }
	public List<UserVoice> UserVoices { get; private set; }
	public Pagination Pagination { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		Voices = dictionary.ConvertToEntityList<Voice> (ValueKey.Voices);
		UserVoices = dictionary.ConvertToEntityList<UserVoice> (ValueKey.UserVoices);
		Pagination = dictionary.ConvertToEntity<Pagination> (ValueKey.Pagination);
	}
	
	class ValueKey
	{
		public static readonly string Voices = "voices";
		public static readonly string UserVoices = "user_voices";
		public static readonly string Pagination = "character_voice_pagination";
	}
}
