/*
 * Spins the loading icon around its z axis once per frame for as long as the view is active.
 */
using UnityEngine;

/// <summary>
/// ヒント付きローディング中に出す「読み込み中」のアニメーション
/// 表示している間、アイコンを回し続ける
/// </summary>
public class HintLoadingAnimationView : PlainView
{
  private static readonly float rotationDegreesPerSecond = -360f;

  [SerializeField] private UIWidget loadingIcon;

  public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Common/HintLoadingAnimationView"); } }

  void Update()
  {
    if (loadingIcon == null)
    {
      return;
    }
    // Scaling by deltaTime keeps the speed at one full turn per second. At 60 fps each frame turns
    // about -6 degrees.
    loadingIcon.transform.Rotate(0f, 0f, rotationDegreesPerSecond * Time.deltaTime);
  }
}
