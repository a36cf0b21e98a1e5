/*
 * Requests the user's units and their skills for a list of character ids from unit/skills, with
 * UnitSkillsResponse as the reply type.
 */
using System.Collections.Generic;

/// <summary>
/// ユーザ保有しているユニットとそのスキルの一覧
/// </summary>
public class UnitSkillsRequest : ServerRequest
{
    private class ValueKey {
        public static readonly string CharacterIds = "character_ids[]";
    }

    /// <summary>
    /// Holds the caller's list itself, so any change made to it before CreateQueryDictionary runs
    /// is what gets sent.
    /// </summary>
    private List<int> characterIds;

    /// <summary>
    /// ユニットとスキルの一覧を取得
    /// </summary>
    public UnitSkillsRequest(List<int> characterIds) : 
        base()
    {
        this.characterIds = characterIds;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "unit/skills"; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // The whole list goes under the array-style key character_ids[] without conversion.
        // Example: ids 1 and 2 give that key mapped to the list [1, 2]. A null list is placed in
        // the dictionary as null.
        return new Dictionary<string, object> {
            {ValueKey.CharacterIds, this.characterIds},
        };
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new UnitSkillsResponse ();
    }
}
