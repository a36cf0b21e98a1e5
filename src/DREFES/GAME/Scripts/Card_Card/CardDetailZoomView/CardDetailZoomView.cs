/*
 * Shows a zoomable card detail screen. Once any listed lazy assets are loaded, it adds a separate
 * texture view for the card art and a mini character view, fills the title and name labels, and
 * starts a chain of character motions. Each tap on the art toggles it between upright at scale
 * 0.74 and rotated 90 degrees at scale 1.0. The evolution button swaps the art and mini character
 * between the normal and evolved forms, using a squash-and-restore scale tween. The click handlers
 * share the evolution flag, the zoom flag and the motion counter, and they rely on the cardTexture
 * and userCard that SetupView prepares.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;
using Uween;

public class CardDetailZoomView : PlainView
{
    #region Properties
    /// <summary>
    /// Seconds for each half of the evolution swap: X scale goes to 0, the texture changes, then X
    /// scale returns.
    /// </summary>
    private readonly float cardEvolutionTweenDuration = 0.2f;
    /// <summary>
    /// Seconds for the rotate, move and scale tweens that rotateCard starts together.
    /// </summary>
    private readonly float cardRotateTweenDuration = 0.3f;
    /// <summary>
    /// Scale of the art while upright; it is also the restore target in the evolution swap when
    /// isZoom is false.
    /// </summary>
    private readonly float cardScaleLandscape = 0.74f;
    /// <summary>
    /// Scale of the art while rotated 90 degrees.
    /// </summary>
    private readonly float cardScalePortrait = 1.0f;

    [SerializeField]
    private UILabel Title;
    [SerializeField]
    private UILabel Name;
    [SerializeField]
    private UIButton EvolutionSwitchButton;

    /// <summary>
    /// Added through the parent controller in SetupView, so OnClickCloseButton closes it along with
    /// this view.
    /// </summary>
    private CardDetailZoomTextureView textureView;
    private UITexture cardTexture;
    private MiniCharacterView miniCharacterView;
    /// <summary>
    /// Local position of the art, captured in SetupView; rotateCard tweens the art back here when
    /// it returns upright.
    /// </summary>
    private Vector3 cardPositionOrigin;
    Dictionary<string, Asset> assetDictionary;
    private UserCard userCard;
    private MiniCharacterView.MotionType currentMotionType;
    /// <summary>
    /// Motion step to play next, running from 1 to MaxMotionNumber; see PlayCharacterMotions.
    /// </summary>
    private int currentMotionNumber;
    /// <summary>
    /// The form shown now. It starts from userCard.Evolution but is false when the card asks for
    /// the non-evolved image.
    /// </summary>
    private bool evolution;
    private bool isZoom;

    /// <summary>
    /// Keys for the mini character's motion assets, passed to the Show and Hide calls on
    /// SsMotionManager.
    /// </summary>
    public class SsName
    {
        public static readonly string SdNormal = "sd_n";
        public static readonly string SdEvolved = "sd_e";
    }
    private static readonly int MaxMotionNumber = 5;
    /// <summary>
    /// Local position where the mini character is shown, in both forms.
    /// </summary>
    private static readonly Vector3 MiniCharacterPosition = new Vector3(224, 70, 0);

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/Card/CardDetailZoomView");
        }
    }
    #endregion

    #region Initialize

    /// <summary>
    /// Initialize this instance.
    /// </summary>
    public void Initialize(UserCard _userCard, Dictionary<string, Asset> _assetDictionary, List<string> lazyAssetCodes = null)
    {
        this.assetDictionary = _assetDictionary;
        userCard = _userCard;
        // Random.Range with ints excludes its max, so this picks motion type 0, 1 or 2 for the
        // life of this view.
        this.currentMotionType = (MiniCharacterView.MotionType)Random.Range(0, 3);

        // Only lazy codes that are present in the dictionary and not yet loaded are loaded here;
        // codes missing from the dictionary are skipped.
        var unloadedAssets = new Dictionary<string, Asset>();
        if (lazyAssetCodes != null) {
            foreach (var assetCode in lazyAssetCodes) {
                if (this.assetDictionary.ContainsKey(assetCode)) {
                    var candidateAsset = this.assetDictionary[assetCode];
                    if (!candidateAsset.IsLoaded) {
                        unloadedAssets.Add(assetCode, candidateAsset);
                    }
                }
            }
        }
        // When there is something to load, a mini loading indicator is shown and SetupView waits
        // for the loader callback, which writes each loaded asset back into the shared dictionary.
        // Otherwise setup runs at once.
        if (unloadedAssets.Count > 0) {
            Loading.SharedInstance.Show(Loading.LoadingViewType.Mini);
            var loader = new ResourceLoader();
            loader.Load(unloadedAssets, _loader => {
                Loading.SharedInstance.Hide();
                foreach (var _asset in _loader.DestAssetDictionary) {
                    this.assetDictionary[_asset.Key] = _asset.Value;
                }
                this.SetupView();
            });
        } else {
            this.SetupView();
        }
    }

    private void SetupView() {
        // The texture view is added at this layer's depth plus 4, above the mini character view's
        // plus 2.
        this.textureView = this.ParentController().AddView<CardDetailZoomTextureView>(CardDetailZoomTextureView.Prefab, Layer.LayerDepth + 4);
        this.cardTexture = this.textureView.CardTexture;
        cardTexture.SetTextureFromAsset(assetDictionary, userCard.CardDetailTextureAssetCode);
        this.Title.text = userCard.Title;
        this.Name.text = userCard.Name;
        // Captured after the texture view is added, as the home position that rotateCard returns
        // to.
        cardPositionOrigin = this.cardTexture.transform.localPosition;

        isZoom = false;
        // A tap on the card art toggles zoom through OnClickCard.
        ComponentUtil.GetComponent<TouchEventListener>(this.cardTexture.gameObject).onClick = this.OnClickCard;

        // When the card has no title, the name label moves to its parent's origin.
        if (string.IsNullOrEmpty(userCard.Title)) {
            this.Name.transform.localPosition = Vector3.zero;
        }

        this.evolution = userCard.Evolution;
        // Example: an evolved card with IsNotEvolvedImage starts with evolution false and the
        // button sprite btn_evo. The button stays enabled, because enabling uses
        // userCard.Evolution.
        if (this.evolution)
        {
            // 進化済みでも非進化画像指定の場合は非進化スプライトを使う
            if (userCard.IsNotEvolvedImage)
            {
                this.evolution = false;
            }
            EvolutionSwitchButton.normalSprite = this.evolution ? "btn_nor" : "btn_evo";
        }
        EvolutionSwitchButton.isEnabled = userCard.Evolution;

        UIUtil.TrySetActive(this.EvolutionSwitchButton, true);
        this.currentMotionNumber = 1;

        // The evolved motion asset is added only for evolved cards, and the normal one only when
        // its code is set. A code absent from assetDictionary throws on lookup.
        var miniCharacterAssetMap = new Dictionary<string, Asset>();
        if (userCard.Evolution) {
            miniCharacterAssetMap.Add(SsName.SdEvolved, this.assetDictionary[userCard.MiniCharacterEvolvedAssetCode]);
        }
        if (userCard.MiniCharacterNormalAssetCode != null) {
            miniCharacterAssetMap.Add(SsName.SdNormal, this.assetDictionary[userCard.MiniCharacterNormalAssetCode]);
        }
        this.miniCharacterView = this.ParentController().AddView<MiniCharacterView>(MiniCharacterView.Prefab, Layer.LayerDepth + 2);
        // The order matters: the motions get ready, then the effect is enabled, then the current
        // form is shown and the motion loop starts.
        this.miniCharacterView.SsMotionManager.Ready(miniCharacterAssetMap, () =>
        {
            this.miniCharacterView.EnableEffect(() => {
                this.miniCharacterView.SsMotionManager.Show(CurrentSsName(), MiniCharacterPosition);
                this.PlayCharacterMotions();
            });
        });
    }
    #endregion

    #region  CharacterAnimation

    /// <summary>
    /// 現在表示しているSSモーションのラベル名を返す
    /// </summary>
    /// <returns>現在のモーションのラベル名</returns>
    private string CurrentSsName() {
        // Returns the evolved name only when the card is evolved and the evolved form is selected;
        // otherwise it returns the normal name.
        return (userCard.Evolution && this.evolution) ? SsName.SdEvolved : SsName.SdNormal;
    }

    /// <summary>
    /// モーションを再生する
    /// </summary>
    public void PlayCharacterMotions()
    {
        if (this.miniCharacterView != null) {
            // Each completion advances the step, so steps 1 to 5 play in turn. After step 5 the
            // counter becomes 6, which exceeds MaxMotionNumber, so it resets to 1 and the chain
            // stops until this is called again.
            this.miniCharacterView.PlayOnce(CurrentSsName(), this.currentMotionType, this.currentMotionNumber, _ =>
            {
                this.currentMotionNumber++;
                // モーションを繰り返す
                if (this.currentMotionNumber <= MaxMotionNumber)
                {
                    this.PlayCharacterMotions();
                }
                else
                {
                    this.currentMotionNumber = 1;
                }
            });
        }
    }
    #endregion

    #region User Interaction
    /// <summary>
    /// 閉じるボタン押下処理
    /// </summary>
    public void OnClickCloseButton()
    {
        // Clearing the references after closing makes later close calls skip the child views.
        if (this.miniCharacterView != null) {
            this.miniCharacterView.Close();
            this.miniCharacterView = null;
        }
        if (this.textureView != null) {
            this.textureView.Close();
            this.textureView = null;
        }
        Close();
    }

    /// <summary>
    /// 進化ボタン押下処理
    /// </summary>
    public void OnSwitchEvolution()
    {
        // Flips the form, then updates the button, the art and the mini character to match.
        this.evolution = !this.evolution;
        if (evolution)
        {
            // 進化通常時に切り替えボタンを「元の姿」に変更
            EvolutionSwitchButton.normalSprite = "btn_nor";
            // The art's X scale shrinks to 0 over 0.2 s and the evolved texture is set while the
            // art is flat. X scale then eases back to 1.0 if zoomed, or 0.74 if not.
            Cubic.EaseInCubic(TweenSX.Add(this.cardTexture.gameObject, cardEvolutionTweenDuration, 0f)).Then(
            () =>
            {
                cardTexture.SetTextureFromAsset(assetDictionary, userCard.CardDetailEvolvedTextureAssetCode);
                Cubic.EaseOutCubic(TweenSX.Add(this.cardTexture.gameObject, cardEvolutionTweenDuration, this.isZoom ? cardScalePortrait : cardScaleLandscape));
            });
            if (this.miniCharacterView != null) {
                // The normal motion is hidden and the evolved one shown before the loop restarts;
                // the loop now uses the evolved name.
                this.miniCharacterView.SsMotionManager.Hide(SsName.SdNormal);
                this.miniCharacterView.SsMotionManager.Show(SsName.SdEvolved, MiniCharacterPosition);
                this.PlayCharacterMotions();
            }
        }
        else
        {
            // 非進化時に切り替えボタンを「進化」に変更
            EvolutionSwitchButton.normalSprite = "btn_evo";
            // The same squash-and-restore as the evolved branch, but it loads the normal detail
            // texture.
            Cubic.EaseInCubic(TweenSX.Add(this.cardTexture.gameObject, cardEvolutionTweenDuration, 0f)).Then(
            () =>
            {
                cardTexture.SetTextureFromAsset(assetDictionary, userCard.CardDetailNormalTextureAssetCode);
                Cubic.EaseOutCubic(TweenSX.Add(this.cardTexture.gameObject, cardEvolutionTweenDuration, this.isZoom ? cardScalePortrait : cardScaleLandscape));
            });
            if (this.miniCharacterView != null) {
                this.miniCharacterView.SsMotionManager.Hide(SsName.SdEvolved);
                this.miniCharacterView.SsMotionManager.Show(SsName.SdNormal, MiniCharacterPosition);
                this.PlayCharacterMotions();
            }
        }
    }
    #endregion

    #region Card Zoom

    /// <summary>
    /// カードを回転処理
    /// </summary>
    /// <param name="angle">指定した角度にカードを回転
    /// <list type="">
    ///     <item></item>
    ///     <description>
    ///         =0の場合縦向きに戻す
    ///     </description>
    /// </list> 
    /// </param>
    private void rotateCard(float angle) {
        // An angle of zero returns the card upright at its home position and scale 0.74. Any other
        // angle rotates the card, moves it to the origin and sets scale 1.0.
        if (angle == 0) {
            //縦向きに戻すので、引く角度には一番近い経路は取る
            float currentLocalAngle = cardTexture.transform.localEulerAngles.z;
            // A current z above 180 targets 360 instead of 0. For example, from 270 the card turns
            // 90 degrees forward to 360 rather than 270 degrees back.
            if (currentLocalAngle > 180f) {
                angle = 360;
            } else if (currentLocalAngle < -180f) {
                angle = -360;
            }
            // カードを元のサイズに戻す
            Sine.EaseOutSine(TweenRZ.Add(this.cardTexture.gameObject, this.cardRotateTweenDuration, angle));
            Sine.EaseOutSine(TweenXYZ.Add(this.cardTexture.gameObject, this.cardRotateTweenDuration, this.cardPositionOrigin));
            Sine.EaseOutSine(TweenSXY.Add(this.cardTexture.gameObject, this.cardRotateTweenDuration, this.cardScaleLandscape));
        } else {
            //回転した場合一番近い経路は取る
            float diff = angle - cardTexture.transform.localEulerAngles.z;
            if (diff > 180) {
                angle -= 360;
            }
            if (diff < -180) {
                angle += 360;
            }
            // カードを90度の位置に回転
            Sine.EaseOutSine(TweenRZ.Add(this.cardTexture.gameObject, this.cardRotateTweenDuration, angle));
            Sine.EaseOutSine(TweenXYZ.Add(this.cardTexture.gameObject, this.cardRotateTweenDuration, Vector3.zero));
            Sine.EaseOutSine(TweenSXY.Add(this.cardTexture.gameObject, this.cardRotateTweenDuration, this.cardScalePortrait));
        }
    }

    private void OnClickCard(GameObject go, Vector2 position)
	{
        ZoomCard();
	}

    /// <summary>
    /// カードを回転する
    /// </summary>
    public void ZoomCard() {
        // Taps alternate: the first rotates the card to 90 degrees and the next returns it
        // upright.
        this.isZoom = !this.isZoom;
        if (isZoom) {
            this.rotateCard(90);
        } else {
            //縦向きに戻す
            this.rotateCard(0);
        }
    }
    #endregion

}
