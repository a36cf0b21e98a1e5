	/*
	 * Reads one Story from the reply and exposes it as LatestReadedStory.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class StoryTopResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			/// <summary>
			/// The key text must match the server's field name exactly as spelled here.
			/// </summary>
			public static readonly string LatestReadedStory = "latest_readed_story";
		}
        #endregion

		#region 公開メソッド(Public methods)
		
        public Story LatestReadedStory { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            LatestReadedStory = dictionary.ConvertToEntity<Story>(ValueKey.LatestReadedStory);
        }

		#endregion

	}
