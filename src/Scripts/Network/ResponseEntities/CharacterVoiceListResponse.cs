/*
 * Reads one character, one page of its voices and the pagination data for that page from a server
 * response. It copies the three entries without deriving anything.
 */
using System.Collections;
using System.Collections.Generic;

public class CharacterVoiceListResponse : ServerResponse
{
	#region Property

	/// <summary> キャラクター </summary>
	public Character Character { get; private set; }

	/// <summary> キャラクターのボイス </summary>
	public List<Voice> Voices { get; private set; }

	/// <summary> キャラクターのページネーション情報 </summary>
	public Pagination Pagination { get; private set; }

	#endregion



	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
		this.Voices = dictionary.ConvertToEntityList<Voice> (ValueKey.Voices);

		this.Pagination = dictionary.ConvertToEntity<Pagination> (ValueKey.Pagination);
	}

	#region ValueKey

	class ValueKey{
		public static readonly string Character						= "character";
		public static readonly string Voices						= "voices";
		/// <summary>
		/// Pagination is read from the voice_pagination key, not from a plain pagination key.
		/// </summary>
		public static readonly string Pagination					= "voice_pagination";
	}

	#endregion
}
