	/*
	 * Reads the "team" object of a team creation reply as one Team entity.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TeamCreateResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Team = "team";
		}
        #endregion

		#region 公開メソッド(Public methods)

        /// <summary>
        /// Assigned only in AfterInitialize.
        /// </summary>
        public Team Team { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Team = dictionary.ConvertToEntity<Team>(ValueKey.Team);
        }

		#endregion

	}
