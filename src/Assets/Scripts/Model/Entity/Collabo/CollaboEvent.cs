/*
 * Adds the rule image asset codes to a collaboration event, read as a string list in
 * AfterInitialize.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;

public partial class CollaboEvent : CollaboEventBase
{
    private class ValueKey
    {
        public static readonly string RuleImageAssetCodes = "rule_image_asset_codes";
    }

    public List<string> RuleImageAssetCodes { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        RuleImageAssetCodes = dictionary.List<string>(ValueKey.RuleImageAssetCodes);
    }
}
