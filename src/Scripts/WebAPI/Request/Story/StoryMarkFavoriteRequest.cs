/*
 * POSTs to /stories/{id}/mark_favorite with the favorite flag and expects an EmptyResponse.
 */
using System.Collections.Generic;

public class StoryMarkFavoriteRequest : ServerRequest 
{
	private int id;
	private bool favorite;
	public StoryMarkFavoriteRequest(int id, bool favorite)
	{
		this.id = id;
		this.favorite = favorite;
	}

	public override MethodType MethodType { get { return MethodType.POST; } }
	/// <summary>
	/// The id is placed in the path, so id 42 gives "/stories/42/mark_favorite".
	/// </summary>
	public override string RequestPath { get { return string.Format("/stories/{0}/mark_favorite", id.ToString()); } }
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// The flag goes in as a boxed bool, not as text like the ids in the other requests.
		return new Dictionary<string, object>() { { ValueKey.Favorite, favorite } };
	}

	public override ServerResponse CreateResponse()
	{
		return new EmptyResponse();
	}

	private class ValueKey
	{
		public static readonly string Favorite = "favorite";
	}
}
