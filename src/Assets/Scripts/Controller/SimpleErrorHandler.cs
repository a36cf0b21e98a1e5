/*
 * Builds AppErrorHandler callbacks that show a shared error dialog for a controller. Network
 * errors show the message for the error code, and app errors show the server's Status.Message when
 * one is present. Each handler is installed only when at least one of its two callbacks is given;
 * otherwise the handler set by the base class is kept.
 */
using System;
using UnityEngine;

/// <summary>
/// 各コントローラで通信エラーが発生した際に、共通のエラーメッセージ処理を行うためのハンドラ
/// </summary>
public class SimpleErrorHandler : AppErrorHandler
{
    /// <summary>
    /// Forwards to the main constructor with both before-dialog callbacks set to null.
    /// </summary>
    public SimpleErrorHandler(AppPrefabController controller, Action customOnNetworkError, Action<ServerResponse> customOnAppError) : this(controller, null, customOnNetworkError, null, customOnAppError) {}

    public SimpleErrorHandler(AppPrefabController controller, Action onNetworkErrorBeforeDialog, Action onNetworkErrorAfterDialog, Action<ServerResponse> onAppErrorBeforeDialog, Action<ServerResponse> onAppErrorAfterDialog): base(controller)
    {
        if (onNetworkErrorBeforeDialog != null || onNetworkErrorAfterDialog != null) {
            OnNetworkError = (_code) => {
                if (onNetworkErrorBeforeDialog != null) {
                    onNetworkErrorBeforeDialog();
                }

                controller.ShowDialogView(AppErrorHandler.GetErrorMessage(_code), null, onNetworkErrorAfterDialog, null, true, false, false);
            };
        }

        if (onAppErrorBeforeDialog != null || onAppErrorAfterDialog != null) {
            OnFailure = (_code) => {
                // サーバーからのエラーメッセージが設定されていたらメッセージ付きのダイアログを表示
                if (!string.IsNullOrEmpty(Status.Message)) {
                    // The before-dialog callback runs only when there is a message; with an empty
                    // message, only the after callback is called.
                    if (onAppErrorBeforeDialog != null) {
                        onAppErrorBeforeDialog(Response);
                    }

                    // サーバーからのエラーメッセージを表示する
                    controller.ShowDialogView(Status.Message, null, () => {
                        if (onAppErrorAfterDialog != null) {
                            onAppErrorAfterDialog(Response);
                        }
                    }, null, true, false, false);
                } else {
                    // メッセージがない時はダイアログを出さずにコールバックを呼ぶ
                    if (onAppErrorAfterDialog != null) {
                        onAppErrorAfterDialog(Response);
                    }
                }
            };
        }
    }
}
