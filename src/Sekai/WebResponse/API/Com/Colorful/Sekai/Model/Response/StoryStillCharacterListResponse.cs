	/*
	 * Turns the reply's "characters" array into a list of CharacterForList entities; nothing else
	 * is read.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class StoryStillCharacterListResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Characters = "characters";
		}
        #endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// The list is filled from the "characters" key in AfterInitialize.
        /// </summary>
        public List<CharacterForList> Characters { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Characters = dictionary.ConvertToEntityList<CharacterForList>(ValueKey.Characters);
        }

		#endregion

	}
