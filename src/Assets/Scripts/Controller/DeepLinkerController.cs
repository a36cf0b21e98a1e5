/*
 * Handles a deep link the app was launched with. The launch URI is sent to the server as a
 * DeepLinkRequest only when its host is "deeplink" and its query carries a key. Every outcome
 * handled here except a successful server response calls onThrough, so the caller can continue its
 * normal start-up.
 */
using GameKit;

/// <summary>
/// 起動時にURLスキームを確認し、対応する移動処理を行う
/// </summary>
public class DeepLinker
{
    public static void TrySwitchControllerByUrlScheme(AppPrefabController controller, System.Action onThrough)
    {
        // 起動時のイベントをネイティブから取得
        string host = NativeUtil.GetHostOnLaunch();

        // deeplink 以外の host で指定されたコンテンツは無視
        if (host != "deeplink") {
            if (onThrough != null) {
                onThrough();
            }
            return;
        }

        // The query is read before the URI is cleared, and the URI is cleared before the server
        // call whatever its result.
        string query = NativeUtil.GetQueryOnLaunch();

        // deeplink as host で指定されたコンテンツは処理後にクリアする
        NativeUtil.ClearUriOnLaunch();

        // queryから"key: ..."のkeyの組だけ取得できれば成功
        var pairs = UrlUtil.ParseQueryString(query);

        if (pairs.ContainsKey("key")) {
            var request = new DeepLinkRequest(pairs["key"]);
            controller.CommunicateServer(request, (_response) => {
                var response = _response as DeepLinkResponse;

                // Success needs both the communication result and the response's own Success flag;
                // in that case onThrough is not called.
                if (response.IsSuccess && response.Success) {
                    // すでに、deeplink系の移動先画面パラメータはAppApplication.Redirectでコントローラー指定済
                    // なので、ここでは何もしない
                    return;
                }

                // サーバーメッセージ付きのダイアログを表示
                if (!string.IsNullOrEmpty(response.FailedMessage)) {
                    controller.ShowDialogView(response.FailedMessage, null, () => {
                        if (onThrough != null) {
                            onThrough();
                        }
                    }, null, true, false, true);
                    return;
                }

                // メッセージがない時はダイアログを出さずに先へ進む
                if (onThrough != null) {
                    onThrough();
                }
            });
        } else {
            // keyが指定されていない時は、そのまま先へ進む
            if (onThrough != null) {
                onThrough();
            }
        }
    }
}
