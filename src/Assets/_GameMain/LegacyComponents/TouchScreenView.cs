/*
 * Modal view that waits for a single click on its object. PresentTouchScreenView loads the prefab
 * from Resources, presents it at the given depth and hooks the click. The click closes the view
 * and then runs the caller's action.
 */
using System;
using UnityEngine;

public class TouchScreenView : PlainView
{
    public static GameObject Prefab
    {
        // Resources.Load runs on every read of Prefab.
        get { return Resources.Load<GameObject>("Prefabs/Common/TouchScreenView"); }
    }

    [SerializeField]
    GameObject touchScreen;

    public GameObject TouchScreenObject
    {
        get { return touchScreen; }
    }

    public static TouchScreenView PresentTouchScreenView(AppPrefabController controller, Action onTouchScreen, LayerDefine.LayerDepth layerDepth = LayerDefine.LayerDepth.ModalLayerL1)
    {
        var view = controller.PresentModalView<TouchScreenView>(Prefab, layerDepth);
        view.Initialize(onTouchScreen);
        return view;
    }

    public void Initialize(Action onTouchScreen)
    {
        ComponentUtil.GetComponent<TouchScreenEffectFunction>(touchScreen);
        TouchEventListener listener = ComponentUtil.GetComponent<TouchEventListener>(gameObject);
        listener.onClick += (_go, _pos) =>
        {
            // With a null action the click does nothing and the view stays open.
            if(onTouchScreen != null)
            {
                Close();
                onTouchScreen();
            }
        };
    }
}
