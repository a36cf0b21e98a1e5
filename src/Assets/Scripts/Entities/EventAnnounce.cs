/*
 * Reads the announce's card list in AfterInitialize, while the background and BGM asset codes are
 * looked up in AssetCodeMap on every get. ValueKey holds both the dictionary key for the cards and
 * the two asset code keys.
 */
using System.Collections.Generic;
using System.Collections;
using GameKit;

public class EventAnnounce : EventAnnounceBase
{
	public List<EventAnnounceCard> EventAnnounceCards { get; private set;}
	public string BackgroundAssetCode { get { return AssetCodeMap.AssetCode (ValueKey.Background); } }
	public string BgmAssetCode { get { return AssetCodeMap.AssetCode (ValueKey.Bgm); } }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		EventAnnounceCards = dictionary.ConvertToEntityList<EventAnnounceCard> (ValueKey.EventAnnouceCards);
	}

	private class ValueKey
	{
		public static readonly string EventAnnouceCards = "event_announce_cards";
		public static readonly string Background = "background";
		public static readonly string Bgm = "bgm";
	}
}
