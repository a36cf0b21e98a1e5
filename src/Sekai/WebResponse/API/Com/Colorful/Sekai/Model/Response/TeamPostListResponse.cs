	/*
	 * Turns a team post list reply into posts, the users list and one Pagination entity. Each is
	 * read from its own key, and no link from posts to users is built here.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TeamPostListResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Posts = "posts";
			public static readonly string Users = "users";
			/// <summary>
			/// Pagination is read from "team_post_pagination", not a plain "pagination" key.
			/// </summary>
			public static readonly string TeamPostPagination = "team_post_pagination";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public List<TeamPost> Posts { get; private set; }

        /// <summary>
        /// Read on its own from "users". Nothing here checks it against Posts.
        /// </summary>
        public List<User> Users { get; private set; }

        public Pagination Pagination { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Three independent reads, so their order does not matter.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Posts = dictionary.ConvertToEntityList<TeamPost>(ValueKey.Posts);
            Users = dictionary.ConvertToEntityList<User>(ValueKey.Users);
            Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.TeamPostPagination);
        }

		#endregion

	}
