/*
 * Debug-build checks for story data: two methods scan a story's paragraphs or a character motion
 * table against the available assets and Live2D motion keys, and the others report one missing
 * sound, BGM, background, still or screen effect. Every report is sent through ShowErrorDialog to
 * a dialog on the root controller. No exception is thrown and nothing is returned, so callers
 * carry on after the dialog. Each public method does nothing unless Debug.isDebugBuild is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryDebugHelper
{
    private static void ShowErrorDialog(string message)
    {
        AppApplication.RootController.ShowDialogView(message, "エラー", null, null, true, false, false);
    }

    private static void SpeakerCharacterNotFound(string characterAssetCode, StoryParagraph paragraph)
    {
        ShowErrorDialog(string.Format("話者に指定されたキャラ\n{0}\nが見つかりません。\n\n（セリフ：{1}）", characterAssetCode, paragraph.Message.Text));
    }
    
    /// <summary>
    /// Maps the one-letter position code to a label for the dialog text. l, c and r give left,
    /// centre and right, and any other code, null included, gives a question mark.
    /// </summary>
    private static string GetPositionName(StoryCharaPosition charaPosition)
    {
        switch (charaPosition.PositionType)
        {
            case "l": return "左";
            case "c": return "中央";
            case "r": return "右";
            default: return "?";
        }
    }
    
    private static void CharaPositionCharacterAssetNotFound(StoryCharaPosition charaPosition, string characterAssetCode, StoryParagraph paragraph)
    {
        ShowErrorDialog(string.Format("位置 {0} に指定されたキャラ\n{1}\nが見つかりません。\n\n（セリフ：{2}）", GetPositionName(charaPosition), characterAssetCode, paragraph.Message.Text));
    }

    // 確認関数
    public static void CheckCharacterAssets(Story story, Dictionary<string, Asset> assets)
    {
        if (Debug.isDebugBuild)
        {
            foreach (StoryParagraph paragraph in story.Paragraphs)
            {
                // A paragraph without positions skips the asset check, and any named speaker in it
                // is always reported by the check below.
                if (paragraph.CharaPositions != null)
                {
                    foreach (KeyValuePair<string, StoryCharaPosition> keyValuePair in paragraph.CharaPositions)
                    {
                        if (!assets.ContainsKey(keyValuePair.Key))
                        {
                            CharaPositionCharacterAssetNotFound(keyValuePair.Value, keyValuePair.Key, paragraph);
                        }
                    }
                }
                
                // A null or empty Name is not checked.
                if (!string.IsNullOrEmpty(paragraph.Message.Name) && (paragraph.CharaPositions == null || !paragraph.CharaPositions.ContainsKey(paragraph.Message.Name)))
                {
                    SpeakerCharacterNotFound(paragraph.Message.Name, paragraph);
                }
            }
        }
    }

    private static void CharacterMotionNotFound(string characterAssetCode, string motion)
    {
        ShowErrorDialog(string.Format("キャラ {0} のモーション\n{1}\nが見つかりません。", characterAssetCode, motion));
    }
    /// <summary>
    /// For each character key, only the main motion is compared with the keys Live2DService lists
    /// for that character. A null table is skipped, and so is an entry whose main motion is null or
    /// empty.
    /// </summary>
    public static void CheckCharacterMotions(Dictionary<string, StoryCharaMotion> charaMotions, Live2DService live2DService)
    {
        if (Debug.isDebugBuild && charaMotions != null)
        {
            foreach (KeyValuePair<string, StoryCharaMotion> charaMotion in charaMotions)
            {
                if (!string.IsNullOrEmpty(charaMotion.Value.MainMotion) && !live2DService.GetMotionKeys(charaMotion.Key).Contains(charaMotion.Value.MainMotion))
                {
                    CharacterMotionNotFound(charaMotion.Key, charaMotion.Value.MainMotion);
                }
            }
        }
    }

    public static void SoundAssetNotFound(string soundAssetCode)
    {
        if (Debug.isDebugBuild)
        {
            ShowErrorDialog(string.Format("音声\n{0}\nが見つかりません。", soundAssetCode));
        }
    }

    public static void BGMAssetNotFound(string bgmAssetCode)
    {
        if (Debug.isDebugBuild)
        {
            ShowErrorDialog(string.Format("BGM\n{0}\nが見つかりません。", bgmAssetCode));
        }
    }

    public static void BackgroundAssetNotFound(string backgroundAssetCode)
    {
        if (Debug.isDebugBuild)
        {
            ShowErrorDialog(string.Format("背景\n{0}\nが見つかりません。", backgroundAssetCode));
        }
    }
    public static void StillAssetNotFound(string stillAssetCode)
    {
        if (Debug.isDebugBuild)
        {
            ShowErrorDialog(string.Format("スチル\n{0}\nが見つかりません。", stillAssetCode));
        }
    }
    
    public static void ScreenEffectNotFound(string screenEffectKey)
    {
        if (Debug.isDebugBuild)
        {
            ShowErrorDialog(string.Format("スクリーンエフェクト\n{0}\nが見つかりません。", screenEffectKey));
        }
    }
}
