	/*
	 * Turns a current-team reply into the team, its posts and a list of users. Each is read on its
	 * own from its key. Posts and users are kept as separate lists, and no lookup from post to
	 * user is built here.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TeamCurrentResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Team = "team";
			public static readonly string Posts = "posts";
			public static readonly string Users = "users";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public Team Team { get; private set; }

        public List<TeamPost> Posts { get; private set; }

        /// <summary>
        /// Read from "users" independently of Posts. AfterInitialize does not check that the two
        /// lists line up.
        /// </summary>
        public List<User> Users { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Three independent reads, so their order does not matter.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Team = dictionary.ConvertToEntity<Team>(ValueKey.Team);
            Posts = dictionary.ConvertToEntityList<TeamPost>(ValueKey.Posts);
            Users = dictionary.ConvertToEntityList<User>(ValueKey.Users);
        }

		#endregion

	}
