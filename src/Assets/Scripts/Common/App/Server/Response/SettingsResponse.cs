/*
 * Parses the settings screen reply into the character, costume, in-review and Twitter-button flags
 * and the voice list, all read in AfterInitialize after the base fields.
 */
using System.Collections.Generic;
using GameKit;


public class SettingsResponse : ServerResponse
{
	public SettingsResponse()
	{

	}

	public Character Character { get; set; }

	public Costume Costume { get; set; }


	/// <summary>
	/// Unlike Voices, Character, Costume and both flags have public setters, so other code can
	/// overwrite them after parsing.
	/// </summary>
	public bool InReview { get; set; }
	
	public bool ShownTwitterButton { get; set; }
	
	public List<Voice> Voices { get; private set; }


	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		this.Character = dictionary.ConvertToEntity<Character>(ValueKey.Character);
		this.Costume = dictionary.ConvertToEntity<Costume>(ValueKey.Costume);
		this.InReview = dictionary.Value<bool>(ValueKey.InReview);
		this.ShownTwitterButton = dictionary.Value<bool>(ValueKey.ShownTwitterButton);
		this.Voices = dictionary.ConvertToEntityList<Voice>(ValueKey.Voices);
	}
	
	private class ValueKey {
		public static readonly string Character = "character";
		public static readonly string Costume = "costume";
		public static readonly string InReview = "in_review";
		public static readonly string ShownTwitterButton = "shown_twitter_button";
		public static readonly string Voices = "voices";
	}
}
