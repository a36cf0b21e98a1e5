/*
 * After the base binding, writes the name with the character name through a parenthesis format,
 * and the comment clamped by TextUtil.Clamp.
 */
using UnityEngine;

public class VoiceViewModel : VoiceViewModelBase
{
    [SerializeField]
    UILabel nameAndCharacterName;

    /// <summary>
    /// The length limit passed to TextUtil.Clamp along with the localized ellipsis; it is 30 unless
    /// changed in the inspector.
    /// </summary>
    [SerializeField]
    int commentClampLength = 30;

    protected override void AfterBindEntityToView()
    {
        GameKit.UIUtil.TrySetText(nameAndCharacterName, string.Format(AppLocalization.Dictionary.ParenthesisFormat, entity.Name, GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(entity.CharacterId)));
        GameKit.UIUtil.TrySetText(Comment, TextUtil.Clamp(entity.Comment, commentClampLength, AppLocalization.Dictionary.CharacterVoiceCommentEllipsis));
    }
}
