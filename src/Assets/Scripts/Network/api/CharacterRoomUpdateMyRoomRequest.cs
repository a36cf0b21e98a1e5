/*
 * Posts to /user/character_rooms/update_my_room for one character, sending character_id as a
 * string together with the IsFromMypage flag.
 */
using System.Collections.Generic;

public class CharacterRoomUpdateMyRoomRequest : ServerRequest
{
	private int characterId;

	public CharacterRoomUpdateMyRoomRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/user/character_rooms/update_my_room"; } }

	public override MethodType MethodType { get { return MethodType.POST; } }

	/// <summary>
	/// This public field is read when CreateQueryDictionary runs, so it must be set before then. It
	/// defaults to false, and unlike the ID it is added as a bool rather than a string.
	/// </summary>
	public bool IsFromMypage;

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },

			// バックエンドが各キャラでsingulartonで対応していないので（paramsがzeroの時は常にfalseとして扱う）
			// 日付回避しないようにfalseパラメータも送信
			{ ValueKey.IsFromMypage, IsFromMypage }
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterRoomUpdateMyRoomResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
		public static readonly string IsFromMypage = "is_from_mypage";
	}
}
