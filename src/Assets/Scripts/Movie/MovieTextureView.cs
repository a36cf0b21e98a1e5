/*
 * Full-screen movie layer whose Play overloads only record the file name, the auto-close and skip
 * flags and the completion callback, then set the playing flag and show the texture. A following
 * Update sees that flag and calls Finish. Finish clears the flag, closes the layer when auto-close
 * is set and invokes the callback. OnClickSkip reaches Finish sooner, but only for plays started
 * as cancelable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ムービーを全画面で再生するView
/// 再生できるムービーが無いため、再生は直後のフレームで終わり、完了を通知する
/// </summary>
public class MovieTextureView : UILayerView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/MovieTextureView"); }
    }

    public enum MovieFilename
    {
        Opening,
    }

    /// <summary>
    /// Play(MovieFilename) indexes this map directly, so an enum value without an entry throws
    /// KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<MovieFilename, string> fileNames = new Dictionary<MovieFilename, string>
    {
        { MovieFilename.Opening, "opening.mp4" },
    };

    [SerializeField]
    private UITexture movieTexture;

    private string playingFileName;
    private bool isAutoClose;
    private bool isCancelable;
    private bool isPlaying;
    private Action onCompletedCallback;

    public string PlayingFileName
    {
        get { return playingFileName; }
    }

    public bool IsPlaying
    {
        get { return isPlaying; }
    }

    /// <summary>
    /// アプリに同梱のムービーを再生する
    /// </summary>
    public void Play(MovieFilename movieFilename, bool isAutoClose, Action onCompletedCallback)
    {
        StartPlaying(fileNames[movieFilename], isAutoClose, false, onCompletedCallback);
    }

    /// <summary>
    /// ファイル名で指定したムービーを再生する(終了後は閉じる)
    /// </summary>
    public void Play(string filename, bool isCancelable, Action onCompletedCallback)
    {
        StartPlaying(filename, true, isCancelable, onCompletedCallback);
    }

    /// <summary>
    /// スキップ(キャンセル可能な場合のみ)
    /// </summary>
    public void OnClickSkip()
    {
        if (isPlaying && isCancelable)
        {
            Finish();
        }
    }

    private void StartPlaying(string filename, bool isAutoClose, bool isCancelable, Action onCompletedCallback)
    {
        playingFileName = filename;
        this.isAutoClose = isAutoClose;
        this.isCancelable = isCancelable;
        this.onCompletedCallback = onCompletedCallback;
        // Set last, so that Update, which checks only this flag, finishes the play with the values
        // stored above.
        isPlaying = true;
        if (movieTexture != null)
        {
            movieTexture.gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        if (isPlaying)
        {
            // 再生するムービーの中身が無いので、再生はすぐに終わる
            Finish();
        }
    }

    private void Finish()
    {
        isPlaying = false;
        // The callback is taken and cleared before anything else runs, so a later Finish from
        // Update or a skip cannot invoke it a second time; Close runs before the callback.
        var callback = onCompletedCallback;
        onCompletedCallback = null;
        if (isAutoClose)
        {
            Close();
        }
        if (callback != null)
        {
            callback();
        }
    }
}
