/*
 * Parses the top screen of one collaboration event. AfterInitialize reads the title, the
 * background and BGM asset codes, the character-button flag and the campaign end time. It also
 * builds a list of Banner entities from the "banners" array, and each banner reads its own fields
 * from its element. The response's properties have private setters, while Banner's are public.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CollaboEventAdamTopResponse : ServerResponse
{
    /// <summary>
    /// One banner entry, filled field by field from its own dictionary by Initialize.
    /// </summary>
    public class Banner : IEntity
    {
        /// <summary>
        /// Keys for banner fields, separate from the response-level ValueKey below even though both
        /// classes use the same name.
        /// </summary>
        protected class ValueKey
        {
            public static readonly string Description = "description";
            public static readonly string Url = "url";
            public static readonly string SpecialListId = "special_list_id";
            public static readonly string Message = "message";
            public static readonly string AssetCode = "asset_code";
        }

        public string Description
        {
            get;
            set;
        }

        public string Url
        {
            get;
            set;
        }

        public int SpecialListId
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public string AssetCode
        {
            get;
            set;
        }

        public void Initialize(IDictionary dictionary)
        {
            Description = dictionary.Value<string>(ValueKey.Description);
            Url = dictionary.Value<string>(ValueKey.Url);
            // The special list id is read as an int, unlike the other banner fields, which are
            // strings.
            SpecialListId = dictionary.Value<int>(ValueKey.SpecialListId);
            Message = dictionary.Value<string>(ValueKey.Message);
            AssetCode = dictionary.Value<string>(ValueKey.AssetCode);
        }
    }

    private class ValueKey
    {
        public static readonly string Title = "title";
        public static readonly string Banners = "banners";
        public static readonly string BackgroundAssetCode = "background_asset_code";
        public static readonly string BgmAssetCode = "bgm_asset_code";
        public static readonly string CharacterButtonAvailable = "character_button_available";
        public static readonly string CampaignEndedAt = "campaign_ended_at";
    }

    public CollaboEventAdamTopResponse()
    {
    }

    public string Title
    {
        get;
        private set;
    }

    public List<Banner> Banners
    {
        get;
        private set;
    }

    public string BackgroundAssetCode
    {
        get;
        private set;
    }

    public string BgmAssetCode
    {
        get;
        private set;
    }

    public bool CharacterButtonAvailable
    {
        get;
        private set;
    }

    public DateTime CampaignEndedAt
    {
        get;
        private set;
    }


    protected override void AfterInitialize(IDictionary dictionary)
    {
        Title = dictionary.Value<string>(ValueKey.Title);
        Banners = dictionary.ConvertToEntityList<Banner>(ValueKey.Banners);
        BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
        BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
        CharacterButtonAvailable = dictionary.Value<bool>(ValueKey.CharacterButtonAvailable);
        // The end time is converted to a DateTime by Value<DateTime>, so it depends on how that
        // helper parses the reply's value.
        CampaignEndedAt = dictionary.Value<DateTime>(ValueKey.CampaignEndedAt);
    }
}
