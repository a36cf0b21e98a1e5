	/*
	 * Parses nothing; the reply adds no fields beyond those of ServerResponse.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class StoryReleaseResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
		}
        #endregion

		#region 公開メソッド(Public methods)
		
		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Empty override, so no values are read from the dictionary.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
        }

		#endregion

	}
