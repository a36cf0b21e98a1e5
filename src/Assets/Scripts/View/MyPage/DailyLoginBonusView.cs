/*
 * Plays the daily login bonus animation and shows its description. Initialize creates three helper
 * views under the parent controller at depths below this view. It then fetches the animation asset
 * asynchronously and calls completion once the asset is stored. PlayAnimation must wait for that
 * completion, because it reads dailyLoginBonusAsset. During playback, named callbacks in the main
 * animation start a looping radial effect on the back view and reveal the description. When the
 * main animation ends, the next tap closes the view, and close shuts down the helper views.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyLoginBonusView : PlainView
{

    [SerializeField]
    private UILabel description;

    [SerializeField]
    private UIEventListener tapEventListener;

    [SerializeField]
    private GameObject grayViewPrefab;

    private SsMotionView motionView;
    private SsMotionView backMotionView;
    private PlainView grayView;

    private Asset dailyLoginBonusAsset;

    /// <summary>
    /// These strings are used as lookup keys: part names in the asset, callback keys in the
    /// animation and object names in the name map.
    /// </summary>
    private class PartsRootName
    {
        public static readonly string DailyLoginBonus = "dailyloginbonus";
        public static readonly string PartsRadial = "parts_radial";
    }

    private class CallbackKey
    {
        public static readonly string ShowPartsRadial = "show_parts_radial";
        public static readonly string ShowDescription = "show_description";
    }

    private class ObjectName
    {
        public static readonly string PartsRadial = "parts_radial";
        public static readonly string Popup = "popup";
    }

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/MyPage/DailyLoginBonusView");
        }
    }

    public void Initialize(DailyLoginBonus dailyLoginBonus, Action completion)
    {
        description.text = dailyLoginBonus.Description;
        // The description stays hidden until the show_description callback fires during playback.
        description.gameObject.SetActive(false);

        // Depths descend from LayerDepth - 1 to LayerDepth - 3: main motion, then the gray
        // overlay, then the back motion view used for the radial effect.
        motionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth - 1);
        grayView = this.ParentController().AddView<PlainView>(grayViewPrefab, Layer.LayerDepth - 2);
        backMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth - 3);


        GameKit.Service <PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationDailyLoginBonus, (asset) =>
        {
            dailyLoginBonusAsset = asset;
            completion();
        });
    }


    public void PlayAnimation()
    {
        // メインの演出を再生する
        var mainRoot = dailyLoginBonusAsset.GetObject<GameObject>(PartsRootName.DailyLoginBonus).GetComponent<Script_SpriteStudio_Root>();
        var mainGameObject = motionView.PlayOnce(mainRoot, Vector3.zero, false, (_) =>
        {
            // 演出再生終了時にcloseを行う用にタップイベントをリスナに登録する
            tapEventListener.onClick = (go) =>
            {
                // Closeする
                tapEventListener.onClick = null;
                // onClick is assigned only once playback ends, so this handler does not react to
                // taps made earlier. It is cleared before Close so a second tap does not close the
                // view again.
                this.Close();
            };
        });

        // 演出再生のキーに合わせて、「奥側」にある演出を呼び出す必要がある
        // mainGameObjectからnamePathとgameObjectのマップを作成して、演出を呼ぶときはonPlayの中でバインドする
        var nameObjectMap = SsMotionUtil.GetNameObjectMap(mainGameObject);
        // Keys map to actions that SsMotionUtil.SetCallBack attaches to the main animation, so
        // each action runs when the animation reaches the matching key.
        var actionObjectMap = new Dictionary<string, Action>();

        actionObjectMap.Add(CallbackKey.ShowPartsRadial, () =>
        {
            var partRadialRoot = dailyLoginBonusAsset.GetObject<GameObject>(PartsRootName.PartsRadial).GetComponent<Script_SpriteStudio_Root>();
            var partRadialGameObject = backMotionView.PlayLoop(partRadialRoot, Vector3.zero);
            // The radial loop is bound to the main animation's parts_radial object, in the same
            // way the description is bound to popup below.
            partRadialGameObject.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectName.PartsRadial]);
        });

        actionObjectMap.Add(CallbackKey.ShowDescription, () =>
        {
            // descriptionはpopupのゲームオブジェクトに追従させる
            description.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectName.Popup]);
            description.gameObject.SetActive(true);
        });

        SsMotionUtil.SetCallBack(mainGameObject, actionObjectMap);
    }

    /// <summary>
    /// The null checks let close run even if Initialize never created the helper views.
    /// </summary>
    protected override void close()
    {
        description.gameObject.SetActive(false);

        if (backMotionView != null) this.backMotionView.Close();
        if (motionView != null) this.motionView.Close();
        if (grayView != null) this.grayView.Close();
    }
}
