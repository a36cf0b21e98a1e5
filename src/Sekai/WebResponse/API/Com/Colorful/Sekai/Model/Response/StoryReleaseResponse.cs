namespace Com.Colorful.Sekai.Model.Response
{
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	using Model.Entity;
	using Model.Constants;
	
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
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
        }

		#endregion

	}
}
