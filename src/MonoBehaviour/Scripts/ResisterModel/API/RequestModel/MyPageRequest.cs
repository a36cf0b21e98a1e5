/*
 * Requests the my-page data from "mypage.mpac", optionally carrying a bonus code, and pairs the
 * call with a MyPageResponse.
 */
using System.Collections.Generic;

public class MyPageRequest : ServerRequest
{
    public string bonusCode;

    public override string RequestPath => "mypage.mpac";

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        var dictionary = new Dictionary<string, object>();
        // The code is sent only when it is non-empty and at most 100 characters long. A
        // 101-character code is dropped without any error, and the request goes out with an empty
        // dictionary, not null.
        if (!string.IsNullOrEmpty(this.bonusCode) && this.bonusCode.Length <= 100)
        {
            dictionary.Add(MyPageRequest.ValueKey.BonusCode, (object) this.bonusCode);
        }
        return dictionary;
    }

    public override ServerResponse CreateResponse() => new MyPageResponse();

    private static class ValueKey
    {
        public static readonly string BonusCode = "bonus_code";
    }
}
