/*
 * Parses the detail reply for a Drefes event. It holds the event, the player's record, rule image
 * asset codes, a user notice and whether a ranking bonus can be received. AfterInitialize fills
 * all five from their keys.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesEventDetailResponse
public class DrefesEventDetailResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string RuleImageAssetCodes = "rule_image_asset_codes";
        public static readonly string UserNotice = "user_notice";
        public static readonly string IsRankingBonusReceivable = "is_ranking_bonus_receivable";
    }

    /// <summary>
    /// IsRankingBonusReceivable is a public field, not a property, so any code holding the response
    /// can overwrite it after AfterInitialize sets it.
    /// </summary>
    public bool IsRankingBonusReceivable;

    public DrefesEventDetailResponse() { }

    public DrefesEvent DrefesEvent { get; private set; }
    public DrefesEventUser DrefesEventUser { get; private set; }
    public List<string> RuleImageAssetCodes { get; private set; }
    /// <summary>
    /// UserNotice has a public setter, unlike the other properties, so outside code can replace the
    /// notice after parsing.
    /// </summary>
    public UserNotice UserNotice { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        RuleImageAssetCodes = dictionary.List<string>(ValueKey.RuleImageAssetCodes);
        UserNotice = dictionary.ConvertToEntity<UserNotice>(ValueKey.UserNotice);
        IsRankingBonusReceivable = dictionary.Value<bool>(ValueKey.IsRankingBonusReceivable);
    }
}
