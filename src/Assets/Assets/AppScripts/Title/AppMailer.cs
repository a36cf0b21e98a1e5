/*
 * Builds and opens a support email. ShowSubjects shows a pre-inquiry view whose callback opens a
 * subject list. Picking a subject calls Send, which opens a mailto URL through
 * Application.OpenURL. Labels, subject lines and body templates all come from the localization
 * dictionary. The body ends with user, client, device and version details.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GameKit;
using UnityEngine;

/// <summary>
/// 問い合わせメールの作成
/// 事前確認(よくある質問)→件名の選択→メーラーを件名・本文入りで開く
/// </summary>
public static class AppMailer
{
    public enum Subject
    {
        CoinError,
        Bug,
        GachaError,
        TakeOver,
        Wish,
        General,
    }

    /// <summary>
    /// The list shows subjects in this order, and a chosen label's index is looked up here. Labels
    /// and this array must stay the same length and order.
    /// </summary>
    private static readonly Subject[] subjects =
    {
        Subject.CoinError, Subject.Bug, Subject.GachaError, Subject.TakeOver, Subject.Wish, Subject.General,
    };

    /// <summary>
    /// 問い合わせの前の案内を表示し、メールを選んだら件名の一覧を表示する
    /// </summary>
    public static void ShowSubjects()
    {
        var controller = AppApplication.RootController;
        if (controller == null)
        {
            return;
        }
        var preInquiryView = controller.PresentModalView<PreInquiryView>(PreInquiryView.Prefab, true, true);
        // The subject list opens only through this callback, so the user always passes the
        // pre-inquiry view first.
        preInquiryView.Initialize(() => ShowSubjectList(controller));
    }

    /// <summary>
    /// 件名に合った本文のひな形を入れてメーラーを開く
    /// </summary>
    public static void Send(Subject subject)
    {
        Application.OpenURL(CreateMailUrl(subject));
    }

    /// <summary>
    /// mailto: のURL(件名と本文入り)
    /// </summary>
    public static string CreateMailUrl(Subject subject)
    {
        var dictionary = AppLocalization.Dictionary;
        // Subject and body are escaped with EscapeDataString, so spaces, newlines and & become
        // percent codes. A body line break becomes %0A. The address is inserted as is.
        return string.Format("mailto:{0}?subject={1}&body={2}",
            dictionary.MailAddress,
            Uri.EscapeDataString(SubjectText(subject) ?? string.Empty),
            Uri.EscapeDataString(CreateBody(subject)));
    }

    private static void ShowSubjectList(AppPrefabController controller)
    {
        var labels = new List<string>();
        foreach (var subject in subjects)
        {
            labels.Add(SubjectLabel(subject));
        }

        var view = controller.PresentModalView<InquirySelectOneView>(InquirySelectOneView.Prefab, true, true);
        // The same view is closed before sending, so the mail app opens with the list already
        // dismissed.
        view.Initialize(AppLocalization.Dictionary.MailSelectSubjectMessage, labels, (_selected) =>
        {
            view.Close();
            // IndexOf finds the first matching label, so two subjects with the same label text
            // both send the first one. An unknown label gives -1 and sends nothing.
            int index = labels.IndexOf(_selected);
            if (index >= 0)
            {
                Send(subjects[index]);
            }
        });
    }

    private static string SubjectLabel(Subject subject)
    {
        var dictionary = AppLocalization.Dictionary;
        switch (subject)
        {
            case Subject.CoinError: return dictionary.MailAboutCoinError;
            case Subject.Bug: return dictionary.MailAboutBug;
            case Subject.GachaError: return dictionary.MailAboutGachaError;
            case Subject.TakeOver: return dictionary.MailAboutTakeOver;
            case Subject.Wish: return dictionary.MailAboutWish;
            // The default branch covers General and any other enum value.
            default: return dictionary.MailAboutGeneral;
        }
    }

    private static string SubjectText(Subject subject)
    {
        var dictionary = AppLocalization.Dictionary;
        switch (subject)
        {
            case Subject.CoinError: return dictionary.MailCoinErrorSubject;
            case Subject.Bug: return dictionary.MailBugSubject;
            case Subject.GachaError: return dictionary.MailGachaErrorSubject;
            case Subject.TakeOver: return dictionary.MailTakeOverSubject;
            case Subject.Wish: return dictionary.MailWishSubject;
            default: return dictionary.MailGeneralSubject;
        }
    }

    private static string BodyTemplate(Subject subject)
    {
        var dictionary = AppLocalization.Dictionary;
        switch (subject)
        {
            case Subject.CoinError:
                // Only the coin error template depends on the platform; every non-iPhone platform
                // gets the Android text.
                return Application.platform == RuntimePlatform.IPhonePlayer
                    ? dictionary.MailCoinErrorBodyTemplateiOS
                    : dictionary.MailCoinErrorBodyTemplateAndroid;
            case Subject.Bug: return dictionary.MailBugBodyTemplate;
            case Subject.GachaError: return dictionary.MailGachaErrorBodyTemplate;
            case Subject.TakeOver: return dictionary.MailTakeOverBodyTemplate;
            case Subject.Wish: return dictionary.MailWishBodyTemplate;
            default: return dictionary.MailGeneralBodyTemplate;
        }
    }

    // ひな形の後に、調査に必要なユーザー・端末の情報を付ける
    private static string CreateBody(Subject subject)
    {
        var dictionary = AppLocalization.Dictionary;
        var body = new StringBuilder();
        body.Append(BodyTemplate(subject));
        // A blank line separates the template from the appended details.
        body.Append("\n\n");

        // User name and id are added only when a UserService exists and has a user.
        User user = SingletonGameObject<UserService>.IsExists ? Service<UserService>.SharedInstance.User : null;
        if (user != null)
        {
            AppendLine(body, dictionary.MailBodyNickNameFormat, user.Name);
            AppendLine(body, dictionary.MailBodyIDFormat, user.Id);
        }
        // A null client id is written as an empty value by AppendLine.
        AppendLine(body, dictionary.MailBodyClientIDFormat, Service<AccountService>.SharedInstance.ClientID);
        AppendLine(body, dictionary.MailBodyDevice, Application.platform.ToString());
        AppendLine(body, dictionary.MailBodyVersion, AppMetaInfoUtil.GetBundleVersion());
        body.Append("\n");
        body.Append(dictionary.MailFooterNotice);
        return body.ToString();
    }

    private static void AppendLine(StringBuilder body, string format, string value)
    {
        // An empty or missing format drops the whole line, so an absent text leaves out that
        // detail. With format "ID: {0}" and value "123" it writes "ID: 123" followed by a newline.
        if (string.IsNullOrEmpty(format))
        {
            return;
        }
        body.Append(string.Format(format, value ?? string.Empty));
        body.Append("\n");
    }
}
