	/*
	 * Turns a team list reply into a list of Team entities plus one Pagination entity. Both are
	 * read from their own keys.
	 */
	using System.Collections;         
	using System.Collections.Generic;
	using GameKit;
	
	public class TeamListResponse : ServerResponse
	{
        #region Keys
		private class ValueKey
		{
			public static readonly string Teams = "teams";
			/// <summary>
			/// Pagination is read from "team_pagination", not a plain "pagination" key.
			/// </summary>
			public static readonly string TeamPagination = "team_pagination";
		}
        #endregion

		#region 公開メソッド(Public methods)

        public List<Team> Teams { get; private set; }

        public Pagination Pagination { get; private set; }

		#endregion

		#region 公開メソッド(Public methods)
		
        /// <summary>
        /// The two reads are independent, so their order does not matter.
        /// </summary>
        protected override void AfterInitialize(IDictionary dictionary)
        {
            Teams = dictionary.ConvertToEntityList<Team>(ValueKey.Teams);
            Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.TeamPagination);
        }

		#endregion

	}
