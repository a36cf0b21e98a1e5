	/*
	 * Turns a team detail reply into the team, its posts, a users list and one master user.
	 * MasterUser is read from its own "master_user" key as a separate User entity. Nothing here
	 * links it to the Users list.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TeamDetailResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Team = "team";
			public static readonly string Posts = "posts";
			public static readonly string Users = "users";
			public static readonly string MasterUser = "master_user";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public Team Team { get; private set; }

        public List<TeamPost> Posts { get; private set; }

        /// <summary>
        /// Read from "users". No map from user to post is built.
        /// </summary>
        public List<User> Users { get; private set; }

        /// <summary>
        /// A separate entity from the "master_user" key, not taken from Users.
        /// </summary>
        public User MasterUser { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Four independent reads, so their order does not matter.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Team = dictionary.ConvertToEntity<Team>(ValueKey.Team);
            Posts = dictionary.ConvertToEntityList<TeamPost>(ValueKey.Posts);
            Users = dictionary.ConvertToEntityList<User>(ValueKey.Users);
            MasterUser = dictionary.ConvertToEntity<User>(ValueKey.MasterUser);
        }

		#endregion

	}
