/*
 * Manages on-screen characters, keyed by asset code, for one view. Ready creates each character as
 * a hidden UITexture plane off-screen to the left. Show, SetPosition and Move change only the x
 * coordinate. Move only records the target, and the per-frame Update call advances it with easing
 * until FinishMove places the character and calls the completion. Motion calls only record names.
 * Clear destroys every character, and Find ignores characters whose GameObject has been destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Live2Dキャラクターの表示・移動・モーションを管理する(Live2DView が1つ持つ)
/// キャラクターはアセットのテクスチャを貼った平面として表示する。モーションは再生した時点で終わる
/// </summary>
public class Live2DService
{
    public static class Constants
    {
        public const string IdleMotionName = "idle";
        /// <summary>Move で時間を指定しない場合の移動時間</summary>
        public const float DefaultMoveDuration = 0.3f;
        /// <summary>キャラクターの表示の大きさ(UI座標)</summary>
        public static readonly Vector2 CharacterSize = new Vector2(400f, 1000f);
    }

    /// <summary>
    /// 表示中のキャラクター1体の状態
    /// </summary>
    private class Character
    {
        public GameObject GameObject;
        /// <summary>
        /// The same list instance is shared by all characters from one Ready call. GetMotionKeys
        /// hands out copies.
        /// </summary>
        public List<string> MotionKeys;
        public string MainMotion;
        public string SubMotion;
        public bool IsEffectMotion;
        public bool IsAutoSpeaking;

        /// <summary>
        /// Movement state read by Update and FinishMove. MoveFromX is the x where the current move
        /// began.
        /// </summary>
        public bool IsMoving;
        public float MoveFromX;
        public float MoveToX;
        public float MoveDuration;
        public float MoveElapsed;
        public iTween.EaseType MoveEaseType;
        public Action<string> MoveCompletion;
    }

    /// <summary>
    /// Static, so it is shared by every instance. Init only sets the flag.
    /// </summary>
    private static bool isInitialized;

    private readonly GameObject root;
    private readonly Dictionary<string, Character> characters = new Dictionary<string, Character>();

    /// <summary>
    /// アプリ起動時に一度だけ呼ぶ
    /// </summary>
    public static void Init()
    {
        isInitialized = true;
    }

    public static bool IsInitialized
    {
        get { return isInitialized; }
    }

    public Live2DService(GameObject root)
    {
        this.root = root;
    }

    /// <summary>
    /// キャラクター(key = アセットコード)を読み込み、画面外に非表示で置く
    /// </summary>
    public void Ready(Dictionary<string, Asset> characterAssets, Asset motionAsset, Action<bool> completion)
    {
        if (!isInitialized)
        {
            Init();
        }
        // Every character added by this call gets these keys.
        List<string> motionKeys = ReadMotionKeys(motionAsset);
        bool result = true;
        if (characterAssets != null)
        {
            foreach (KeyValuePair<string, Asset> pair in characterAssets)
            {
                // A null asset still adds the character, just without a texture, but the
                // completion reports false.
                if (pair.Value == null)
                {
                    result = false;
                }
                // A key already loaded by an earlier Ready is kept as it is. Its asset and motion
                // keys are not replaced.
                AddCharacter(pair.Key, pair.Value, motionKeys);
            }
        }
        if (completion != null)
        {
            completion(result);
        }
    }

    public bool HasCharacter(string key)
    {
        return key != null && characters.ContainsKey(key);
    }

    /// <summary>
    /// 指定のX座標に表示する
    /// </summary>
    public void Show(string key, float x)
    {
        Character character = Find(key);
        if (character == null)
        {
            return;
        }
        // A running move is cancelled without calling its completion.
        character.IsMoving = false;
        SetX(character, x);
        character.GameObject.SetActive(true);
    }

    public void SetActive(string key, bool active)
    {
        Character character = Find(key);
        if (character != null)
        {
            character.GameObject.SetActive(active);
        }
    }

    public void SetPosition(string key, float x)
    {
        Character character = Find(key);
        if (character == null)
        {
            return;
        }
        character.IsMoving = false;
        SetX(character, x);
    }

    public Vector2 GetPosition(string key)
    {
        Character character = Find(key);
        if (character == null)
        {
            // Unknown or destroyed characters report (0, 0).
            return Vector2.zero;
        }
        Vector3 position = character.GameObject.transform.localPosition;
        return new Vector2(position.x, position.y);
    }

    public void Move(string key, float x, Action<string> completion)
    {
        Move(key, x, Constants.DefaultMoveDuration, iTween.EaseType.easeOutQuad, completion);
    }

    /// <summary>
    /// X座標 x まで duration 秒かけて移動し、終わったら completion(key) を呼ぶ
    /// </summary>
    public void Move(string key, float x, float duration, iTween.EaseType easeType, Action<string> completion)
    {
        Character character = Find(key);
        if (character == null)
        {
            // A missing character still gets its completion, immediately, so callers waiting on it
            // can continue.
            if (completion != null)
            {
                completion(key);
            }
            return;
        }
        character.GameObject.SetActive(true);
        // Starts from the current x. A Move issued mid-move restarts from where the character is
        // and replaces the earlier completion without calling it.
        character.MoveFromX = character.GameObject.transform.localPosition.x;
        character.MoveToX = x;
        character.MoveDuration = duration;
        character.MoveElapsed = 0f;
        character.MoveEaseType = easeType;
        character.MoveCompletion = completion;
        character.IsMoving = true;
        // A zero or negative duration finishes before Move returns. This also keeps Update from
        // dividing by it.
        if (duration <= 0f)
        {
            FinishMove(key, character);
        }
    }

    /// <summary>
    /// 移動中のキャラクターを移動先に置いて移動を終える
    /// </summary>
    public void StopMove()
    {
        // Iterates over a copy, because a completion may add to or clear the dictionary while the
        // loop runs.
        foreach (KeyValuePair<string, Character> pair in new List<KeyValuePair<string, Character>>(characters))
        {
            if (pair.Value.IsMoving)
            {
                FinishMove(pair.Key, pair.Value);
            }
        }
    }

    /// <summary>
    /// モーションを再生する(再生は直ちに終わり、最後のポーズのままになる)
    /// </summary>
    public void Motion(string key, string mainMotion, string subMotion = null)
    {
        Character character = Find(key);
        if (character == null)
        {
            return;
        }
        // A null or empty name falls back to the idle motion.
        character.MainMotion = string.IsNullOrEmpty(mainMotion) ? Constants.IdleMotionName : mainMotion;
        character.SubMotion = subMotion;
    }

    public bool IsPlayingMotion(string key)
    {
        // Always false, since motions are treated as ending as soon as they are played.
        return false;
    }

    /// <summary>
    /// 最後に再生したモーション名
    /// </summary>
    public string CurrentMotion(string key)
    {
        Character character = Find(key);
        return character != null ? character.MainMotion : null;
    }

    public List<string> GetMotionKeys(string key)
    {
        Character character = Find(key);
        return character != null ? new List<string>(character.MotionKeys) : new List<string>();
    }

    /// <summary>
    /// 呼吸などの常時モーションの有効/無効
    /// </summary>
    public void SetEffectMotion(string key, bool b)
    {
        Character character = Find(key);
        if (character != null)
        {
            character.IsEffectMotion = b;
        }
    }

    /// <summary>
    /// 口パク(音声に合わせた自動の口の動き)の有効/無効
    /// </summary>
    public void AutoSpeak(string key, bool b)
    {
        Character character = Find(key);
        if (character != null)
        {
            character.IsAutoSpeaking = b;
        }
    }

    public bool IsAutoSpeaking(string key)
    {
        Character character = Find(key);
        return character != null && character.IsAutoSpeaking;
    }

    /// <summary>
    /// ワールド座標 worldPosition がキャラクターのどの部位に当たるか(当たらなければ null)
    /// </summary>
    public L2DHitArea.HitAreaType? Tap(string key, Vector2 worldPosition)
    {
        Character character = Find(key);
        // An inactive character cannot be tapped.
        if (character == null || !character.GameObject.activeInHierarchy)
        {
            return null;
        }
        Transform transform = character.GameObject.transform;
        // Uses the character's own z so the point lies on its plane. The result is in the
        // character's local space, which HitTest reads as relative to the center.
        Vector3 local = transform.InverseTransformPoint(new Vector3(worldPosition.x, worldPosition.y, transform.position.z));
        return L2DHitArea.HitTest(new Vector2(local.x, local.y), Constants.CharacterSize);
    }

    /// <summary>
    /// 移動を進める(Live2DView が毎フレーム呼ぶ)
    /// </summary>
    public void Update(float deltaTime)
    {
        foreach (KeyValuePair<string, Character> pair in new List<KeyValuePair<string, Character>>(characters))
        {
            Character character = pair.Value;
            if (!character.IsMoving || character.GameObject == null)
            {
                continue;
            }
            character.MoveElapsed += deltaTime;
            // Example with duration 0.3, moving from 0 to 300, at 0.1 s per frame. t is 0.333
            // (easeOutQuad gives 0.556, so x ≈ 167), then 0.667, then 1, where FinishMove sets x
            // exactly to 300.
            float t = Mathf.Clamp01(character.MoveElapsed / character.MoveDuration);
            if (t >= 1f)
            {
                FinishMove(pair.Key, character);
                continue;
            }
            float eased = Ease(character.MoveEaseType, t);
            SetX(character, character.MoveFromX + (character.MoveToX - character.MoveFromX) * eased);
        }
    }

    /// <summary>
    /// 全キャラクターを破棄する
    /// </summary>
    public void Clear()
    {
        // Running moves are dropped without calling their completions.
        foreach (Character character in characters.Values)
        {
            if (character.GameObject != null)
            {
                UnityEngine.Object.Destroy(character.GameObject);
            }
        }
        characters.Clear();
    }

    private void AddCharacter(string key, Asset asset, List<string> motionKeys)
    {
        if (characters.ContainsKey(key))
        {
            return;
        }
        var gameObject = new GameObject(key);
        gameObject.transform.parent = root.transform;
        gameObject.transform.localScale = Vector3.one;
        // Starts left of the screen and inactive until Show or Move activates it.
        gameObject.transform.localPosition = new Vector3(StoryConstants.X.LeftOffScreen, 0f, 0f);

        var texture = gameObject.AddComponent<UITexture>();
        texture.SetDimensions((int)Constants.CharacterSize.x, (int)Constants.CharacterSize.y);
        Texture2D mainTexture;
        // The texture is set only when the asset's main asset is a Texture2D. Otherwise the plane
        // has no texture.
        if (asset != null && Asset.TryGetMainAsset<Texture2D>(asset, out mainTexture))
        {
            texture.mainTexture = mainTexture;
        }
        gameObject.SetActive(false);

        characters.Add(key, new Character
        {
            GameObject = gameObject,
            MotionKeys = motionKeys,
            MainMotion = Constants.IdleMotionName,
        });
    }

    private Character Find(string key)
    {
        Character character;
        // Also returns null once the GameObject has been destroyed, through Unity's null check,
        // even though the entry is still in the dictionary.
        if (key == null || !characters.TryGetValue(key, out character) || character.GameObject == null)
        {
            return null;
        }
        return character;
    }

    private void FinishMove(string key, Character character)
    {
        character.IsMoving = false;
        SetX(character, character.MoveToX);
        // The completion is cleared before it is invoked, so it runs at most once. A new Move
        // started from inside it is not wiped out.
        Action<string> completion = character.MoveCompletion;
        character.MoveCompletion = null;
        if (completion != null)
        {
            completion(key);
        }
    }

    private static void SetX(Character character, float x)
    {
        Vector3 position = character.GameObject.transform.localPosition;
        position.x = x;
        character.GameObject.transform.localPosition = position;
    }

    private static float Ease(iTween.EaseType easeType, float t)
    {
        // linear and easeInQuad have their own curves. Every other type, including the default
        // easeOutQuad, uses out-quad.
        switch (easeType)
        {
            case iTween.EaseType.linear:
                return t;
            case iTween.EaseType.easeInQuad:
                return t * t;
            case iTween.EaseType.easeInOutQuad:
                // In-out quad: t = 0.25 gives 0.125 and t = 0.75 gives 0.875.
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            default:
                return 1f - (1f - t) * (1f - t);
        }
    }

    // モーション一覧: モーションアセットのテキスト(1行に1モーション名)。待機モーションは必ず含む
    private static List<string> ReadMotionKeys(Asset motionAsset)
    {
        var keys = new List<string> { Constants.IdleMotionName };
        TextAsset textAsset;
        if (motionAsset == null || !Asset.TryGetMainAsset<TextAsset>(motionAsset, out textAsset) || textAsset == null)
        {
            return keys;
        }
        foreach (string line in textAsset.text.Split('\n'))
        {
            // Strips the surrounding quotes, commas and brackets. For example, the line `
            // "wave",` gives wave, and `["idle",` gives idle, which is dropped as a duplicate.
            // Blank lines and repeated names are skipped, and idle always stays first.
            string name = line.Trim().Trim('"', ',', '[', ']').Trim();
            if (name.Length > 0 && !keys.Contains(name))
            {
                keys.Add(name);
            }
        }
        return keys;
    }
}
