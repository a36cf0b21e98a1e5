/*
 * Shows one election screen where the user picks a candidate (a character or a BGM track,
 * depending on the election type), sets how many tickets to spend, and submits the vote.
 * onWillAppear loads the election, keeps the user's ticket state, and builds one lookup of
 * candidates for the active type. onAppear fills the static parts of the screen. After that, every
 * selection, count change or vote response ends in UpdateView, which rebinds the candidate and
 * user views and recomputes which buttons are live. selectedId and useCount are the only state the
 * user edits, and the vote request sends exactly these two values.
 */
using GameKit;
using System.Linq;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ElectionController : AppPrefabController
{
    [SerializeField]
    private UITexture electionBackGround;
    [SerializeField]
    private ElectionViewModel electionViewModel;
    [SerializeField]
    private ElectionUserViewModel electionUserViewModel;
    [SerializeField]
    private CharacterViewModel characterViewModel;
    [SerializeField]
    private BgmViewModel bgmViewModel;
    [SerializeField]
    private UILabel useCountLabel;
    [SerializeField]
    private UIButton increaseButton;
    [SerializeField]
    private UIButton decreaseButton;
    [SerializeField]
    private UILabel selectButtonLabel;
    [SerializeField]
    private NavigationButton voteButton;
    [SerializeField]
    private NavigationButton ruleButton;
    [SerializeField]
    private NavigationButton currentResultButton;
    [SerializeField]
    private UILabel nextDayTicketMessage;
    [SerializeField]
    private UILabel nextDayTicketCount;

    /// <summary>
    /// Whole election payload from onWillAppear; every later method reads the election type,
    /// candidates and assets from it, so it must be set before onAppear runs.
    /// </summary>
    private ElectionResponse response;
    /// <summary>
    /// User's ticket state; replaced by the vote response so the usable ticket cap always reflects
    /// the server's latest count.
    /// </summary>
    private ElectionUser electionUser;
    /// <summary>
    /// Only the dictionary matching the election type is built; the other stays null, so every
    /// reader switches on the same type first.
    /// </summary>
    private Dictionary<int, Character> characterDictionary;
    private Dictionary<int, Bgm> bgmDictionary;
    /// <summary>
    /// Id of the candidate currently shown; it starts as the last voted Id and may point to a
    /// non-candidate, which IsVotable rejects.
    /// </summary>
    private int selectedId;
    /// <summary>
    /// Tickets chosen for the next vote; it stays between 0 and UsableTicketCount and is reset to 0
    /// after each vote.
    /// </summary>
    private int useCount;

    public static class ParameterKey
    {
        public static readonly string ElectionId = "ElectionId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/Election"; }
    }

    public static string PrefabName
    {
        get { return "ElectionController"; }
    }

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        int electionId = controllerParameter.GetValue<int>(ParameterKey.ElectionId);
        CommunicateServerOnWillAppear(new ElectionRequest(electionId), (_response) =>
        {
            response = _response as ElectionResponse;
            electionUser = response.ElectionUser;
            // Any type other than Character falls into the Bgm branch, so UpdateView and
            // OnClickVote use the same default to read the dictionary built here.
            switch (response.Election.Type)
            {
                case Election.ElectionType.Character:
                    characterDictionary = new Dictionary<int, Character>();
                    // Only items whose Id is in CandidateIds are kept, so a lookup miss later
                    // means the selected item is not votable; a repeated Id in the list would make
                    // Add throw.
                    foreach (var character in response.Characters)
                    {
                        if (response.Election.CandidateIds.Contains(character.Id))
                        {
                            characterDictionary.Add(character.Id, character);
                        }
                    }
                    break;

                case Election.ElectionType.Bgm:
                default:
                    bgmDictionary = new Dictionary<int, Bgm>();
                    foreach (var bgm in response.Bgms)
                    {
                        if (response.Election.CandidateIds.Contains(bgm.Id))
                        {
                            bgmDictionary.Add(bgm.Id, bgm);
                        }
                    }
                    break;
            }
            // Preselecting the last voted candidate lets a returning user vote again without
            // reopening the picker; if none was voted, the lookup simply misses and nothing is
            // bound.
            selectedId = response.ElectionUser.LastVotedId;
            completion(ControllerTransitionStatus.Completed);
            return;
        }, completion);
    }

    public override void onAppear()
    {
        // Both buttons use hold-to-repeat listeners with the same start delay and repeat interval
        // as the card level-up screen, and each tick goes through the guarded click handlers.
        ComponentUtil.GetComponent<TouchEventListenerPerInterval>(increaseButton.gameObject).Initialize(CardLevelUpView.levelButtonTapStartInterval, CardLevelUpView.levelButtonTapInterval, OnClickIncrease);
        ComponentUtil.GetComponent<TouchEventListenerPerInterval>(decreaseButton.gameObject).Initialize(CardLevelUpView.levelButtonTapStartInterval, CardLevelUpView.levelButtonTapInterval, OnClickDecrease);
        electionViewModel.BindEntityToView(response.AssetDictionary, response.Election);
        UIUtil.TrySetTexture(electionBackGround, response.AssetDictionary, response.Election.ElectionBackgroundTextureAssetCode);
        ruleButton.ChangeText(response.Election.RuleName);
        // The count label is hidden first and shown only when tickets are still due tomorrow;
        // otherwise only the last-distribution message remains visible.
        UIUtil.TrySetActive(nextDayTicketCount, false);
        if (response.NextDayTicketCount != 0)
        {
            UIUtil.TrySetText(nextDayTicketMessage, AppLocalization.Dictionary.ElectionNextDayDistributionTicketMessage);
            UIUtil.TrySetText(nextDayTicketCount, response.NextDayTicketCount.ToString() + AppLocalization.Dictionary.ElectionTicketSuffix);
            UIUtil.TrySetActive(nextDayTicketCount, true);
        }
        else
        {
            UIUtil.TrySetText(nextDayTicketMessage, AppLocalization.Dictionary.ElectionLastDistributionDayTicketMessage);
        }
        if (response.ResultButtonAvailable)
        {
            currentResultButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
            currentResultButton.EnableButton();
        }
        else
        {
            currentResultButton.ChangeButtonType(NavigationButton.ButtonType.SmallGray);
            currentResultButton.DisableButton();
        }
        // Unlike the dictionary branches, this switch has no default, so for any other type the
        // select label keeps its prefab text.
        switch (response.Election.Type)
        {
            case Election.ElectionType.Character:
                UIUtil.TrySetText(selectButtonLabel, AppLocalization.Dictionary.ElectionSelectCharacterButton);
                break;
            case Election.ElectionType.Bgm:
                UIUtil.TrySetText(selectButtonLabel, AppLocalization.Dictionary.ElectionSelectBgmButton);
                break;
        }
        // UpdateView runs before the first-access rule modal, so the screen behind the modal is
        // already filled in.
        UpdateView();
        if (response.FirstAccess)
        {
            OnClickRule();
        }
    }

    /// <summary>
    /// Central refresh called after every state change; the user view and button states are rebound
    /// each time, while the candidate view is only rebound when selectedId is found in the
    /// candidate lookup.
    /// </summary>
    private void UpdateView()
    {
        UIUtil.TrySetText(useCountLabel, useCount);
        switch (response.Election.Type)
        {
            case Election.ElectionType.Character:
                Character character = null;
                if (characterDictionary.TryGetValue(selectedId, out character))
                {
                    characterViewModel.BindEntityToView(response.AssetDictionary, character);
                }
                break;
            case Election.ElectionType.Bgm:
            default:
                Bgm bgm = null;
                if (bgmDictionary.TryGetValue(selectedId, out bgm))
                {
                    bgmViewModel.BindEntityToView(response.AssetDictionary, bgm);
                }
                break;
        }

        electionUserViewModel.BindEntityToView(response.AssetDictionary, electionUser);
        UpdateButtonsStates();
    }

    /// <summary>
    /// Every control is first reset to disabled and gray, then re-enabled only where a check
    /// passes. Because of this, a state change can never leave a stale enabled button. For example,
    /// with UsableTicketCount 3 and useCount 3, only decrease is enabled.
    /// </summary>
    private void UpdateButtonsStates()
    {
        increaseButton.isEnabled = false;
        decreaseButton.isEnabled = false;
        ComponentUtil.GetComponent<TouchEventListenerPerInterval>(increaseButton.gameObject).Disable();
        ComponentUtil.GetComponent<TouchEventListenerPerInterval>(decreaseButton.gameObject).Disable();
        voteButton.DisableButton();
        voteButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
        if (IsIncreasable())
        {
            increaseButton.isEnabled = true;
            ComponentUtil.GetComponent<TouchEventListenerPerInterval>(increaseButton.gameObject).Enable();
        }
        if (IsDecreasable())
        {
            decreaseButton.isEnabled = true;
            ComponentUtil.GetComponent<TouchEventListenerPerInterval>(decreaseButton.gameObject).Enable();
        }
        // Once voting is closed, the vote button shows the period-ended text and stays gray and
        // disabled, whatever the count or selection.
        if (response.VoteButtonAvailable)
        {
            voteButton.ChangeText(AppLocalization.Dictionary.ElectionVote);
            if (IsVotable())
            {
                voteButton.EnableButton();
                voteButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
            }
        }
        else
        {
            voteButton.ChangeText(AppLocalization.Dictionary.ElectionVotePeriodEnded);
        }
    }

    private bool IsIncreasable()
    {
        // Upper bound for the ticket count. With 2 usable tickets, useCount can go from 0 to 1 to
        // 2 and then stops.
        return useCount < electionUser.UsableTicketCount;
    }

    private bool IsDecreasable()
    {
        return useCount > 0;
    }

    private bool IsVotable()
    {
        // Both conditions are needed: the selection must be a real candidate, and at least one
        // ticket must be chosen, so a zero-ticket vote or a non-candidate vote can never be sent.
        return response.Election.CandidateIds.Contains(selectedId) && useCount > 0;
    }

    private void SendVoteRequest()
    {
        var request = new ElectionVoteRequest(response.Election.Id, selectedId, useCount);
        CommunicateServer(request, (ServerResponse _response) =>
        {
            // The server's updated user replaces the local one, so the lowered ticket total caps
            // further increases; useCount returns to 0 so it cannot exceed the new total.
            electionUser = (_response as ElectionVoteResponse).ElectionUser;
            useCount = 0;
            UpdateView();
            if (!string.IsNullOrEmpty(_response.AppMessage))
            {
                ShowDialogView(_response.AppMessage);
            }
            return;
        });
    }

    public void OnClickSelectButton()
    {
        switch (response.Election.Type)
        {
            case Election.ElectionType.Character:
                // The picker receives the full character list, not just candidates; choosing a
                // non-candidate leaves the candidate view unchanged and vote disabled.
                var cardSelectView = PresentModalView<GachaSelectCharacterView>(GachaSelectCharacterView.Prefab);
                cardSelectView.Initialize(response.Characters, selectedId, response.AssetDictionary, (_character) =>
                {
                    selectedId = _character.Id;
                    UpdateView();
                    return;
                });
                break;

            case Election.ElectionType.Bgm:
            default:
                var electionBgmSelectView = PresentModalView<ElectionSelectBgmView>(ElectionSelectBgmView.Prefab);
                electionBgmSelectView.Initialize(response.Bgms, selectedId, response.AssetDictionary, (_bgm) =>
                {
                    selectedId = _bgm.Id;
                    UpdateView();
                    return;
                });
                break;
        }
    }

    public void OnClickIncrease()
    {
        // The check is repeated here because the hold-to-repeat listener calls this directly, and
        // each step must stay within the ticket cap.
        if (IsIncreasable())
        {
            ++useCount;
            UpdateView();
        }
    }

    public void OnClickDecrease()
    {
        if (IsDecreasable())
        {
            --useCount;
            UpdateView();
        }
    }

    public void OnClickVote()
    {
        // This guard repeats the button-state check, so a stale tap can never open the confirm
        // dialog with an invalid selection.
        if (!IsVotable())
        {
            return;
        }
        // Stays empty if the selected Id is a candidate but absent from the response's item list.
        var confirmMessage = string.Empty;
        switch (response.Election.Type)
        {
            case Election.ElectionType.Character:
                Character character = null;
                if (characterDictionary.TryGetValue(selectedId, out character))
                {
                    confirmMessage = string.Format(AppLocalization.Dictionary.ElectionVoteConfirmMessageFormat, character.Name, useCount);
                }
                break;

            case Election.ElectionType.Bgm:
            default:
                Bgm bgm = null;
                if (bgmDictionary.TryGetValue(selectedId, out bgm))
                {
                    confirmMessage = string.Format(AppLocalization.Dictionary.ElectionVoteConfirmMessageFormat, bgm.Name, useCount);
                }
                break;
        }
        // SendVoteRequest runs only as the dialog's confirm action, so the vote request is never
        // sent without the user's confirmation.
        ShowDialogView(confirmMessage, AppLocalization.Dictionary.ElectionVote, SendVoteRequest, null, false, true, true);
    }

    public void OnClickRule()
    {
        var ruleView = PresentModalView<RuleView>(RuleView.Prefab);
        ruleView.Initialize(response.Election.RuleName, response.Election.RuleImageAssetCodes, response.Election.RuleUrl, response.AssetDictionary);
    }

    public void OnClickCurrentResult()
    {
        var request = new ElectionCurrentResultRequest(response.Election.Id);
        CommunicateServer(request, (ServerResponse _response) =>
        {
            var electionCurrentResultResponse = _response as ElectionCurrentResultResponse;
            // Only character elections get a result view; for a BGM election the response is
            // fetched but nothing is presented.
            switch (response.Election.Type)
            {
                case Election.ElectionType.Character:
                    var characterResultView = PresentModalView<ElectionResultCharacterView>(ElectionResultCharacterView.Prefab);
                    characterResultView.Initialize(electionCurrentResultResponse.RankInfos, response.Characters, response.AssetDictionary);
                    break;
            }
            return;
        });
    }
}
