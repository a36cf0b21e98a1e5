/*
 * Builds a gacha's detail text in one label: a rate section from the gacha's rarity ratio map,
 * then a list of its cards. Each of the three setters rebuilds the text, and nothing is drawn
 * until the gacha, the cards and the pickup cards are all set.
 */
using System.Text;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class GachaDetailViewModel : EntityViewModel
{
	[SerializeField]
	private UILabel detailLabel;
	
	private Gacha gacha;
	public Gacha Gacha {
		get {
			return gacha;
		}
		set {
			gacha = value;
			BindDataToView();
		}
	}
	
	private List<Card> cards;
	public List<Card> Cards {
		get {
			return cards;
		}
		set {
			cards = value;
			BindDataToView();
		}
	}
	
	private List<Card> pickupCards;
	public List<Card> PickupCards {
		get {
			return pickupCards;
		}
		set {
			pickupCards = value;
			BindDataToView();
		}
	}
		
	protected override void BindDataToView ()
	{
		if (gacha == null || cards == null || pickupCards == null)
		{
			return;
		}
		
		var stringBuilder = new StringBuilder();
		stringBuilder.AppendLine("[E74549]【提供確率】[383838]");
		
		foreach (var ratio in gacha.RareTypeIdRatioMap)
		{
			// E.g. a key whose int is 5 with ratio 10 gives ★5, then the key's own text padded to
			// three places in brackets, then " 10 %".
			stringBuilder.AppendFormat("★{0} ({1,3}) ... {2,3} %\n", (int)ratio.Key, ratio.Key, ratio.Value);
		}
		
		stringBuilder.AppendLine();
		stringBuilder.AppendLine("[E74549]【出現カード一覧】[383838]");
		
		foreach (Card card in cards)
		{
			stringBuilder.AppendFormat("★{0} {1}\n", (int)card.RareTypeId, card.FullName);
		}
		
		detailLabel.SetText(stringBuilder.ToString());
	}
}
