/*
 * Takes a screenshot of the current screen, plays a white flash over it and saves it as a PNG to
 * the device gallery through NativeGallery. Capture stores the caller's callbacks and
 * CheckPermission checks or requests gallery permission; only a granted permission reaches
 * DoCapture. DoCapture plays the Android shutter sound and runs a CaptureAsyncTask coroutine,
 * which reads the pixels, starts the flash, encodes the PNG and saves it. A denied or still
 * undecided permission ends the flow through onDeny or onShouldAsk without taking a picture.
 */
using UnityEngine;
using System.Collections;
using System;
using CielaSpike;
using GameKit;

/// <summary>
/// 閃光を伴うスクリーンショットを撮影し、ネイティブギャラリーに保存する
/// </summary>
public class CaptureMaker : MonoBehaviour
{
    [SerializeField]
    private WhiteCoverView coverView;

    /// <summary>撮影成功時に実行するコールバック</summary>
    private Action onComplete;

    /// <summary>写真へのアクセスが拒否された場合に実行するコールバック</summary>
    private Action onDeny;

    /// <summary>写真へのアクセスの拒否とともに、再度確認が必要になった場合に実行するコールバック</summary>
    private Action onShouldAsk;

    /// <summary>写真へのアクセスや撮影時にエラーが発生した場合に実行するコールバック</summary>
    private Action<string> onError;

    /// <summary>撮影画像のファイル名を生成する</summary>
    private static string GenerateFileName()
    {
        // A new GUID on each call keeps saved file names from colliding between captures.
        return "ensta_" + Guid.NewGuid().ToString() + ".png";
    }

    /// <summary>Android標準のシャッターSEを鳴らす</summary>
    private static void PlaySE()
    {
        // Goes through the Java bridge to Android's MediaActionSound, so it depends on the Android
        // runtime.
        AndroidJavaObject mediaActionSound = new AndroidJavaObject("android.media.MediaActionSound");
        mediaActionSound.Call("play", mediaActionSound.GetStatic<int>("SHUTTER_CLICK"));
    }

    /// <summary>
    /// 写真フォルダへの書き込みが許可されている場合はそのまま撮影し、
    /// 再度許可の確認が必要な場合は確認を行ってから撮影する
    /// </summary>
    public void Capture(Action onComplete, Action onDeny, Action onShouldAsk, Action<string> onError)
    {
        // The callbacks are kept in fields, so a second Capture call replaces them for any
        // permission result still pending; DoCapture then copies them into the task.
        this.onComplete = onComplete;
        this.onDeny = onDeny;
        this.onShouldAsk = onShouldAsk;
        this.onError = onError;

        // grantedNow is true only when the permission request just made was granted, which makes
        // the task wait before capturing.
        CheckPermission((grantedNow) => {
            DoCapture(grantedNow);
        });
    }

    /// <summary>撮影権限を確認し、要求して得られた権限で撮影を行う</summary>
    private void CheckPermission(Action<bool> completion)
    {
        switch (NativeGallery.CheckPermission()) {
        case NativeGallery.Permission.Denied:
            // 拒否されているなら終了する
            if (onDeny != null) {
                onDeny();
            }
            break;
        case NativeGallery.Permission.Granted:
            // 写真アクセス可能なら、ネイティブのストレージ撮影を呼ぶ
            completion(false);
            break;
        case NativeGallery.Permission.ShouldAsk:
            // システムポップアップを出すために初めて権限を要求してユーザーの応答を待つ
            switch (NativeGallery.RequestPermission()) {
            case NativeGallery.Permission.Denied:
                if (onDeny != null) {
                    onDeny();
                }
                break;
            case NativeGallery.Permission.Granted:
                // ユーザーがアクセスを許可した時もネイティブのストレージ撮影を呼ぶ（ファイル保存の仕組みの都合上すぐ撮影できないので保存を遅延させる指示を出す）
                completion(true);
                break;
            case NativeGallery.Permission.ShouldAsk:
                // 一応保険で、どのみち撮影までいかない
                if (onShouldAsk != null) {
                    onShouldAsk();
                }
                break;
            }
            break;
        }
    }

    /// <summary>シャッター音を鳴らして撮影と保存を行う</summary>
    private void DoCapture(bool grantedNow)
    {
        string fileName = GenerateFileName();
        // The task holds its own references to the callbacks, so a later Capture call does not
        // change where this capture reports.
        var task = new CaptureAsyncTask(fileName, coverView, onComplete, onError, grantedNow);
        PlaySE();
        AsyncTaskRunner.RunCoroutine(task.Run(), () => {
        });
    }

    private class CaptureAsyncTask
    {
        private byte[] pngBytes;

        private WhiteCoverView coverView;

        private readonly string fileName;

        private readonly Action onComplete;

        private readonly Action<string> onError;

        private readonly bool grantedNow;

        public CaptureAsyncTask(string fileName, WhiteCoverView coverView, Action onComplete, Action<string> onError, bool grantedNow)
        {
            this.fileName = fileName;
            this.coverView = coverView;
            this.onComplete = onComplete;
            this.onError = onError;
            this.grantedNow = grantedNow;
        }

        public IEnumerator Run()
        {
            // 必要に応じて権限承諾直後に一呼吸置く
            if (grantedNow) {
                yield return new WaitForSeconds(0.5f);
            }

            yield return Capture();
            yield return Write();
        }

        private IEnumerator Capture()
        {
            // Pixels are read only after the frame has finished rendering, and a second
            // end-of-frame wait follows the jump to the main thread before ReadPixels.
            yield return new WaitForEndOfFrame();

            // Unity メインスレッドへジャンプする
            yield return Ninja.JumpToUnity;

            int width = Screen.width;
            int height = Screen.height;
            var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            yield return new WaitForEndOfFrame();
            // ReadPixels runs before ShowFlash activates the white cover, so the cover does not
            // appear in the saved image.
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);

            // 白カバーを使ったフラッシュエフェクトを行う
            ShowFlash();
            Loading.SharedInstance.Show();

            tex.Apply();
            pngBytes = tex.EncodeToPNG();
            // The texture is destroyed once its PNG bytes are in pngBytes, which Write reads
            // afterwards.
            UnityEngine.Object.Destroy(tex);
        }

        // 画面を白く塗りつぶながら撮影演出を行う
        private void ShowFlash()
        {
            // The second fade is started from the first fade's completion callback, and the cover
            // is deactivated only after the second fade completes.
            coverView.TrySetActive(true);

            // 一番明るいタイミングで撮影してから、完全に消し去る
            coverView.Fade(0.1f, 0f, 0.8f, () => {
                    coverView.Fade(0.5f, 0.8f, 0f, () => {
                            coverView.TrySetActive(false);
                        });
                });
        }

        private IEnumerator Write()
        {
            // ギャラリーへの保存はメインスレッドから実行する
            yield return Ninja.JumpToUnity;

            // pngバイナリオブジェクトをギャラリーへ保存する
            NativeGallery.SaveImageToGallery(pngBytes, "あんすたグラム", fileName, (errMsg) => {
                // A null or empty error message means success; any other text is passed to
                // onError.
                if (string.IsNullOrEmpty(errMsg)) {
                    if (onComplete != null) {
                        onComplete();
                    }
                } else {
                    if (onError != null) {
                        onError(errMsg);
                    }
                }
            });
            // The loading indicator is hidden as soon as SaveImageToGallery returns, without
            // waiting for its callback.
            Loading.SharedInstance.Hide();
        }
    }
}
