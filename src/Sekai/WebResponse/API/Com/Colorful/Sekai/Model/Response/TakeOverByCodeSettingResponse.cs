	/*
	 * Reads a single TakeOverAccount entity from the "take_over_account" key of the reply.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TakeOverByCodeSettingResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string TakeOverAccount = "take_over_account";
		}
        #endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Assigned only inside AfterInitialize, because the setter is private.
        /// </summary>
        public TakeOverAccount TakeOverAccount { get; private set; }
		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            TakeOverAccount = dictionary.ConvertToEntity<TakeOverAccount>(ValueKey.TakeOverAccount);
        }

		#endregion

	}
