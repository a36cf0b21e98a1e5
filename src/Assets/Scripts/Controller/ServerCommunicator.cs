/*
 * Sends a ServerRequest through GKHttpClient and turns the reply into the request's
 * ServerResponse. The response first has to pass a validator. Non-OK statuses and responses
 * without assets then go straight to completion. For responses with assets, audio held by
 * AudioAssetStore is swapped in and then dropped, lazy assets are skipped, and a ResourceLoader
 * loads the rest before completion runs. A loading error rewrites the status to NetworkError.
 * ServerConnection.Begin and End bracket each request.
 */
using GameKit;
using System.Collections.Generic;
using System;

/// <summary>
/// サーバー通信を行う
/// </summary>
public class ServerCommunicator
{
    /// <summary>
    /// サーバー通信の実行を行う
    /// </summary>
    /// <param name="request">送信するリクエスト。HTTPメソッドのタイプに応じたメソッドが使用されます。</param>
    /// <param name="completion">通信が終了した際に呼ばれる処理。引数となるリスポンスの内容はnullになる可能性があります。</param>
    /// <param name="validator">正しいレスポンスが生成されているか検証するValidatorを渡す。指定がない場合AppResponseValidatorでチェックされる</param>
    public static void Load(ServerRequest request, Action<ServerResponse> completion, IResponseValidator validator = null)
    {
        LoadWithCallbacks(request, completion, null, null, validator);
    }

    public static void Load(ServerRequest request, Action<ServerResponse> completion, Action onStartCallback, Action<ResourceLoader> onUpdateCallback, IResponseValidator validator = null)
    {
        LoadWithCallbacks(request, completion, onStartCallback, onUpdateCallback, validator);
    }

    /// <summary>
    /// サーバー通信の実行を行う
    /// </summary>
    /// <param name="request">送信するリクエスト。HTTPメソッドのタイプに応じたメソッドが使用されます。</param>
    /// <param name="completion">通信が終了した際に呼ばれる処理。引数となるリスポンスの内容はnullになる可能性があります。</param>
    /// <param name="onStartCallback">アセットのロードが開始される前に呼ばれるコールバック</param>
    /// <param name="onUpdateCallback">アセットのロードが完了した際に後続で呼ばれるコールバック</param>
    private static void LoadWithCallbacks(ServerRequest request, Action<ServerResponse> completion, Action onStartCallback, Action<ResourceLoader> onUpdateCallback, IResponseValidator validator)
    {
        GKHttpClient httpClient = new GKHttpClient();

        ServerConnection.Begin(request, httpClient);

        // レスポンスに対して共通で行う処理
        Action<GKHttpClient> handleResponse = (_rest) => {

            // ローディング処理を終了する
            ServerConnection.End(_rest);

            // httpClientの結果からリクエストに対応するレスポンスを生成する
            var response = request.CreateResponseAndInitialize(_rest);

            // validatorはnull時はデフォルトvalidatorを使用するので、渡さない時は必ずデフォルトvalidatorがチェックを行う
            if (!IsValidResponse(validator, response)) {
                // When the validator rejects the response, completion is not called for this
                // request; AppResponseValidator rejects after relaunching or redirecting.
                return;
            }

            if (response.AppStatusCode != AppStatus.Code.OK) {
                LogUtil.DebugLog("REST failed: " + response.AppStatusCode + " (" + request.URL + ")");
                completion(response);
                return;
            }

            LogUtil.DebugLog("REST succeeded (" + request.URL + ")");

            if (!response.HasAssets()) {
                completion(response);
                return;
            }

            // アセットがあればロードを行う
            var loader = new ResourceLoader();

            // onStartCallback runs synchronously just before the asset work starts, and only for
            // OK responses that carry assets.
            if (onStartCallback != null) {
                onStartCallback();
            }

            if (onUpdateCallback != null) {
                loader.OnUpdateLoadingAssets = onUpdateCallback;
            }

            // 音声ファイルだけはアセットストアに格納して使い回す
            AudioAssetStore.SharedInstance.Store(response.AssetDictionary);

            // AudioAssetStoreで保持しているアセットは除外をする
            List<string> needRemovedAssetCodes = new List<string>();
            // Matching codes are collected first and changed in a second loop, because assigning
            // to a Dictionary while enumerating it invalidates the enumerator.
            foreach (var pair in response.AssetDictionary) {
                if (AudioAssetStore.SharedInstance.ContainsAssetCode(pair.Key)) {
                    needRemovedAssetCodes.Add(pair.Key);
                }
            }
            foreach (var removingAssetCode in needRemovedAssetCodes) {
                // The cached asset replaces the response's entry, so the IsAudio and IsLoaded
                // checks below see the stored copy.
                var cachedAsset = AudioAssetStore.SharedInstance.Get(removingAssetCode);
                if (response.AssetDictionary.ContainsKey(removingAssetCode)) {
                    response.AssetDictionary[removingAssetCode] = cachedAsset;
                }
            }

            // 音声アセットは起動時にプリロードしておくので読み込まない
            Dictionary<string, Asset> removedAudioAssets = new Dictionary<string, Asset>();
            foreach (var assetPair in response.AssetDictionary) {
                // The load set keeps every asset except those that are both audio and already
                // loaded. For example, a cached and loaded bgm is skipped, while an image or an
                // unloaded audio asset is loaded.
                if (!assetPair.Value.IsAudio || !assetPair.Value.IsLoaded) {
                    removedAudioAssets.Add(assetPair.Key, assetPair.Value);
                }
            }

            // 遅延ロードするアセットは除外
            if (response.LazyAssetCodes != null) {
                foreach (var lazyAssetCode in response.LazyAssetCodes) {
                    // Removing a code that is not in the load set does nothing.
                    removedAudioAssets.Remove(lazyAssetCode);
                }
            }

            // 最終的に残ったAudioClipアセットだけリクエストから除去する
            foreach (var removedAssetCode in needRemovedAssetCodes) {
                // Codes held by AudioAssetStore are removed from the response entirely, so after
                // loading they are not written back either.
                if (response.AssetDictionary.ContainsKey(removedAssetCode)) {
                    response.AssetDictionary.Remove(removedAssetCode);
                }
            }

            if (request is PreloadAssetsRequest) {
                loader.RequestIsPreloadAssetRequest = true;
            }

            // Example: the assets are bgm (held by the store and loaded), img, and lazyImg, which
            // is lazy. bgm is swapped for the cached copy and then removed from the response, and
            // the loader gets only img. Afterwards img is replaced with the loaded Asset, while
            // lazyImg stays as the response created it.
            loader.Load(removedAudioAssets, (_loader) => {
                // アセットのロードに失敗した場合、通信自体は成功しているが、必要なアセットが欠けた状態なので、失敗レスポンスを返す
                if (_loader.IsErrorOccurred) {
                    LogUtil.DebugLog("Loading AssetBundle failed");
                    response.AppStatusCode = AppStatus.Code.NetworkError;
                    completion(response);
                } else {
                    // アセットのロードが完了したらレスポンスの中身を吸出し直す
                    LogUtil.DebugLog("Loading AssetBundle succeeded");
                    foreach (var pair in _loader.DestAssetDictionary)                     {
                        if (response.AssetDictionary.ContainsKey(pair.Key)) {
                            response.AssetDictionary[pair.Key] = pair.Value; // 中身をぶっこぬいて、Assetを置き換える
                        }
                    }

                    completion(response);
                }
            });
        };

        Dictionary<string, object> parameters = request.QueryDictionary;
        if (parameters == null) {
            parameters = new Dictionary<string, object>();
        }
        // Add throws if the query dictionary already holds _et or android_id, so the request's
        // parameters must not contain these keys.
        parameters.Add("_et", DateTimeUtil.ToUnixTime(System.DateTime.Now));
        parameters.Add("android_id", Service<UserNativeSettingService>.SharedInstance.PlatformID);
        // Method types other than GET and POST send nothing, so neither handleResponse nor
        // completion runs.
        switch (request.MethodType) {
            case MethodType.GET:
                httpClient.GET(request.URL, parameters, handleResponse, 10f);
                break;
            case MethodType.POST:
                httpClient.POST(request.URL, parameters, handleResponse, 10f);
                break;
        }
    }

    /// <summary>
    /// 通信結果としてAppStatusを確認してハンドリング
    /// </summary>
    static bool IsValidResponse(IResponseValidator validator, ServerResponse response)
    {
        if (validator == null) {
            // A null validator falls back to AppResponseValidator; pass a ResponseValidator to
            // accept every response.
            validator = new AppResponseValidator();
        }

        return validator.Validate(response);
    }
}
