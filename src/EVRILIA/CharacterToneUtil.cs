/*
 * Rewrites dialogue lines for one special speaker and changes the font to match, for both UILabel
 * text and StoryMessage objects. Both Apply methods first reset the font, style and size to
 * defaults, then ask GetSpecialToneMessage for a rewritten line and apply speaker styling only
 * when one comes back.
 */
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 主に夏目の特殊口調を再現するためのユーティリティ。
/// サーバからも夏目に特有のメッセージは返ってこず通常のメッセージしか返ってこないため、
/// クライアント側での編集が必要となっている。
/// 
/// 宗の場合にはサーバで既に編集済み。
/// </summary>
public static class CharacterToneUtil
{
    public static string CHARACTER_NAME_NATSUME = "夏目";
    public static string CHARACTER_NAME_SHU = "宗";

    /// <summary>
    /// UILabelに口調を調整したメッセージをセットする
    /// </summary>
    public static void ApplyToUILabel (UILabel label, string speakerName) {
        // Resetting first means a label that was styled for a special line goes back to the
        // defaults when the new line is ordinary.
        label.trueTypeFont = AppFont.Get(AppFont.FontType.SkipStd);
        label.fontStyle = FontStyle.Normal;
        label.fontSize = 22;

        string specialToneMessage = GetSpecialToneMessage(speakerName, label.text);

        if (!string.IsNullOrEmpty(specialToneMessage))
        {
            label.text = specialToneMessage;

            if (speakerName == CHARACTER_NAME_NATSUME)
            {
                label.trueTypeFont = AppFont.Get(AppFont.FontType.LyraStd);
                label.fontSize = 24;
            }
            else if (speakerName == CHARACTER_NAME_SHU)
            {
                label.fontStyle = FontStyle.Italic;
            }
        }
    }

    /// <summary>
    /// ストーリーメッセージに口調を調整したメッセージをセットする
    /// </summary>
    public static void ApplyToStoryMessage (StoryMessage storyMessage) {
        // Same reset-then-override order as ApplyToUILabel, expressed through StoryMessage fields
        // instead of label properties.
        storyMessage.AppFontType = AppFont.FontType.SkipStd;
        storyMessage.TextStyle = StoryMessage.TextStyleString.Normal;

        string specialToneMessage = GetSpecialToneMessage (storyMessage.Speaker, storyMessage.Text);

        if (!string.IsNullOrEmpty(specialToneMessage))
        {
            storyMessage.Text = specialToneMessage;

            if (storyMessage.Speaker == CHARACTER_NAME_NATSUME)
            {
                storyMessage.AppFontType = AppFont.FontType.LyraStd;
                storyMessage.TextSize = "s2";
            }
            else if (storyMessage.Speaker == CHARACTER_NAME_SHU)
            {
                storyMessage.TextStyle = StoryMessage.TextStyleString.Italic;
            }
        }
    }

    /// <summary>
    /// 特殊口調のメッセージを取得する
    /// </summary>
    /// <returns>特殊口調のメッセージ（特殊口調に置き換える処理が存在しない時にはnull）</returns>
    /// <param name="speakerName">話し手の名前</param>
    /// <param name="message">特殊口調に置き換える前の台詞</param>
    public static string GetSpecialToneMessage (string speakerName, string message)
    {
        // Any other speaker returns null before message is read, so message only has to be
        // non-null for this speaker.
        if (speakerName != CHARACTER_NAME_NATSUME)
        {
            return null;
        }

        // Only a line wrapped in full-width brackets at both ends is rewritten; for example,
        // "［abc］" becomes "abc".
        if (message.StartsWith("［") && message.EndsWith("］")) {
            // The greedy (.*) with Singleline matches from the first opening bracket to the last
            // closing one, across newlines, so only the outer pair is stripped.
            Regex r1 = new Regex(@"［(.*)］", RegexOptions.Singleline);
            Match m = r1.Match(message);
            string strCag = m.Groups[1].Value;

            // Keeps the inner text unless a closing bracket comes before the first opening one:
            // "［a］b［c］" gives inner a］b［c (3 <= 1 fails, so null), while "［a［b］］" gives a［b］.
            // IndexOf returns -1 when absent, so inner text with no brackets passes (-1 <= -1).
            if (strCag.IndexOf("［") <= strCag.IndexOf("］"))
            {
                return strCag;
            }
        }
        return null;
    }
}
