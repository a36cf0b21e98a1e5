/*
 * Reads one string, stored under the key right_ss_asset_code, into RightSsAssetCode; because the
 * setter is private, only AfterInitialize sets it.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaChangePartnerResponse : ServerResponse
{
	public string RightSsAssetCode { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.RightSsAssetCode = dictionary.Value<string>(ValueKey.RightSsAssetCode);
	}

	private class ValueKey
	{
		public static readonly string RightSsAssetCode = "right_ss_asset_code";
	}
}
