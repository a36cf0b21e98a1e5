/*
 * Shows the title background. The view is hidden on Awake and activated only at the end of
 * Initialize, after its texture is set and, on full-screen roots, a height-fitting expander is
 * added. The view therefore never appears without its background.
 */
using UnityEngine;
using GameKit;

public class TitleView : PlainView
{
    [SerializeField] private UITexture backgroundTexture;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Title/TitleView"); }
    }

    void Awake()
    {
        gameObject.TrySetActive(false);
    }

    public void Initialize(Texture2D texture)
    {
        backgroundTexture.TrySetTexture(texture);
        if (AppApplication.RootController.IsFullScreen)
        {
            var expander = backgroundTexture.gameObject.AddComponent<FullScreenExpander>();
            expander.Initialize(FullScreenExpander.FitType.Height);
        }

        gameObject.TrySetActive(true);
    }
}
