/*
 * Parses the selectable units and lists each unit's logo texture asset code in LazyAssetCodes, in
 * unit order.
 */
using System.Collections;
using System.Collections.Generic;

using GameKit;

public class TutorialSelectUnitsResponse : ServerResponse
{
	public List<Unit> Units { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		Units = dictionary.ConvertToEntityList<Unit> (ValueKey.Units);

		var assetCodes = new List<string> ();
		Units.ForEach (_unit => assetCodes.Add(_unit.UnitLogoTextureAssetCode));

		LazyAssetCodes = assetCodes;
	}

	class ValueKey
	{
		public static readonly string Units = "units";
	}
}
