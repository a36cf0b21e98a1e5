	/*
	 * Reads the team and the posts returned after creating a team post, each from its own key.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TeamPostCreateResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Team = "team";
			public static readonly string Post = "post";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public Team Team { get; private set; }

        /// <summary>
        /// Although the key is the singular "post", the value is converted as a list of TeamPost
        /// entities.
        /// </summary>
        public List<TeamPost> Post { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// Two independent reads; neither depends on the other.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Team = dictionary.ConvertToEntity<Team>(ValueKey.Team);
            Post = dictionary.ConvertToEntityList<TeamPost>(ValueKey.Post);
        }

		#endregion

	}
