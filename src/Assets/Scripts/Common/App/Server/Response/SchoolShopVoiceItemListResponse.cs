/*
 * Builds the school shop voice item listing. It parses the items and characters, indexes
 * characters by id and reads the bought-items map. The unit icon texture code of each distinct
 * character is queued in LazyAssetCodes instead of being loaded with the reply.
 */
using System.Collections.Generic;


public class SchoolShopVoiceItemListResponse : ServerResponse
{
	public List<SchoolShopItem> SchoolShopItems { get; private set; }

	public Dictionary<int, Character> Characters { get; private set; }
	
	public BoughtItemsMap BoughtItemsMap { get; private set; }

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		// NOTE: バンドル化による効率化
		var assetCodes = new List<string>();

		this.SchoolShopItems = dictionary.ConvertToEntityList<SchoolShopItem>(ValueKey.SchoolShopItems);

		var characters = dictionary.ConvertToEntityList<Character>(ValueKey.Characters);
		this.Characters = new Dictionary<int, Character>();

		// The first character for an id wins, and a repeated id neither replaces the entry nor
		// queues its icon code a second time.
		foreach (var _character in characters)
		{
			if (!this.Characters.ContainsKey(_character.Id))
			{
				assetCodes.Add(_character.CharacterUnitIconTextureAssetCode);
				this.Characters.Add(_character.Id, _character);
			}
		}

		this.BoughtItemsMap = dictionary.ConvertToEntity<BoughtItemsMap>(ValueKey.BoughtItemsMap);

		this.LazyAssetCodes = assetCodes;
	}
	
	private class ValueKey {
		public static readonly string SchoolShopItems = "school_shop_items";
		public static readonly string Characters = "characters";
		public static readonly string BoughtItemsMap = "bought_items_map";
	}
}
