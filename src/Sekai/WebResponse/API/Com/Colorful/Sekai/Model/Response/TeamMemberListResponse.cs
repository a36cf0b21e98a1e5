	/*
	 * Turns a team member list reply into the team, its member entries, a users list and one
	 * Pagination entity. The member and user lists are read separately, and no map between them is
	 * built here.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TeamMemberListResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Team = "team";
			public static readonly string TeamMembers = "team_members";
			public static readonly string Users = "users";
			/// <summary>
			/// Pagination is read from "team_member_pagination", not a plain "pagination" key.
			/// </summary>
			public static readonly string TeamMemberPagination = "team_member_pagination";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public Team Team { get; private set; }

        public List<TeamMember> TeamMembers { get; private set; }

        /// <summary>
        /// Read from "users" on its own. Nothing here checks that it matches TeamMembers in length
        /// or order.
        /// </summary>
        public List<User> Users { get; private set; }

        public Pagination Pagination { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Four independent reads, so their order does not matter.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Team = dictionary.ConvertToEntity<Team>(ValueKey.Team);
            TeamMembers = dictionary.ConvertToEntityList<TeamMember>(ValueKey.TeamMembers);
            Users = dictionary.ConvertToEntityList<User>(ValueKey.Users);
            Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.TeamMemberPagination);
        }

		#endregion

	}
