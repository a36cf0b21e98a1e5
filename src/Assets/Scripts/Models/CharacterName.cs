using UnityEngine;


/// <summary>
/// キャラクターの名前を扱うクラス
/// </summary>
public class CharacterName
{
	private static string ResourcePath = "FixedMessages/CharacterNameStore";
	private static CharacterNameStore store;
	
	/// <summary>
	/// Loads the store from Resources on first use and caches it. If the load returns null, the
	/// field stays null and the next access tries again.
	/// </summary>
	public static CharacterNameStore Store {
		get
		{
			if (store == null)
			{
				store = Resources.Load<CharacterNameStore>(ResourcePath);
			}
			return store;
		}
	}
	
	public CharacterName()
	{
	}

	/// <summary>
	/// キャラクターIDで指定したアイドルの名前を返す
	/// </summary>
	/// <returns>アイドルの名前</returns>
	/// <param name="characterId">キャラクターID</param>
	public static string GetName(int characterId)
	{
		// All four lookups go through Store, so the first call to any of them triggers the load.
		return Store.GetName(characterId);
	}

	/// <summary>
	/// キャラクターIDで指定したアイドルの名字を返す
	/// </summary>
	/// <returns>アイドルの名字</returns>
	/// <param name="characterId">キャラクターID</param>
	public static string GetFirstName(int characterId)
	{
		return Store.GetFirstName(characterId);
	}
	
	/// <summary>
	/// キャラクターIDで指定したアイドルの仮名を返す
	/// </summary>
	/// <returns>アイドルの仮名</returns>
	/// <param name="characterId">キャラクターID</param>
	public static string GetKanaName(int characterId)
	{
		return Store.GetKanaName(characterId);
	}

	/// <summary>
	/// キャラクターIDで指定したアイドルの英名を返す
	/// </summary>
	/// <returns>アイドルの英名</returns>
	/// <param name="characterId">キャラクターID</param>
	public static string GetEnglishName(int characterId)
	{
		return Store.GetEnglishName(characterId);
	}
}
