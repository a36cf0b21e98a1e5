	/*
	 * Turns a take-over-by-code reply into two entities, the take-over account and the user client
	 * relation. Each is read from its own key.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TakeOverByCodeResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			/// <summary>
			/// Key names must match the server's field names exactly.
			/// </summary>
			public static readonly string TakeOverAccount = "take_over_account";
			public static readonly string UserClientRelation = "user_client_relation";
		}
        #endregion

		#region 公開メソッド(Public methods)
		
        public TakeOverAccount TakeOverAccount { get; private set; }

        public UserClientRelation UserClientRelation { get; private set; }
		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// The two reads are independent, so their order does not matter.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            TakeOverAccount = dictionary.ConvertToEntity<TakeOverAccount>(ValueKey.TakeOverAccount);
            UserClientRelation = dictionary.ConvertToEntity<UserClientRelation>(ValueKey.UserClientRelation);
        }

		#endregion

	}
