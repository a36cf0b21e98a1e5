	/*
	 * Reads the "game_center_user" object of the reply as a User entity and exposes it as
	 * GameCenterUser.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TakeOverCheckAccountResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string GameCenterUser = "game_center_user";
		}
        #endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// A plain User entity, filled only in AfterInitialize.
        /// </summary>
        public User GameCenterUser { get; private set; }
		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            GameCenterUser = dictionary.ConvertToEntity<User>(ValueKey.GameCenterUser);
        }

		#endregion

	}
