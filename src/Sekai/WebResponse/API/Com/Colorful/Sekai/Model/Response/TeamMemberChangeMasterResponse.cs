	/*
	 * Reads the team and one team member from a change-of-master reply, each from its own key.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TeamMemberChangeMasterResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Team = "team";
			/// <summary>
			/// Key names must match the server's field names exactly.
			/// </summary>
			public static readonly string TeamMember = "team_member";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public Team Team { get; private set; }

        public TeamMember TeamMember { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Two independent reads; neither depends on the other.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Team = dictionary.ConvertToEntity<Team>(ValueKey.Team);
            TeamMember = dictionary.ConvertToEntity<TeamMember>(ValueKey.TeamMember);
        }

		#endregion

	}
