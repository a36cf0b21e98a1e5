/// <summary>
/// 報酬などのコンテンツ(Content)の表示用の文言
/// </summary>
public static class ContentUtil
{
    /// <summary>
    /// コンテンツの名前(個数のあるものは個数付き)
    /// コイン・プロデュースポイント・イベントポイントは Content の名前が個数付きの文言になっている
    /// </summary>
    public static string GetContentName(Content content)
    {
        // A null content yields an empty string.
        if (content == null)
        {
            return string.Empty;
        }
        // A missing name is treated as empty, so every branch below can concatenate it.
        string name = content.Name ?? string.Empty;
        switch (content.ContentType)
        {
            case Content.Type.Item:
                return FormatWithCount(AppLocalization.Dictionary.PresentItemTitle, name, content.ContentsCount);
            case Content.Type.Jewel:
                return FormatWithCount(AppLocalization.Dictionary.PresentJewelTitle, name, content.ContentsCount);
            case Content.Type.Card:
                // A single card shows just its name; with ContentsCount 3 the text is the name, ×,
                // the formatted 3 and the card suffix.
                if (content.ContentsCount > 1)
                {
                    return name + "×" + TextUtil.NumberFormat(content.ContentsCount) + AppLocalization.Dictionary.CardCountSuffix;
                }
                return name;
            case Content.Type.ExtraMaxCardsCount:
                // Only an empty name falls back to a built text: for example, count 5 gives +, the
                // formatted 5 and the card suffix; otherwise the name is used as is.
                return string.IsNullOrEmpty(name)
                    ? "+" + TextUtil.NumberFormat(content.ContentsCount) + AppLocalization.Dictionary.CardCountSuffix
                    : name;
            default:
                return name;
        }
    }

    // 書式({0} = 名前, {1} = 個数)が無い場合は「名前×個数」
    private static string FormatWithCount(string format, string name, int count)
    {
        if (string.IsNullOrEmpty(format))
        {
            return name + "×" + TextUtil.NumberFormat(count);
        }
        return string.Format(format, name, TextUtil.NumberFormat(count));
    }
}
