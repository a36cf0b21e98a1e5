	/*
	 * Turns a server reply into chapter, user-chapter and unit lists, then derives lookup maps and
	 * a list of texture asset codes from them. AfterInitialize reads the three lists first,
	 * because the two ForEach passes walk them to fill UserChapterMap, UnitMap and a shared
	 * assetCodes list. The asset codes are handed to the base class through LazyAssetCodes once
	 * both passes are done. Filtering tag groups and tags are then keyed by FilteringUtil and
	 * merged into a nested map, which needs the two simpler maps to exist first.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class StoryChapterEventAndGachaListResponse : ServerResponse
	{
        #region Keys
		/// <summary>
		/// Key names looked up in the reply dictionary; each must match the server's field name
		/// exactly.
		/// </summary>
		private class ValueKey
		{
			public static readonly string Chapters = "chapters";
			public static readonly string UserChapters = "user_chapters";
			public static readonly string Units = "units";
            public static readonly string FilteringTextTagGroups = "filtering_text_tag_groups";
            public static readonly string FilteringTextTags = "filtering_text_tags";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public List<Chapter> Chapters { get; private set; }

        public List<UserChapter> UserChapters { get; private set; }

        /// <summary>
        /// Holds one entry per chapter in Chapters. The value is the matching user chapter, or the
        /// default value when no user chapter has that chapter's Id.
        /// </summary>
        public Dictionary<Chapter, UserChapter> UserChapterMap { get; private set; }

        public List<Unit> Units { get; private set; }

        public Dictionary<int, Unit> UnitMap { get; private set; }

        public Dictionary<int, FilteringTextTagGroup> FilteringTextTagGroupMap { get; private set; }

        public Dictionary<int, FilteringTextTag> FilteringTextTagMap { get; private set; }

        /// <summary>
        /// A two-level map built by FilteringUtil from the group map and the tag map, so it is only
        /// valid after both are filled.
        /// </summary>
        public Dictionary<int, Dictionary<int, FilteringTextTag>> FilteringTextTagsMap { get; private set; }
		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Chapters = dictionary.ConvertToEntityList<Chapter>(ValueKey.Chapters);
            UserChapters = dictionary.ConvertToEntityList<UserChapter>(ValueKey.UserChapters);
            Units = dictionary.ConvertToEntityList<Unit>(ValueKey.Units);

            this.UserChapterMap = new Dictionary<Chapter, UserChapter>();
            var assetCodes = new List<string>();
            Chapters.ForEach(_chapter =>
            {
                // Find returns the first match only, so a later user chapter with the same
                // ChapterId is ignored.
                var userChapter = UserChapters.Find(_userChapter => _userChapter.ChapterId == _chapter.Id);
                // Add throws if the same key is already present, so a repeated chapter in the
                // reply fails the whole parse.
                UserChapterMap.Add(_chapter, userChapter);

                ///需要读取的资源存入List
                if (!string.IsNullOrEmpty(_chapter.BannerTextureAssetCode))
                {
                    // Null or empty codes are skipped, so a chapter adds zero to three codes; for
                    // example, banner and logo set with an empty background adds two.
                    assetCodes.Add(_chapter.BannerTextureAssetCode);
                }
                if (!string.IsNullOrEmpty(_chapter.BackgroundTextureAssetCode))
                {
                    assetCodes.Add(_chapter.BackgroundTextureAssetCode);
                }
                if (!string.IsNullOrEmpty(_chapter.LogoTextureAssetCode))
                {
                    assetCodes.Add(_chapter.LogoTextureAssetCode);
                }
            });

            this.UnitMap = new Dictionary<int, Unit>();
            Units.ForEach(_unit =>
            {
                // Add throws on a repeated unit Id. Each unit adds two codes, so three units add
                // six.
                UnitMap.Add(_unit.Id, _unit);

                ///需要读取的资源存入List
                assetCodes.Add(_unit.UnitLogoTextureAssetCode);
                assetCodes.Add(_unit.StoryIconTextureAssetCode);
            });

            ///需要读取的资源信息
            base.LazyAssetCodes = assetCodes;

            FilteringTextTagGroupMap = FilteringUtil.FilteringTextTagGroupMap(dictionary.ConvertToEntityList<FilteringTextTagGroup>(ValueKey.FilteringTextTagGroups));
            FilteringTextTagMap = FilteringUtil.FilteringTextTagMap(dictionary.ConvertToEntityList<FilteringTextTag>(ValueKey.FilteringTextTags));
            FilteringTextTagsMap = FilteringUtil.FilteringTextTagsMap(FilteringTextTagGroupMap, FilteringTextTagMap);
        }

		#endregion

	}
