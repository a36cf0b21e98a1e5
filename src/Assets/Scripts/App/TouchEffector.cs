/*
 * Spawns a short-lived copy of an effect template wherever the primary mouse button or touch goes
 * down, placed in the coordinate space of the parent UI root. Update polls for the press.
 * ShowEffect clones the template under this object, positions the clone with ScreenToLocal and
 * schedules its destruction after effectLifetime seconds. The effects list tracks clones that may
 * still be alive, so SetActive(false) can remove them all at once. While inactive, no new clones
 * are made.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// 画面をタッチした位置にエフェクトを表示する
/// AppApplication が UI Root 直下に1つ生成し、SetActive で有効/無効を切り替える
/// </summary>
public class TouchEffector : MonoBehaviour
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Common/TouchEffector"); }
    }

    [SerializeField]
    private GameObject effectPrefab;

    [SerializeField]
    private float effectLifetime = 0.5f;

    private bool isActive = true;
    /// <summary>
    /// Destroyed clones compare equal to null in Unity, so entries that have timed out are pruned
    /// on the next ShowEffect.
    /// </summary>
    private readonly List<GameObject> effects = new List<GameObject>();

    public void SetActive(bool isActive)
    {
        this.isActive = isActive;
        if (!isActive)
        {
            // 表示中のエフェクトを消す
            foreach (var effect in effects)
            {
                if (effect != null)
                {
                    Destroy(effect);
                }
            }
            effects.Clear();
        }
    }

    private void Awake()
    {
        // プレハブ内に置かれたエフェクトのひな形は表示しない
        if (effectPrefab != null && effectPrefab.transform.parent == transform)
        {
            // The template may sit inside this object's prefab; hiding it stops it showing as a
            // stray effect, and each clone is activated explicitly in ShowEffect.
            effectPrefab.SetActive(false);
        }
    }

    private void Update()
    {
        if (!isActive || effectPrefab == null)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            ShowEffect(Input.mousePosition);
        }
    }

    private void ShowEffect(Vector3 screenPosition)
    {
        var effect = GameObjectUtil.CreateGameObject(effectPrefab, gameObject);
        effect.transform.localPosition = ScreenToLocal(screenPosition);
        effect.SetActive(true);
        // Clones already removed by the timed Destroy compare equal to null, so this keeps the
        // list from growing with every tap.
        effects.RemoveAll(_effect => _effect == null);
        effects.Add(effect);
        Destroy(effect, effectLifetime);
    }

    // スクリーン座標(左下原点のピクセル)を UI Root の仮想解像度の座標(中央原点)に変換する
    private Vector3 ScreenToLocal(Vector3 screenPosition)
    {
        float height = Screen.height;
        var root = GetComponentInParent<UIRoot>();
        if (root != null)
        {
            height = root.activeHeight;
        }
        // Virtual-to-real height ratio, used for both axes. Example: screen 1080x1920 with
        // activeHeight 1280 gives scale 0.667, so a tap at (1080, 1920) maps to (360, 640). A zero
        // screen height falls back to 1 to avoid dividing by zero.
        float scale = Screen.height > 0 ? height / Screen.height : 1f;
        return new Vector3((screenPosition.x - Screen.width * 0.5f) * scale, (screenPosition.y - Screen.height * 0.5f) * scale, 0f);
    }
}
