/*
 * Represents one quest-area button in a horizontal lesson strip. Initialize fills in the title and
 * area image, adds lesson-type icons and the background from prefabs, and moves parts to alternate
 * positions on safe-area devices. It also records the resting position that Hide, HideForce and
 * Show depend on. Select raises the button and starts a looping tap effect that follows it, and
 * UnSelect reverses both. The selected flag keeps these calls idempotent.
 */
using UnityEngine;
using GameKit;
using System.Collections.Generic;
using Uween;

public class QuestLessonButton : MonoBehaviour {

	/// <summary>
	/// Duration of the Hide and Show slides; also used elsewhere as the per-button strip width for
	/// touch hit-testing.
	/// </summary>
	public static readonly float ButtonMoveTime = 0.2f;

	public static readonly float Width = 170.4f;

    [SerializeField] private GameObject buttonObject;
	[SerializeField] private UILabel title;
	[SerializeField] private UITexture areaBackground;
    [SerializeField] private UISprite plainBackgroundPrefab;
    [SerializeField] private UISprite vocalBackgroundPrefab;
    [SerializeField] private UISprite danceBackgroundPrefab;
	[SerializeField] private UISprite perfBackgroundPrefab;
    [SerializeField] private UISprite vocalLessonTypePrefab;
    [SerializeField] private UISprite danceLessonTypePrefab;
	[SerializeField] private UISprite perfLessonTypePrefab;
	
	/// <summary>
	/// On safe-area devices, both icons sit 11 units lower than usual, for example y 47 becomes 36
	/// for the main icon. The main icon is drawn larger than the sub icon (0.825 against 0.7).
	/// </summary>
	private static readonly Vector3 mainLessonTypeIconPosition = new Vector3(-65f, 47f, 0f);
	private static readonly Vector3 mainLessonTypeIconSafeAreaDevicePosition = new Vector3(-65f, 36f, 0f);
	private static readonly Vector3 mainLessonTypeIconScale = new Vector3(0.825f, 0.825f, 1.0f);

	private static readonly Vector3 subLessonTypeIconPosition = new Vector3(-36f, 48f, 0f);
	private static readonly Vector3 subLessonTypeIconSafeAreaDevicePosition = new Vector3(-36f, 37f, 0f);
	private static readonly Vector3 subLessonTypeIconScale = new Vector3(0.7f, 0.7f, 1.0f);

	/// <summary>
	/// These are applied only on safe-area devices: the background height, the area image offset,
	/// and the title offset and font size.
	/// </summary>
	private static readonly int backgroundSafeAreaHeight = 116;
	private static readonly Vector3 areaBackgroundSafeAreaDevicePosition = new Vector3(0f, 12f, 0f);
	private static readonly Vector3 titleSafeAreaDevicePosition = new Vector3(0f, -37f, 0f);
	private static readonly int titleSafeAreaDeviceFontSize = 18;

    private Vector3 initialPosition;
    private SsMotionView ssMotionView;
    private SsAnimationAsset uiAnimationAsset;

    private static readonly Vector3 buttonUpPosition = new Vector3(0f, 55.5f, 0f);
    private bool selected;
    private GameObject selectAnimationObject;

    /// <summary>
    /// Hiding moves the button 220 units below its recorded resting position.
    /// </summary>
    private static readonly Vector3 hiddenPositionDiff = new Vector3(0f, -220f, 0f);

    private class PartsRootNames
    {
        public static readonly string TapSelect = "eff_tapSelect";
    }

    public QuestArea QuestArea { get; private set; }
	public int Index { get; private set; }

    /// <summary>
    /// Initialize must be called before Hide, HideForce or Show, because initialPosition is only
    /// captured here.
    /// </summary>
    public void Initialize(UserCurrentQuest userCurrentQuest, QuestArea questArea, int index,
                           Dictionary<string, Asset> assetDictionary,
                           SsAnimationAsset uiAnimationAsset, SsMotionView ssMotionView
    ) {

        this.QuestArea = questArea;
        this.Index = index;
        selected = false;
        initialPosition = transform.localPosition;

        title.text = questArea.Name;
        this.uiAnimationAsset = uiAnimationAsset;
        this.ssMotionView = ssMotionView;
		areaBackground.SetTextureFromAsset(assetDictionary, questArea.AreaButtonAssetCode);

        // エリアタイプ

		GameObject prefab = GetLessonTypePrefab(questArea.SubLessonType);
        if (prefab != null) {
            GameObject lessonTypeObject = GameObjectUtil.CreateGameObject(prefab, buttonObject.gameObject);
			if (DeviceUtil.IsSafeAreaDevice()) {
				lessonTypeObject.transform.localPosition = subLessonTypeIconSafeAreaDevicePosition;
			} else {
				lessonTypeObject.transform.localPosition = subLessonTypeIconPosition;
			}
			lessonTypeObject.transform.localScale = subLessonTypeIconScale;
        }

        GameObject mainLessonTypePrefab = GetLessonTypePrefab(questArea.MainLessonType);
        if (mainLessonTypePrefab != null) {
            GameObject lessonTypeObject = GameObjectUtil.CreateGameObject(mainLessonTypePrefab, buttonObject.gameObject);
			if (DeviceUtil.IsSafeAreaDevice()) {
				lessonTypeObject.transform.localPosition = mainLessonTypeIconSafeAreaDevicePosition;
			} else {
				lessonTypeObject.transform.localPosition = mainLessonTypeIconPosition;
			}
			lessonTypeObject.transform.localScale = mainLessonTypeIconScale;
        }

        // Unlike the icons, the background always exists: None maps to the plain background
        // prefab.
        GameObject backgroundQuestType = GameObjectUtil.CreateGameObject(GetBackgroundPrefab(questArea.MainLessonType), buttonObject.gameObject);
		backgroundQuestType.transform.localPosition = Vector3.zero;

		UIWidget backgroundWidget = backgroundQuestType.GetComponent<UIWidget>();
		if (backgroundWidget != null && DeviceUtil.IsSafeAreaDevice()) {
			backgroundWidget.height = backgroundSafeAreaHeight;
		}

		if (areaBackground != null && DeviceUtil.IsSafeAreaDevice()) {
			areaBackground.transform.localPosition = areaBackgroundSafeAreaDevicePosition;
		}

		if (title != null && DeviceUtil.IsSafeAreaDevice()) {
			title.transform.localPosition = titleSafeAreaDevicePosition;
			title.fontSize = titleSafeAreaDeviceFontSize;
		}
    }

	private GameObject GetLessonTypePrefab(QuestArea.LessonType lessonType) {
        switch (lessonType) {
			case QuestArea.LessonType.Vocal:
				return vocalLessonTypePrefab.gameObject;

			case QuestArea.LessonType.Dance:
                return danceLessonTypePrefab.gameObject;

			case QuestArea.LessonType.Perf:
                return perfLessonTypePrefab.gameObject;

			case QuestArea.LessonType.None:
				return null;
        }

		return null;
	}

    private GameObject GetBackgroundPrefab(QuestArea.LessonType lessonType) {
        switch (lessonType) {
            case QuestArea.LessonType.None:
                return plainBackgroundPrefab.gameObject;

            case QuestArea.LessonType.Vocal:
                return vocalBackgroundPrefab.gameObject;

            case QuestArea.LessonType.Dance:
                return danceBackgroundPrefab.gameObject;

            case QuestArea.LessonType.Perf:
                return perfBackgroundPrefab.gameObject;
        }

        return null;
    }
        
    public bool IsSelected() {
		return selected;
	}

    /// <summary>
    /// The effect's position is expressed in the parent controller's local space, because the
    /// motion view plays it there. TransformBinder then keeps the effect following this button.
    /// </summary>
    public void Select() {

        if (!selected) {
            buttonObject.transform.localPosition = buttonUpPosition;
            selected = true;

            Vector3 pos = this.ParentController().transform.InverseTransformPoint(this.transform.position);

            selectAnimationObject = ssMotionView.PlayLoop(uiAnimationAsset.GetRootPrefab(PartsRootNames.TapSelect), pos);
            selectAnimationObject.AddComponent<TransformBinder>().Bind(this.gameObject, Vector3.zero);
        }
    }

    public void UnSelect() {

        // The effect is destroyed and its reference cleared, so a later Select can start a fresh
        // one.
        if (selected) {
            buttonObject.transform.localPosition = Vector3.zero;
            selected = false;

            if (selectAnimationObject != null) {
                Destroy(selectAnimationObject);
                selectAnimationObject = null;
            }
        }
    }

    /// <summary>
    /// Jumps to the hidden spot at once, while Hide and Show tween over ButtonMoveTime.
    /// </summary>
    public void HideForce() {
        transform.localPosition = initialPosition + hiddenPositionDiff;
    }

    public void Hide() {
        TweenXYZ.Add(gameObject,ButtonMoveTime, initialPosition + hiddenPositionDiff);
    }

    public void Show() {
        TweenXYZ.Add(gameObject,ButtonMoveTime, initialPosition);
    }

}
