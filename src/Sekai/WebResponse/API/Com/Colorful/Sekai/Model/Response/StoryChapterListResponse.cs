	/*
	 * Turns a chapter list reply into chapters, user chapters, chapter categories, units and one
	 * pagination block. It then pairs each chapter with its user chapter and keys units by Id.
	 * Texture asset codes are gathered from chapters and units into one list and handed to the
	 * base class as LazyAssetCodes. The lists must be read before the ForEach passes that walk
	 * them.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class StoryChapterListResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Chapters = "chapters";
			public static readonly string UserChapters = "user_chapters";
			public static readonly string ChapterCategories = "chapter_categories";
			public static readonly string Units = "units";
			/// <summary>
			/// Pagination is read from "chapter_pagination", not a plain "pagination" key.
			/// </summary>
			public static readonly string Pagination = "chapter_pagination";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public List<Chapter> Chapters { get; private set; }

        public Pagination Pagination { get; private set; }

        public List<UserChapter> UserChapters { get; private set; }

        public List<ChapterCategory> ChapterCategories { get; private set; }

        /// <summary>
        /// Holds one entry per chapter; the value is the default value when no user chapter has a
        /// matching ChapterId.
        /// </summary>
        public Dictionary<Chapter, UserChapter> UserChapterMap { get; private set; }

        public List<Unit> Units { get; private set; }

        public Dictionary<int, Unit> UnitMap { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Chapters = dictionary.ConvertToEntityList<Chapter>(ValueKey.Chapters);
            UserChapters = dictionary.ConvertToEntityList<UserChapter>(ValueKey.UserChapters);
            ChapterCategories = dictionary.ConvertToEntityList<ChapterCategory>(ValueKey.ChapterCategories);
            Units = dictionary.ConvertToEntityList<Unit>(ValueKey.Units);
            Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.Pagination);

            var assetCodes = new List<string>();

            this.UserChapterMap = new Dictionary<Chapter, UserChapter>();
            Chapters.ForEach(_chapter =>
			{
				// Only the first user chapter with the matching ChapterId is used.
				var userChapter = UserChapters.Find(_userChapter => _userChapter.ChapterId == _chapter.Id);
				// Add throws if the chapter key is already present.
				UserChapterMap.Add(_chapter, userChapter);

                ///需要读取的资源存入List
                if (!string.IsNullOrEmpty(_chapter.BannerTextureAssetCode))
                {
                    // Empty or null codes are skipped, so each chapter adds between zero and three
                    // codes.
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
                // Add throws on a repeated unit Id. Every unit adds exactly two codes to the
                // shared list.
                UnitMap.Add(_unit.Id, _unit);

                ///需要读取的资源存入List
                assetCodes.Add(_unit.UnitLogoTextureAssetCode);
                assetCodes.Add(_unit.StoryIconTextureAssetCode);
            });

            ///需要读取的资源信息
            base.LazyAssetCodes = assetCodes;
        }

		#endregion

	}
