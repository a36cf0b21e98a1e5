	/*
	 * Turns a story detail reply into the story, its characters, the user's released-story record
	 * and the writer. Each character's icon texture code is gathered into a list and handed to the
	 * base class as LazyAssetCodes. Characters must be read before the loop that walks it.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class StoryDetailResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Story = "story";
			public static readonly string Characters = "characters";
			public static readonly string UserReleasedStory = "user_released_story";
			public static readonly string Writer = "writer";
		}
        #endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Story, Characters and Writer have public setters, so callers can replace them after
        /// parsing. UserReleasedStory can only be set here.
        /// </summary>
        public Story Story { get; set; }

        public List<Character> Characters { get; set; }

        public UserReleasedStory UserReleasedStory { get; private set; }

        public StoryWriter Writer { get; set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Story = dictionary.ConvertToEntity<Story>(ValueKey.Story);
            Characters = dictionary.ConvertToEntityList<Character>(ValueKey.Characters);
            UserReleasedStory = dictionary.ConvertToEntity<UserReleasedStory>(ValueKey.UserReleasedStory);
			Writer = dictionary.ConvertToEntity<StoryWriter>(ValueKey.Writer);

            var assetCodes = new List<string>();                      
            // Adds one code per character with no filtering; for example, four characters give
            // four codes.
            Characters.ForEach(_character =>
            {
                ///需要读取的资源存入List
                assetCodes.Add(_character.CharacterIconTextureAssetCode);
            });
            ///需要读取的资源信息
            base.LazyAssetCodes = assetCodes;
        }

		#endregion

	}
