/*
 * Holds the outcome of redeeming a bonus code: the granted presents from "user_presents", a
 * campaign title and a failure message. Each value is read directly from its key, and nothing is
 * derived.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class BonusCodeCampaignReceiveResponse : ServerResponse
{
    public List<Present> UserPresents { get; private set; }
    public string CampaignTitle { get; private set; }
    public string FailedMessage { get; private set; }

    class ValueKey
    {
        public static readonly string UserPresents = "user_presents";
        public static readonly string CampaignTitle = "campaign_title";
        public static readonly string FailedMessage = "failed_message";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UserPresents = dictionary.ConvertToEntityList<Present>(ValueKey.UserPresents);
        CampaignTitle = dictionary.Value<string>(ValueKey.CampaignTitle);
        FailedMessage = dictionary.Value<string>(ValueKey.FailedMessage);
    }
}
