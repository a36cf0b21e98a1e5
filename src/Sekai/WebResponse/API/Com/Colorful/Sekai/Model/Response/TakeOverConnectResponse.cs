	/*
	 * Reads a single UserClientRelation entity from the "user_client_relation" key of the reply.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TakeOverConnectResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string UserClientRelation = "user_client_relation";
		}
        #endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Assigned only inside AfterInitialize, because the setter is private.
        /// </summary>
        public UserClientRelation UserClientRelation { get; private set; }
		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            UserClientRelation = dictionary.ConvertToEntity<UserClientRelation>(ValueKey.UserClientRelation);
        }

		#endregion

	}
