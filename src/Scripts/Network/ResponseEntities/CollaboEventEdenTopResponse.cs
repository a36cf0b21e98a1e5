/*
 * Parses the top screen of a collaboration event: a title, a list of banners, background and BGM
 * asset codes, and the campaign end time. The nested Banner type implements IEntity and fills
 * itself from one banner dictionary in Initialize. The outer AfterInitialize reads the banner list
 * through ConvertToEntityList<Banner>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CollaboEventEdenTopResponse : ServerResponse {
	#region Property

	public string Title { get; private set; }

	public List<Banner> Banners { get; private set; }

	public string BackgroundAssetCode { get; private set; }

	public string BgmAssetCode { get; private set; }

	public DateTime CampaignEndedAt{ get; private set; }
	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.Title = dictionary.Value<string> (ValueKey.Title);
		this.Banners = dictionary.ConvertToEntityList<Banner> (ValueKey.Banners);
		this.BackgroundAssetCode = dictionary.Value<string> (ValueKey.BackgroundAssetCode);
		this.BgmAssetCode = dictionary.Value<string> (ValueKey.BgmAssetCode);
		// CampaignEndedAt is a DateTime value type, so it always holds a date after this call.
		this.CampaignEndedAt = dictionary.Value<DateTime>(ValueKey.CampaignEndedAt);
	}

	/// <summary>
	/// Unlike the response's own properties, Banner has public setters, so a banner can be changed
	/// after parsing.
	/// </summary>
	public class Banner : IEntity {
		#region Property

		public string Description { get; set; }

		public string ControllerName { get; set; }

		public IDictionary<string, object> ControllerParams { get; set; }

		public string Url { get; set; }

		public string Message { get; set; }

		public string AssetCode { get; set; }
		#endregion

		public void Initialize (IDictionary dictionary)
		{
			this.Description = dictionary.Value<string> (ValueKey.Description);
			this.ControllerName = dictionary.Value<string> (ValueKey.ControllerName);
			// Kept as the nested dictionary with object values, left for the caller to read.
			this.ControllerParams = dictionary.Dictionary<object> (ValueKey.ControllerParams);
			this.Url = dictionary.Value<string> (ValueKey.Url);
			this.Message = dictionary.Value<string> (ValueKey.Message);
			this.AssetCode = dictionary.Value<string> (ValueKey.AssetCode);
		}
		#region ValueKey
		/// <summary>
		/// These keys belong to Banner and are looked up inside each banner's dictionary, not in
		/// the response's top level. Being protected, they are seen only by Banner and its
		/// subclasses.
		/// </summary>
		protected class ValueKey {
			public static readonly string Description					= "description";
			public static readonly string ControllerName				= "controller_name";
			public static readonly string ControllerParams				= "controller_params";
			public static readonly string Url							= "url";
			public static readonly string Message						= "message";
			public static readonly string AssetCode						= "asset_code";
		}
		#endregion
	}

	#region ValueKey

	class ValueKey{
		public static readonly string Title						= "title";
		public static readonly string Banners					= "banners";
		public static readonly string BackgroundAssetCode		= "background_asset_code";
		public static readonly string BgmAssetCode				= "bgm_asset_code";
		public static readonly string CampaignEndedAt			= "campaign_ended_at";
	}

	#endregion
}
