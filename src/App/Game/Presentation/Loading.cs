/*
 * Shows hint text from Hints.Sample() during loading; a tap swaps in a new hint until SetFinished
 * marks loading done, after which a tap runs OnClickFinishAction. show() presents a separate
 * animation view and attaches the tap handlers, and close() closes the animation view that show()
 * created.
 */
using System;
using GameKit;
using UnityEngine;

public class HintLoadingView : UILayerView
{
  private bool finished = false;

  /// <summary>
  /// Loaded on the first access of Hints and then kept for all instances.
  /// </summary>
  private static HintMessages hints;
  private HintLoadingAnimationView animationView;

  [SerializeField] private UILabel hintMessage;
  [SerializeField] private UISprite starSprite;
  [SerializeField] private UITexture hitBoxTexture;
  [SerializeField] private UISprite touchScreenSprite;
  [SerializeField] private TouchEventListener touchEventListener;

  private static string ResourcePath = "FixedMessages/HintMessages";
  public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Common/HintLoadingView"); } }

  public System.Action OnClickFinishAction { get; set; }

  public static HintMessages Hints
  {
    get
    {
      if (hints == null)
      {
        hints = Resources.Load<HintMessages>(ResourcePath);
      }
      return hints;
    }
  }

  public void OnClickHintView()
  {
    // Once finished, UpdateHint below leaves the text unchanged.
    if (finished && OnClickFinishAction != null)
    {
      OnClickFinishAction();
    }
    UpdateHint();
  }

  public void UpdateHint()
  {
    if (!finished)
    {
      hintMessage.text = Hints.Sample();
    }
  }

  /// <summary>
  /// The UI switches to the tap prompt whatever the argument is, even when it is false.
  /// </summary>
  public void SetFinished(bool finished)
  {
    this.finished = finished;
    UIUtil.TrySetActive(animationView, false);
    UIUtil.TrySetActive(touchScreenSprite, true);
    UIUtil.TrySetActive(starSprite, false);
  }

  protected override void initialize()
  {
    hintMessage.text = Hints.Sample();
  }

  protected override void show()
  {
    animationView = AppApplication.PresentViewOnRootGameObject<HintLoadingAnimationView>(HintLoadingAnimationView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, false);
    animationView.Show();

    var listenerForLoadingAnimation = TouchEventListener.Get(touchEventListener.gameObject);
    // Only this listener can run the finish callback; the hit-box texture below just swaps hints.
    listenerForLoadingAnimation.onClick += delegate (GameObject _gameObject, Vector2 _position) { OnClickHintView(); };

    var listenerForTextureButton = TouchEventListener.Get(hitBoxTexture.gameObject);
    listenerForTextureButton.onClick += delegate (GameObject _gameObject, Vector2 _position) { UpdateHint(); };
  }

  protected override void close()
  {
    animationView.Close();
  }
}
