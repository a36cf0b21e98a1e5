/*
 * Parses one unit's detail together with a units list and a characters list, and collects the
 * texture asset codes to be loaded lazily. Listed units are indexed by Id in UnitMap.
 */
using System.Collections;
using System.Collections.Generic;

using GameKit;

public class UnitDetailResponse : ServerResponse
{
	public Unit Unit { get; private set; }
	public Dictionary<int, UnitForList> UnitMap { get; private set; }
	public List<CharacterForList> Characters { get; private set; }
	public string BackgroundTextureAssetCode { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		Unit = dictionary.ConvertToEntity<Unit> (ValueKey.Unit);

		// Dictionary.Add throws if the units list repeats an Id.
		UnitMap = new Dictionary<int, UnitForList> ();
		Characters = dictionary.ConvertToEntityList<CharacterForList> (ValueKey.Characters);
		BackgroundTextureAssetCode = dictionary.Value<string> (ValueKey.BackgroundTextureAssetCode);

		//
		// Build Lazy Asset
		//
		var assetCodes = new List<string> ();
		// The order in LazyAssetCodes is the main unit's two detail textures, then each listed
		// unit's logo, then each character's unit icon. The background asset code is stored but
		// not added to this list.
		assetCodes.Add (Unit.UnitFullDetailTextureAssetCode);
		assetCodes.Add (Unit.UnitLogoDetailTextureAssetCode);

		var units = dictionary.ConvertToEntityList<UnitForList> (ValueKey.Units);
		units.ForEach (_unit => {
			UnitMap.Add(_unit.Id, _unit);
			assetCodes.Add(_unit.UnitLogoDetailTextureAssetCode);
		});

		Characters.ForEach (_character => assetCodes.Add(_character.CharacterUnitIconTextureAssetCode));

		LazyAssetCodes = assetCodes;
	}

	class ValueKey
	{
		public static readonly string Unit = "unit";
		public static readonly string Units = "units";
		public static readonly string Characters = "characters";
		public static readonly string BackgroundTextureAssetCode = "background_texture_asset_code";
	}
}
