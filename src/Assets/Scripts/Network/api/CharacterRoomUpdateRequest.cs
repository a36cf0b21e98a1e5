/*
 * Posts room settings for one character to /user/character_rooms. character_id is always sent, and
 * each optional setting is added only when its nullable property has a value. CreateResponse
 * returns an EmptyResponse rather than a room-specific type.
 */
using System.Collections.Generic;

public class CharacterRoomUpdateRequest : ServerRequest
{
	private int characterId;

	public CharacterRoomUpdateRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/user/character_rooms"; } }
	public override MethodType MethodType { get { return MethodType.POST; } }

	public int? CostumeId { get; set; }
	public int? BackgroundId { get; set; }
	public Background.TimeType? BackgroundTimeType { get; set; }
	public int? BgmId { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		var dic = new Dictionary<string, object>()
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
		if (CostumeId.HasValue)
		{
			dic.Add(ValueKey.CostumeId, CostumeId.Value.ToString());
		}
		if (BackgroundId.HasValue)
		{
			dic.Add(ValueKey.BackgroundId, BackgroundId.Value.ToString());
			// The time type is sent only together with a background, so setting BackgroundTimeType
			// without BackgroundId sends neither value.
			if (BackgroundTimeType.HasValue)
			{
				// Casting the nullable enum to int cannot throw here, because HasValue was just
				// checked. The value goes out as an int, not a string.
				dic.Add(ValueKey.BackgroundTimeTypeId, (int)BackgroundTimeType);
			}
		}
		if (BgmId.HasValue)
		{
			dic.Add(ValueKey.BgmId, BgmId.Value.ToString());
		}
		return dic;
	}

	public override ServerResponse CreateResponse()
	{
		return new EmptyResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
		public static readonly string CostumeId = "costume_id";
		public static readonly string BackgroundId = "background_id";
		public static readonly string BackgroundTimeTypeId = "background_time_type_id";
		public static readonly string BgmId = "bgm_id";
	}
}
