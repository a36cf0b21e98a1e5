/*
 * Posts a cake choice for one birthday entry. The id goes into the URL path and cakeId goes into
 * the parameters as the string cake_id.
 */
using System.Collections.Generic;

public class CharacterBirthdayMakeCakeRequest : ServerRequest
{
	private int id;
	private int cakeId;

	public CharacterBirthdayMakeCakeRequest(int id, int cakeId)
	{
		this.id = id;
		this.cakeId = cakeId;
	}

	/// <summary>
	/// The path is rebuilt on every read; for example, id 7 gives /character/birthdays/7/make_cake.
	/// </summary>
	public override string RequestPath { get { return string.Format("/character/birthdays/{0}/make_cake", id.ToString()); } }

	public override MethodType MethodType { get { return MethodType.POST; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CakeId, cakeId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterBirthdayMakeCakeResponse();
	}

	private class ValueKey
	{
		public static readonly string CakeId = "cake_id";
	}
}
