/*
 * Shows the management activities available to one character and lets the player browse them.
 * onWillAppear reads the character and activity ids from the parameters and fetches the activity
 * list from the server; onAppear needs that response. onAppear binds the character and adds a mini
 * character view, then wires the arrow buttons and the popup selector. Every browsing path (popup,
 * previous, next) goes through SetManagementActivity, which checks the index, binds the activity,
 * replays the mini character's loop motion, updates the arrows and stores the index. Picking
 * another character in the modal switches to a new instance of this controller for that character,
 * keeping the current activity.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ManagementActivityViewerController : AppPrefabController
{
	[SerializeField]
    private CharacterForListViewModel characterForListViewModel;
    [SerializeField]
    private ManagementActivityViewModel managementActivityViewModel;
    [SerializeField]
    private Transform miniCharacterTransform;
    [SerializeField]
    private ArrowButton arrowButton;
    [SerializeField]
    private PopupTextSelector popupSelector;

    private int characterId;
    private int activityId;
    private DevManagementActivitiesResponse response;
    private MiniCharacterView miniCharacterView;

    /// <summary>
    /// Position in response.ManagementActivities of the shown activity. Previous and next step from
    /// it, and it changes only after SetManagementActivity accepts an index.
    /// </summary>
    private int managementActivityIndex;

    public class ParameterKey
    {
        public static readonly string CharacterId = "CharacterId";
        public static readonly string ActivityId = "ActivityId";
    }
    
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Management";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "ManagementActivityViewerController";
        }
    }

    protected override string BGMAssetCode => PreloadAssetCodes.BGMMain;
    
    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        characterId = controllerParameter.GetValue<int>(ParameterKey.CharacterId);
        activityId = controllerParameter.GetValue<int>(ParameterKey.ActivityId);
        
        var request = new DevManagementActivitiesRequest(characterId);
        CommunicateServerOnWillAppear(request, _response =>
        {
            // Every other method reads this response, so it must be stored before the transition
            // is reported complete.
            response = _response as DevManagementActivitiesResponse;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        // Find returns null when no listed character has characterId, and that value goes to
        // BindEntityToView unchanged.
        var character = response.Characters.Find(_character => _character.Id == characterId);
        
        characterForListViewModel.BindEntityToView(response.AssetDictionary, character);
        characterForListViewModel.LoadLazyAssets();

        miniCharacterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL3);
        
        arrowButton.Initialize(OnClickPrev, OnClickNext);
        
        // Runs after miniCharacterView is created, because any selection reaches
        // PlayMiniCharacter, which uses that view.
        SetupPopupSelector();
    }

    private void SetupPopupSelector()
    {
        var activityNames = new List<string>();
        // Falls back to the first activity when no id matches activityId. This indexing needs at
        // least one activity in the list.
        var initialName = response.ManagementActivities[0].Name;
        
        foreach (var activity in response.ManagementActivities)
        {
            activityNames.Add(activity.Name);
            
            // If several activities share activityId, the last match sets initialName.
            if (activity.Id == activityId)
            {
                initialName = activity.Name;
            }
        }
        
        popupSelector.Initialize(activityNames, false, null, response.AssetDictionary, onSelect: _selected =>
        {
            // The selected name is mapped back to a list position. IndexOf gives the first
            // position holding that name, or -1 if the name is absent, and SetManagementActivity
            // ignores -1.
            SetManagementActivity(activityNames.IndexOf(_selected));
        });

        popupSelector.Select(initialName);
    }
    
    private void SetManagementActivity(int index)
    {
        // Out-of-range indexes leave everything as it was. For example, with 3 activities shown at
        // index 2, Next asks for 3 and is ignored; at index 0, Previous asks for -1 and is
        // ignored.
        if (!ListUtil.IsIndexInside(response.ManagementActivities, index)) return;
        
        var selectedActivity = response.ManagementActivities[index];

        managementActivityViewModel.BindEntityToView(response.AssetDictionary, selectedActivity);

        PlayMiniCharacter(selectedActivity);

        arrowButton.UpdateByIndex(index, response.ManagementActivities.Count);

        // Stored last, so the index always matches the activity that was just bound and played.
        managementActivityIndex = index;
    }

    private void PlayMiniCharacter(ManagementActivity activity)
    {
        // Clears the previous activity's motion before the new asset is readied.
        miniCharacterView.SsMotionManager.Clear();

        // Motion assets are looked up by activity id, then wrapped in a one-entry dictionary for
        // Ready.
        var assetCode = response.SsAssetCodeMap[activity.Id];
        var assets = new Dictionary<string, Asset>();
        assets.Add(assetCode, response.AssetDictionary.Asset(assetCode));

        // The motion is shown only once the asset is ready. It uses the local position and scale
        // of miniCharacterTransform and loops the activity's named motion.
        miniCharacterView.SsMotionManager.Ready(assets, () =>
        {
            miniCharacterView.DisableEffect();

            miniCharacterView.SsMotionManager.Show(assetCode, miniCharacterTransform.localPosition, miniCharacterTransform.localScale);

            miniCharacterView.SsMotionManager.PlayLoopMotion(assetCode, activity.SsMotionName);
        });
    }
    
    public void OnClickCharacter()
    {
        var parentController = this.ParentController();

        var view = parentController.PresentModalView<SelectCharacterView>(SelectCharacterView.Prefab);
        view.Initialize(AppLocalization.Dictionary.SelectCharacterTitle, response.Characters, null, characterId, null, response.AssetDictionary);

        view.AddOnCloseDelegate(_layer =>
        {
            var resultCharacterId = view.SelectedCharacterId;

            // SelectedCharacterId is nullable. Closing without a choice, or choosing the same
            // character, does nothing.
            if (resultCharacterId.HasValue && resultCharacterId != characterId)
            {
                var param = new ControllerParameter();
                param.Add(ParameterKey.CharacterId, resultCharacterId.Value);
                // Passes the current activity's id so the new instance opens on the same activity.
                param.Add(ParameterKey.ActivityId, response.ManagementActivities[managementActivityIndex].Id);

                // Switches to this same controller type by name, so the new character's data is
                // fetched again in onWillAppear.
                AppApplication.SwitchController(GetType().Name, param);
            }
        });
    }
    
    private void OnClickPrev()
    {
        SetManagementActivity(managementActivityIndex - 1);
    }
    
    private void OnClickNext()
    {
        SetManagementActivity(managementActivityIndex + 1);
    }
}
