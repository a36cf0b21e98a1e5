/*
 * Shows a character's birthday screen. onWillAppear reads the birthday id from the controller
 * parameter, fetches the birthday detail and stores the response. It then initializes the Live2D
 * character and reports the transition complete only when that initialization calls back. onAppear
 * uses the stored response to choose which of two UI groups to show, fill the labels, start a
 * confetti effect, show the character and play voices on taps. Every other method reads the same
 * response field, so none of them can run before onWillAppear's server callback has set it.
 */
using UnityEngine;
using System;
using GameKit;

public class CharacterBirthdayController : AppPrefabController
{
	[SerializeField]
	CharacterBirthdayViewModel viewModel;
	[SerializeField]
	GKUILayer characterTapLayer;
	[SerializeField]
	Live2DCharacterHelper characterHelper;
    [SerializeField]
	GKUILayer screenEffectLayer;
    [SerializeField]
	ScreenEffectView screenEffectViewPrefab;
    [SerializeField]
    UILabel presentPoint;
    [SerializeField]
    GameObject birthdayUI1stOnly;
    [SerializeField]
    GameObject birthdayUI2ndOnly;

	/// <summary>
	/// Set once in onWillAppear's server callback. Every later method dereferences it without a
	/// null check.
	/// </summary>
	CharacterBirthdayDetailResponse response;

	public class ParameterKey
	{
		/// <summary>
		/// Callers, such as the activator, put the int birthday id under this key, and onWillAppear
		/// reads it back.
		/// </summary>
		public static readonly string CharacterBirthdayId = "CharacterBirthdayId";
	}

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Character";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "CharacterBirthdayController";
		}
	}

	protected override string BGMAssetCode
	{
		get
		{
			return PreloadAssetCodes.BGMMain;
		}
	}

	public override void onWillAppear (ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// GetValue<int> reads the id stored under the key, and the request builds its path from
		// that id.
		var characterBirthdayId = controllerParameter.GetValue<int>(CharacterBirthdayController.ParameterKey.CharacterBirthdayId);
		var request = new CharacterBirthdayDetailRequest(characterBirthdayId);

		// The transition is reported complete only after characterHelper.Initialize calls back,
		// not when the response arrives. completion is also handed directly to
		// CommunicateServerOnWillAppear as its last argument.
		CommunicateServerOnWillAppear(request, delegate(ServerResponse _response) {
			// response
			response = _response as CharacterBirthdayDetailResponse;

			// Shared Live2D motions come from the preload asset service, and character-specific
			// assets come from the response. Initialize receives both dictionaries.
			var live2DassetDictionary = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
			characterHelper.Initialize(response.CharacterBirthday.Character, response.CharacterBirthday.Costume, response.CharacterBirthday.Voices, response.AssetDictionary, live2DassetDictionary, delegate() {
				// Live2D仮想パラメータの反映を待つため。
				completion(ControllerTransitionStatus.Completed);
			});
		}, completion);
	}

	public override void onAppear ()
	{
		// Both groups are switched off first so that exactly one ends up active: a QuestId other
		// than 0 shows the 2nd-only group, and 0 shows the 1st-only group.
		UIUtil.TrySetActive(birthdayUI1stOnly, false);
		UIUtil.TrySetActive(birthdayUI2ndOnly, false);
        if (response.CharacterBirthday.QuestId != 0) {
            UIUtil.TrySetActive(birthdayUI2ndOnly, true);
        } else {
            UIUtil.TrySetActive(birthdayUI1stOnly, true);
        }
	    UpdateView();
        // 画面エフェクト（c_3047）
        var screenEffect = GameObjectUtil.CreateGameObject(screenEffectViewPrefab.gameObject, gameObject).GetComponent<ScreenEffectView>();
        // The confetti object is created as a child of this controller's game object, and
        // screenEffectLayer's depth is passed for both depth arguments.
        screenEffect.SetEffect(ScreenEffectView.ScreenEffectKey.Story.Confetti, screenEffectLayer.LayerDepth, screenEffectLayer.LayerDepth);
		characterHelper.Show();
		// Each run of onAppear adds another click handler to the tap layer's listener. A tap plays
		// a random voice.
		TouchEventListener touchEventListener = ComponentUtil.GetComponent<TouchEventListener>(characterTapLayer.gameObject);
		touchEventListener.onClick += delegate(GameObject _go, Vector2 _pos) {
			PlayCharacterVoice();
		};

		// On first access the character plays a motion and the rule view opens modally, and the
		// voice waits until that view is closed. Otherwise a voice plays at once.
		if (response.FirstAccess) {
			PlayCharacterMotion();
			var ruleView = this.PresentModalView<CharacterBirthdayRuleView>(CharacterBirthdayRuleView.Prefab, closeCanvasOnTouch: true);
			ruleView.Initialize(response.CharacterBirthday, response.AssetDictionary);
			ruleView.AddOnCloseDelegate(delegate(UILayerView _layer) {
				PlayCharacterVoice();
			});
		} else {
			PlayCharacterVoice();
		}
	}

	private void UpdateView()
	{
        UIUtil.TrySetText(presentPoint, TextUtil.NumberFormat(response.CharacterBirthdayPresentPoint));
		viewModel.BindEntityToView(response.AssetDictionary, response.CharacterBirthday);
	}

	private void PlayCharacterMotion()
	{
		// Random.Range with int arguments excludes the upper bound, so with 3 voices the index is
		// 0, 1 or 2. An empty Voices list would make the indexing below throw.
		var index = UnityEngine.Random.Range(0, response.CharacterBirthday.Voices.Count);
		var voice = response.CharacterBirthday.Voices[index];
		// Only the chosen voice's Motion and Comment are passed, whereas PlayVoice receives the
		// whole voice entry.
		characterHelper.PlaySpecificMotion(voice.Motion, voice.Comment);
	}

	private void PlayCharacterVoice()
	{
		// Picks a random index the same way PlayCharacterMotion does.
		var index = UnityEngine.Random.Range(0, response.CharacterBirthday.Voices.Count);
		characterHelper.PlayVoice(response.CharacterBirthday.Voices[index]);
	}

	public void OnClickDetail()
	{
        // Opens the birthday's Url through Unity's Application.OpenURL.
        Application.OpenURL(response.CharacterBirthday.Url);
	}

	public void OnClickCharacter()
	{
		// The parameter comes from CreateControllerParameterAddedReturnAction, like the other
		// navigation handlers here, and only the character id is added to it.
		var parameter = CreateControllerParameterAddedReturnAction();
		parameter.Add(CharacterDetailController.ParameterKey.CharacterId, response.CharacterBirthday.Character.Id);

		AppApplication.SwitchController<CharacterDetailController>(parameter);
	}

	public void OnClickTopic()
	{
		var parameter = CreateControllerParameterAddedReturnAction();
		parameter.Add(TopicDetailController.ParameterKey.TopicId, response.Topic.Id);

		AppApplication.SwitchController<TopicDetailController>(parameter);
	}

	public void OnClickRule()
	{
		var ruleView = this.PresentModalView<CharacterBirthdayRuleView>(CharacterBirthdayRuleView.Prefab, closeCanvasOnTouch: true);
		ruleView.Initialize(response.CharacterBirthday, response.AssetDictionary);
	}

    public void OnClickQuest()
    {
        // Asks the server for the current quest state and routes by the controller name in the
        // reply. The category list opens QuestListController, QuestController opens the prepare
        // screen without the opening, and the battle area and result names open their own screens.
        // Any other name leads nowhere.
        CommunicateServer(new QuestCurrentRequest(), Loading.LoadingViewType.Mini, delegate(ServerResponse _response)
        { 
            if (_response.AppControllerName == typeof(QuestCategoryListController).Name)
            {
                var param = CreateControllerParameterAddedReturnAction();
                var questCategory = new QuestCategory();
                // Only Id is set on the new QuestCategory, and it comes from this birthday's Quest
                // rather than from the quest-current reply.
                questCategory.Id = response.Quest.CategoryId;
                param.Add(QuestListController.ParameterKey.QuestCategory, questCategory);
                AppApplication.SwitchController<QuestListController>(param);
            }
            else if (_response.AppControllerName == typeof(QuestController).Name)
            {
                // This is a plain new parameter, without the return action that the category
                // branch adds.
                var parameter = new ControllerParameter();
                parameter.Add(QuestController.ParameterKey.ShowOpening, false);
                AppApplication.SwitchController<QuestPrepareController>(parameter);
            }
            else if (_response.AppControllerName == typeof(QuestBattleAreaController).Name)
            {
                AppApplication.SwitchController<QuestBattleAreaController>();
            }
            else if (_response.AppControllerName == typeof(QuestResultController).Name)
            {
                AppApplication.SwitchController<QuestResultController>();
            }
        });
	}

	public void OnClickPresentRoom()
	{
		var parameter = CreateControllerParameterAddedReturnAction();
		// Passes this birthday's id to the present room under that controller's own key.
		parameter.Add(CharacterBirthdayPresentRoomController.ParameterKey.CharacterBirthdayId, response.CharacterBirthday.Id);
		AppApplication.SwitchController<CharacterBirthdayPresentRoomController>(parameter);
	}
}
