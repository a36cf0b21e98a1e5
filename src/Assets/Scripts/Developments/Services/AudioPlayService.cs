/*
 * Plays BGM, SE and voice clips through a fixed pool of AudioSource children that Awake builds,
 * ten per layer, with each layer sharing one volume from volumeMap. A play request gets a clip,
 * either directly or by loading an asset by its code. It then takes the first idle source of the
 * layer, tags that source's GameObject with the caller's key and starts it. Stopping works by
 * layer, by key or for everything, and layers flagged in fadeOutMap stop by attaching a
 * CallBackPerInterval that steps the volume down. That component, when its Key is the fadeOut key,
 * is how the IsPlaying checks tell a fading source from a playing one. Awake must run before any
 * other member, since every method indexes audioSourcesMap.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// オーディオの再生を担うサービス
/// BGM,SE,Voiceの再生を実施できる
/// BGMでは二重再生の抑制が可能
/// </summary>
public class AudioPlayService : Service<AudioPlayService>
{
    /// <summary>
    /// オーディオレイヤータイプ
    /// もし追加する場合はaudioSourcesMapループの影響を受けるので
    /// 初期化処理の条件変更も必要
    /// </summary>
    public enum AudioLayerType
    {
        /// <summary>
        /// BGM
        /// </summary>
        BGM,

        /// <summary>
        /// SE
        /// </summary>
        SE,

        /// <summary>
        /// ボイス
        /// </summary>
        Voice
    }

    /// <summary>
    /// オーディオソースマップ
    /// key:オーディオレイヤータイプ
    /// value:オーディオソースのリスト(リストの個数 = レイヤーごとに一度に再生できるオーディオの数)
    /// </summary>
    Dictionary<AudioLayerType, List<AudioSource>> audioSourcesMap;

    //リストの個数 = レイヤーごとに一度に再生できるオーディオの数
    private const int MaxNumAudiosPlayingSameTimePerLayer = 10;

    /// <summary>
    /// ボリュームマップ
    /// key:オーディオレイヤータイプ
    /// value:ボリューム
    /// </summary>
    Dictionary<AudioLayerType, float> volumeMap = new Dictionary<AudioLayerType, float>()
    {
        {AudioLayerType.BGM,  DefaultBgmVolume},
        {AudioLayerType.SE,   DefaultSEVolume},
        {AudioLayerType.Voice,DefaultVoiceVolume}
    };

    //デフォルトのボリューム
    private const float DefaultBgmVolume = 1.0f;

    /// <summary>
    /// Layer volumes start at full scale, and ChangeVolume keeps later values in the range 0 to 1.
    /// </summary>
    private const float DefaultSEVolume = 1.0f;
    private const float DefaultVoiceVolume = 1.0f;

    /// <summary>
    /// オーディオを即効停止せず、フェードアウトして停止させるかの設定を保持するマップ
    /// key:オーディオレイヤータイプ
    /// value:オーディオがfadeoutで停止させるかどうか(true →fadeout)
    /// </summary>
    Dictionary<AudioLayerType, bool> fadeOutMap = new Dictionary<AudioLayerType, bool>()
    {
        {AudioLayerType.BGM,   true},
        {AudioLayerType.SE,    false},
        {AudioLayerType.Voice, false}
    };


    //フェードアウトするときのintervalの秒数
    readonly float fadeIntervalTime = 0.017f; // 60Hz

    //フェードアウトするときのボリューム整数値
    readonly float defaultFadeIntervalVolume = 0.04f;

    //フェードアウト終了時の音量
    readonly float fadeOutStopVolume = 0.0f;

    // フェードの音量差分が以下の値以下であれば、音量が等しいとみなす
    readonly float volumeDifferenceThreshold = 0.00001f;

    // CallBackPerIntervalを呼んだ際のKey
    readonly string fadeOutCallbackKey = "fadeOut";

    /// <summary>
    /// フェードアウトの間隔分のボリューム値を算出する
    /// </summary>
    /// <returns></returns>
    private float CalcFadeIntervalVolume()
    {
        // A fresh AppSetting is read on every call, so each new fade uses the current power saving
        // setting. The step then stays fixed for the rest of that fade, because callers capture it
        // once.
        AppSetting appSetting = new AppSetting();
        switch (appSetting.PowerSaving)
        {
            // Low power saving doubles the step, so a fade from volume 1.0 takes 13 steps of 0.08
            // instead of 25 steps of 0.04.
            case AppSetting.PowerSavingState.Low:
                return defaultFadeIntervalVolume * 2;
            // High power saving halves the step to 0.02, so the same fade takes 50 steps.
            case AppSetting.PowerSavingState.High:
                return defaultFadeIntervalVolume / 2;
            default:
                return defaultFadeIntervalVolume;
        }
    }

    /// <summary>
    /// 起動時に、オーディオレイヤータイプの個数だけ
    /// レイヤーごとに一度に再生できるオーディオ個数 + 1(リスナー)のゲームオブジェクトを生成する
    /// </summary>
    private void Awake()
    {
        // The listener is added to the service's own GameObject rather than to a new child.
        gameObject.AddComponent<AudioListener>();

        audioSourcesMap = new
            Dictionary<AudioLayerType, List<AudioSource>>();
        // Enum.GetValues makes the pool follow the enum: each layer gets ten sources, so three
        // layers give thirty sources.
        foreach (AudioLayerType audioLayerType in Enum.GetValues(typeof(AudioLayerType)))
        {
            List<AudioSource> audioSources = new List<AudioSource>();
            for (int i = 0; i < MaxNumAudiosPlayingSameTimePerLayer; i++)
            {
                AudioSource audioSource =
                    GameObjectUtil.CreateGameObject<AudioSource>(gameObject, audioLayerType.ToString());
                // The index starts empty. Play replaces it with the caller's key, and Stop(string)
                // compares against it to find the sources started under that key.
                audioSource.gameObject.SetIndex(string.Empty);
                audioSources.Add(audioSource);
            }

            audioSourcesMap.Add(audioLayerType, audioSources);

            // The layer volume is pushed to the new sources only after the list is registered,
            // because ApplyVolume reads the sources from audioSourcesMap.
            ApplyVolume(audioLayerType);
        }
    }

    /// <summary>
    /// ボリュームを取得
    /// </summary>
    /// <param name="layerType">Layer type.</param>
    public float GetCurrentVolume(AudioLayerType layerType)
    {
        // Returns the layer setting, not the volume of any source, since Play scales source volume
        // per call and fades change it over time.
        return volumeMap[layerType];
    }

    /// <summary>
    /// ボリュームを変更する
    /// </summary>
    /// <param name="layerType">Layer type.</param>
    /// <param name="volume">Volume.</param>
    public void ChangeVolume(AudioLayerType layerType, float volume)
    {
        // ボリュームを0以上1以下に収める
        if (volume < 0)
        {
            // Out-of-range input is clamped rather than rejected: -0.2 becomes 0 and 1.5 becomes
            // 1.
            volume = 0;
        }
        else if (volume > 1)
        {
            volume = 1;
        }

        volumeMap[layerType] = volume;

        // Applying resets every source of the layer to the plain layer volume, dropping the
        // per-call scale from Play and any partial fade. For example, a source started at layer
        // 0.5 with volume 0.5 plays at 0.25, and after ChangeVolume to 0.8 it plays at 0.8.
        ApplyVolume(layerType);
    }

    /// <summary>
    /// オーディオレイヤーのボリュームを反映させる
    /// </summary>
    /// <param name="audioLayerType"></param>
    private void ApplyVolume(AudioLayerType audioLayerType)
    {
        List<AudioSource> audioSources = audioSourcesMap[audioLayerType];

        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.volume = volumeMap[audioLayerType];
        }
    }

    /// </summary>
    /// オーディオの再生状態の確認(すべてのレイヤーが対象)
    /// </summary>
    /// <returns><c>true</c>, if playing was ised, <c>false</c> otherwise.</returns>
    /// <param name="assetCode"> チェックするアセットのコード</param>
    /// <param name="isRegardedInFadingoutAsPlaying">フェードアウト中であっても再生中と判定するか</param>
    public bool IsPlaying(string assetCode, bool isRegardedInFadingoutAsPlaying = false)
    {
        // Checks the layers in enum order and returns as soon as one reports the asset.
        foreach (AudioLayerType audioLayerType in Enum.GetValues(typeof(AudioLayerType)))
        {
            if (IsPlaying(audioLayerType, assetCode, isRegardedInFadingoutAsPlaying))
            {
                return true;
            }
        }

        return false;
    }

    /// </summary>
    /// 指定レイヤーの再生状態の確認
    /// </summary>
    /// <returns><c>true</c>, if playing was ised, <c>false</c> otherwise.</returns>
    public bool IsPlaying(AudioLayerType layerType)
    {
        List<AudioSource> audioSources = audioSourcesMap[layerType];

        foreach (AudioSource audioSource in audioSources)
        {
            // Idle sources are skipped, and sources that are fading out are not counted as
            // playing.
            if (!audioSource.isPlaying)
            {
                continue;
            }

            CallBackPerInterval callBackPerInterval =
                audioSource.gameObject.GetComponent<CallBackPerInterval>();
            // Only a component whose Key is fadeOutCallbackKey marks a fade-out; ChangeBGMVolume
            // adds the same component type without setting Key.
            if (callBackPerInterval != null &&
                callBackPerInterval.Key == this.fadeOutCallbackKey)
            {
                continue;
            }

            return true;
        }

        return false;
    }

    /// </summary>
     /// オーディオの再生状態の確認
     /// </summary>
     /// <returns><c>true</c>, if playing was ised, <c>false</c> otherwise.</returns>
     /// <param name="layerType">audioレイヤー</param>
     /// <param name="isRegardedInFadingoutAsPlaying">フェードアウト中であっても再生中と判定するか</param>
    public bool IsPlaying(AudioLayerType layerType, string assetCode, bool isRegardedInFadingoutAsPlaying = false)
    {
        List<AudioSource> audioSources = audioSourcesMap[layerType];

        foreach (AudioSource audioSource in audioSources)
        {
            // A source counts only when it is playing a clip whose name exactly equals the asset
            // code; the comparison is case-sensitive.
            if (!audioSource.isPlaying || audioSource.clip == null ||
                !audioSource.clip.name.Equals(assetCode))
            {
                continue;
            }

            // The first matching source decides the answer. If that source is fading out and fades
            // are not counted, the result is false and the other sources of the layer are not
            // examined.
            if (!isRegardedInFadingoutAsPlaying)
            {
                CallBackPerInterval callBackPerInterval =
                    audioSource.gameObject.GetComponent<CallBackPerInterval>();
                if (callBackPerInterval != null &&
                    callBackPerInterval.Key == this.fadeOutCallbackKey)
                {
                    return false;
                }
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// 1回だけオーディオを再生する
    /// </summary>
    /// <param name="key">オーディオ再生をグループ化するキー</param>
    /// <param name="assetCode">オーディオアセットのキー</param>
    /// <param name="audioLayer">オーディオのレイヤー</param>
    /// <param name="stopPreviousAudio">他レイヤーで、すでに再生中のオーディオを止めるかどうか</param>
    /// <param name="volume">オーディオボリューム</param>
    /// <param name="delay">再生までのタイムラグ</param>
    /// <param name="_isLoop">止めるまで繰り返し再生するかどうか</param>
    public void PlayOnce(
        string key, string assetCode,
        AudioLayerType audioLayer,
        bool stopPreviousAudio = false,
        float volume = 1.0f,
        float delay = 0.0f,
        bool _isLoop = false)
    {
        // An unknown asset code is ignored and raises no error.
        Asset audioAsset =
            SingletonInstance<AudioAssetStore>.SharedInstance.Get(assetCode);
        if (audioAsset != null)
        {
            // Playback happens inside this callback, whenever the asset store delivers the clip; a
            // null clip plays nothing.
            audioAsset.LazyGetMainAsset<AudioClip>(nullableAudioClip =>
            {
                if (nullableAudioClip != null)
                {
                    Play(key, nullableAudioClip, audioLayer, _isLoop, stopPreviousAudio, volume, delay);
                }
            });
        }
    }

    /// <summary>
    /// ループでオーディオを再生する
    /// </summary>
    /// <param name="key">オーディオ再生をグループ化するキー</param>
    /// <param name="assetCode">オーディオアセットのキー</param>
    /// <param name="audioLayer">オーディオのレイヤー</param>
    /// <param name="stopPreviousAudio">他レイヤーで、すでに再生中のオーディオを止めるかどうか</param>
    /// <param name="volume">オーディオボリューム</param>
    /// <param name="delay">再生までのタイムラグ</param>
    public void PlayLoop(
        string key, string assetCode,
        AudioLayerType audioLayer,
        bool stopPreviousAudio = false,
        float volume = 1.0f,
        float delay = 0.0f)
    {
        Asset audioAsset =
            SingletonInstance<AudioAssetStore>.SharedInstance.Get(assetCode);
        if (audioAsset != null)
        {
            audioAsset.LazyGetMainAsset<AudioClip>(nullableAudioClip =>
            {
                // The duplicate check runs when the clip arrives, not when PlayLoop is called, and
                // it skips playback if the same asset already plays on this layer. A source that
                // is fading out does not count, so a BGM can start again while its previous
                // instance fades.
                if (!IsPlaying(audioLayer, assetCode))
                {
                    // A null clip is passed on as is, and Play returns early on it.
                    Play(key, nullableAudioClip, audioLayer, true, stopPreviousAudio, volume, delay);
                }
            });
        }
    }

    /// <summary>
    /// These overloads take a clip directly, so they skip both the asset lookup and PlayLoop's
    /// duplicate check.
    /// </summary>
    public void PlayOnce(string key, AudioClip audioClip, AudioLayerType audioLayer, bool stopPreviousAudio = false, float volume = 1.0f, float delay = 0.0f) { Play(key, audioClip, audioLayer, false, stopPreviousAudio, volume, delay); }
    public void PlayLoop(string key, AudioClip audioClip, AudioLayerType audioLayer, bool stopPreviousAudio = false, float volume = 1.0f, float delay = 0.0f) { Play(key, audioClip, audioLayer, true, stopPreviousAudio, volume, delay); }

    /// <summary>
    /// オーディオレイヤーを指定してオーディオを再生する
    /// </summary>
    /// <param name="audioClip"></param>
    /// <param name="audioLayer"></param>
    /// <param name="isLoop"></param>
    private void Play(string key, AudioClip audioClip, AudioLayerType audioLayer, bool isLoop, bool stopPreviousAudio,
        float volume, float delay)
    {
        if (audioClip == null)
        {
            return;
        }

        // stopPreviousAudio stops the layer being played into. On the BGM layer the old sources
        // keep playing while they fade, so the new clip takes a different idle source.
        if (stopPreviousAudio)
        {
            Stop(audioLayer);
        }

        // When all ten sources of the layer are busy, nothing plays and no error is raised.
        AudioSource audioSource = GetFreeAudioSource(audioLayer);
        if (audioSource != null)
        {
            audioSource.clip = audioClip;
            audioSource.loop = isLoop;
            // The per-call volume multiplies the layer volume: a layer at 0.8 with volume 0.5
            // gives 0.4.
            audioSource.volume = volumeMap[audioLayer] * volume;
            // A spatial blend of zero plays the clip as 2D sound, unaffected by where the listener
            // is.
            audioSource.spatialBlend = 0;
            // The key is stored on the source's GameObject so that Stop(string) can later stop
            // this playback alone.
            audioSource.gameObject.SetIndex(key);
            if (delay > 0)
            {
                audioSource.PlayDelayed(delay);
            }
            else
            {
                audioSource.Play();
            }
        }
    }

    /// <summary>
    /// すべてのオーディオを停止する
    /// </summary>
    public void StopAll()
    {
        // Each layer uses its own stop mode, so BGM fades while SE and voice cut off at once.
        foreach (KeyValuePair<AudioLayerType, List<AudioSource>> kvp in audioSourcesMap)
        {
            Stop(kvp.Key);
        }
    }

    /// <summary>
    /// すべてのオーディオを即時停止する
    /// </summary>
    public void StopAllImmediately()
    {
        foreach (KeyValuePair<AudioLayerType, List<AudioSource>> kvp in audioSourcesMap)
        {
            List<AudioSource> audioSources = kvp.Value;

            foreach (AudioSource audioSource in audioSources)
            {
                // Any running fade or volume change is cancelled and its component removed before
                // stopping. This leaves no callback to change the source afterwards, and IsPlaying
                // no longer treats the source as fading.
                CallBackPerInterval callBackPerInterval =
                    audioSource.gameObject.GetComponent<CallBackPerInterval>();
                if (callBackPerInterval != null)
                {
                    callBackPerInterval.Doing = false;
                    Destroy(callBackPerInterval);
                }

                if (audioSource.isPlaying)
                {
                    audioSource.Stop();
                }
            }
        }
    }

    /// <summary>
    /// 指定したレイヤのオーディオを停止する
    /// </summary>
    public void Stop(AudioLayerType audioLayer)
    {
        List<AudioSource> audioSources = audioSourcesMap[audioLayer];
        foreach (AudioSource audioSource in audioSources)
        {
            if (audioSource.isPlaying)
            {
                // A source that is already fading is passed to FadeOutAndStop again, which reuses
                // its component and replaces the callback.
                if (fadeOutMap[audioLayer])
                {
                    FadeOutAndStop(audioSource);
                }
                else
                {
                    audioSource.Stop();
                }
            }
        }
    }

    /// <summary>
    /// 指定したレイヤのループを停止する
    /// </summary>
    public void StopLoop(AudioLayerType audioLayer)
    {
        List<AudioSource> audioSources = audioSourcesMap[audioLayer];
        foreach (AudioSource audioSource in audioSources)
        {
            // Only looping sources stop; one-shot sounds on the same layer play to their end.
            if (audioSource.isPlaying && audioSource.loop)
            {
                if (fadeOutMap[audioLayer])
                {
                    FadeOutAndStop(audioSource);
                }
                else
                {
                    audioSource.Stop();
                }
            }
        }
    }

    /// <summary>
    /// 複数オーディオを同時に再生する際に、指定のキーのオーディオのみ停止する
    /// </summary>
    /// <param name="key"></param>
    public void Stop(string key)
    {
        foreach (KeyValuePair<AudioLayerType, List<AudioSource>> kvp in audioSourcesMap)
        {
            foreach (AudioSource audioSource in kvp.Value)
            {
                // Destroyed sources or objects are skipped, since Unity's overloaded equality
                // makes a destroyed object compare equal to null.
                if (audioSource == null || audioSource.gameObject == null)
                {
                    continue;
                }

                // A finished source keeps the key from its last Play, and the isPlaying test keeps
                // such sources out.
                if (!audioSource.gameObject.GetIndex().Equals(key) ||
                    !audioSource.isPlaying)
                {
                    continue;
                }

                // The stop mode follows the layer that the matching source belongs to.
                if (fadeOutMap[kvp.Key])
                {
                    FadeOutAndStop(audioSource);
                }
                else
                {
                    audioSource.Stop();
                }
            }
        }
    }

    /// <summary>
    /// 指定したアセットをUnloadAllで使用されないように事前処理をする
    /// 現在はAudioSourceが停止中の場合、処理をスキップする
    /// </summary>
    /// <param name="assetCode"></param>
    public void UnsetAudioClip(string assetCode)
    {
        //現在再生中のアセットの場合は処理せずに終了する
        //フェードアウト中でも再生扱い
        if (IsPlaying(assetCode,true))
        {
            return;
        }
 
        // At this point no source plays the asset, so the loop only drops references held by idle
        // sources that last played it.
        foreach (KeyValuePair<AudioLayerType, List<AudioSource>> kvp in audioSourcesMap)
        {
            List<AudioSource> audioSources = kvp.Value;

            foreach (AudioSource audioSource in audioSources)
            {
                if (audioSource.isPlaying)
                {
                    continue;
                }

                if (audioSource.clip == null)
                {
                    continue;
                }

                if (audioSource.clip.name.Equals(assetCode))
                {
                    audioSource.clip = null;
                }
            }
        }
    }

    /// <summary>
    /// フェードアウトして停止させる
    /// </summary>
    /// <param name="audioSource"></param>
    private void FadeOutAndStop(AudioSource audioSource)
    {
        // Only a playing source gets a fade; a stopped source is left as it is.
        if (audioSource.isPlaying)
        {
            CallBackPerInterval changeVolume = audioSource.gameObject.
                GetComponent<CallBackPerInterval>();
            // An existing component, such as one added by ChangeBGMVolume, is reused and its
            // callback replaced, so one component drives the source.
            if (changeVolume == null)
            {
                changeVolume = audioSource.gameObject.
                    AddComponent<CallBackPerInterval>();
            }

            // The step is computed once here and captured by the callback.
            float fadeIntervalVolume = CalcFadeIntervalVolume();
            changeVolume.Interval = fadeIntervalTime;
            changeVolume.Key = fadeOutCallbackKey;
            changeVolume.Callback = () =>
            {
                // Worked example with the default step of 0.04 from volume 1.0: after 24 steps
                // about 0.04 remains, the 25th step goes below zero and is clamped to 0, and the
                // source stops.
                audioSource.volume -= fadeIntervalVolume;
                if (audioSource.volume < fadeOutStopVolume)
                {
                    audioSource.volume = fadeOutStopVolume;
                }

                // Comparing with a tolerance also ends the fade when float rounding leaves a tiny
                // remainder instead of exactly zero.
                if (AreVolumesEqual(audioSource.volume, fadeOutStopVolume))
                {
                    audioSource.Stop();
                    // Clearing Doing and destroying the component ends the callbacks and removes
                    // the marker that IsPlaying reads as a fade-out.
                    changeVolume.Doing = false;
                    Destroy(changeVolume);
                }
            };
            // Doing is switched on only after Interval, Key and Callback are all set.
            changeVolume.Doing = true;
        }
    }

    /// <summary>
    /// 再生できるオーディオソースがあればオーディオソースを返し、
    /// なければnullを返す
    /// </summary>
    /// <param name="audioLayer"></param>
    /// <returns></returns>
    private AudioSource GetFreeAudioSource(AudioLayerType audioLayer)
    {
        // Picks the first idle source in list order. A source that is fading out still reports
        // isPlaying, so it is never chosen.
        List<AudioSource> audioSources = audioSourcesMap[audioLayer];

        foreach (AudioSource audioSource in audioSources)
        {
            if (!audioSource.isPlaying)
            {
                return audioSource;
            }
        }

        return null;
    }

    /// <summary>
    /// BGMのボリュームを少しずつ変えることによって、ボリュームがフェードインして大きくなっていく
    /// </summary>
    /// <param name="to"></param>
    private void ChangeBGMVolume(float to)
    {
        // Moves every playing BGM source toward the target volume, using the same power-saving
        // step as fade-outs.
        var fadeIntervalVolume = CalcFadeIntervalVolume();
        List<AudioSource> audioSources = audioSourcesMap[AudioLayerType.BGM];
        foreach (AudioSource _audioSource in audioSources)
        {
            // コルーチ 図探索ン内で参照されるので new しちゃダメ → https://docs.microsoft.com/ja-jp/dotnet/csharp/language-reference/keywords/foreach-in
            AudioSource targetAudioSource = _audioSource;
            // Sources already at the target, within volumeDifferenceThreshold, are left alone.
            if (!targetAudioSource.isPlaying || AreVolumesEqual(targetAudioSource.volume, to))
            {
                continue;
            }

            CallBackPerInterval changeVolume = targetAudioSource.gameObject.GetComponent<CallBackPerInterval>();

            // A source that already has a CallBackPerInterval, whether fading out or changing
            // volume, is left to that component.
            if (changeVolume != null)
            {
                continue;
            }

            // The direction is fixed when the change starts. Going from 1.0 to 0.5 with step 0.04,
            // twelve steps reach 0.52, the thirteenth is clamped by Mathf.Max to exactly 0.5, and
            // then the component removes itself.
            if (targetAudioSource.volume > to)
            {
                changeVolume = targetAudioSource.gameObject.AddComponent<CallBackPerInterval>();
                changeVolume.Interval = fadeIntervalTime;
                changeVolume.Callback = () =>
                {
                    targetAudioSource.volume = Mathf.Max(targetAudioSource.volume - fadeIntervalVolume, to);
                    if (AreVolumesEqual(targetAudioSource.volume, to))
                    {
                        changeVolume.Doing = false;
                        Destroy(changeVolume);
                    }
                };

                changeVolume.Doing = true;
            }
            else
            {
                changeVolume = targetAudioSource.gameObject.AddComponent<CallBackPerInterval>();
                changeVolume.Interval = fadeIntervalTime;
                changeVolume.Callback = () =>
                {
                    // Mathf.Min stops the rise at the target, so the last step may be smaller than
                    // the interval volume.
                    targetAudioSource.volume = Mathf.Min(targetAudioSource.volume + fadeIntervalVolume, to);
                    if (AreVolumesEqual(targetAudioSource.volume, to))
                    {
                        changeVolume.Doing = false;
                        Destroy(changeVolume);
                    }
                };

                changeVolume.Doing = true;
            }
        }
    }

    private bool AreVolumesEqual(float volume1, float volume2)
    {
        // Volumes within 0.00001 of each other count as equal.
        return Mathf.Abs(volume1 - volume2) < volumeDifferenceThreshold;
    }
}
