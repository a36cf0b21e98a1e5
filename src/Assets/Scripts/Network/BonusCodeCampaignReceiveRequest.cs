/*
 * Submits a bonus code by POST to bonus_code_campaigns/receive, sending the caller's string as-is
 * under bonus_code and producing a BonusCodeCampaignReceiveResponse.
 */
using System.Collections.Generic;

public class BonusCodeCampaignReceiveRequest : ServerRequest
{
	private string bonusCode;

	public BonusCodeCampaignReceiveRequest(string bonusCode)
	{
		// The code is stored without any check, so a null or empty string passes straight into the
		// parameter dictionary.
		this.bonusCode = bonusCode;
	}

	public override string RequestPath { get { return "bonus_code_campaigns/receive"; } }
	public override MethodType MethodType { get { return MethodType.POST; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.BonusCode, bonusCode }
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new BonusCodeCampaignReceiveResponse();
	}

	private class ValueKey
	{
		public static readonly string BonusCode = "bonus_code";
	}
}
