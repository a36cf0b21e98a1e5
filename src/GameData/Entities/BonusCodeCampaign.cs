/*
 * Uses the base campaign record as is; its post-initialization hook reads no extra fields.
 */
using System.Collections;

public class BonusCodeCampaign : BonusCodeCampaignBase
{
    protected override void AfterInitialize(IDictionary dictionary)
    {
    }
}
