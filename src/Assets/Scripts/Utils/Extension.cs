using System;

public static class UnlockConditionUtil
{
	/// <summary>
	/// Types that show a number (user level, love rank) use value. Types that name a card, quest,
	/// event or gacha use name. Text returns name unchanged, SchoolCoin ignores both, and
	/// ManagementCharacter treats value as a character id and resolves it through
	/// CharacterNameCatalog.
	/// </summary>
	public static string ConditionText(UnlockCondition.ConditionType unlockConditionType, int value, string name)
	{
		var text = string.Empty;
		switch (unlockConditionType)
		{
			case UnlockCondition.ConditionType.UserLevel:
				{
					text = string.Format(global::AppLocalization.Dictionary.UnlockConditionUserLevelFormat, value);
					break;
				}
			case UnlockCondition.ConditionType.Road:
				{
					text = string.Format(global::AppLocalization.Dictionary.UnlockConditionRoadFormat, name);
					break;
				}
			case UnlockCondition.ConditionType.LoveRank:
				{
					text = string.Format(global::AppLocalization.Dictionary.UnlockConditionLoveRankFormat, value);
					break;
				}
			case UnlockCondition.ConditionType.Quest:
				{
					text = string.Format(global::AppLocalization.Dictionary.UnlockConditionQuestFormat, name);
					break;
				}
			case UnlockCondition.ConditionType.EventPoint:
				{
					text = string.Format(global::AppLocalization.Dictionary.UnlockConditionEventPointFormat, name);
					break;
				}
			case UnlockCondition.ConditionType.Gacha:
				{
					text = string.Format(global::AppLocalization.Dictionary.UnlockConditionScoutFormat, name);
					break;
				}
			case UnlockCondition.ConditionType.Text:
				{
					text = name;
					break;
				}
			case UnlockCondition.ConditionType.SchoolCoin:
				{
					text = global::AppLocalization.Dictionary.UnlockConditionSchoolCoinShop;
					break;
				}
			case UnlockCondition.ConditionType.ManagementCharacter:
				{
					text = string.Format(global::AppLocalization.Dictionary.UnlockConditionManagementCharacterFormat, GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(value));
					break;
				}
			default:
				{
					// Any type not handled above yields the localized Unknown text.
					text = global::AppLocalization.Dictionary.Unknown;
					break;
				}
		}
		return text;
	}

	/// <summary>
	/// 条件を満たしていない時にダイアログで要求作業を表示する
	/// </summary>
	public static void SendRequestAndShowDialog(UnlockCondition unlockCondition, AppPrefabController controller, Action<string, Action, string, string> action = null)
	{
		// The chain is attached to the controller's GameObject. Each server step added below calls
		// _completion only after filling the shared locals. The step that builds the dialog is
		// added last so that it reads those locals once they have been set.
		var actionChainManager = GameKit.ActionChainManager.Create(controller.gameObject);
		// These locals are captured by the delegates below. name feeds ConditionText, goAction and
		// goButtonLabel offer a jump to where the condition can be met, and cautionLabel is set
		// instead when no jump is possible.
		string name = null;
		string goButtonLabel = null;
		string cautionLabel = null;
		Action goAction = null;
		// The alert sound plays at once, before any server reply arrives.
		CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
		switch (unlockCondition.Type)
		{
			// User level needs no lookup and offers no jump, so the dialog shows only the
			// formatted text.
			case UnlockCondition.ConditionType.UserLevel:
				break;
			case UnlockCondition.ConditionType.Road:
				actionChainManager.Add(delegate (Action _completion)
				{
					var request = new AlbumCardDetailRequest(unlockCondition.Value);
					request.LazyAssetCodeKeys = new System.Collections.Generic.List<string> { UserCard.AssetCodeKey.Detail };
					controller.CommunicateServer(request, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
					{
						var response = _response as AlbumCardDetailResponse;
						name = response.UserCard.FullName;
						// Only an owned card gets a jump to its detail screen; an unowned card
						// gets the no-card caution and no button.
						if (response.Owned)
						{
							goAction = delegate ()
							{
								var _params = controller.CreateControllerParameterAddedReturnAction();
								_params.Add(CardDetailController.ParameterKey.UserCardID, unlockCondition.Value);
								AppApplication.SwitchController<CardDetailController>(_params);
							};
							goButtonLabel = global::AppLocalization.Dictionary.UnlockConditionToCard;
						}
						else
						{
							cautionLabel = global::AppLocalization.Dictionary.UnlockConditionNoCard;
						}
						_completion();
					}, true);
				});
				break;
			case UnlockCondition.ConditionType.LoveRank:
				// Love rank jumps without a server call. Value2 carries the character id here,
				// while Value is the rank that ConditionText formats.
				goAction = delegate
				{
					var _params = controller.CreateControllerParameterAddedReturnAction();
					_params.Add(CharacterDetailController.ParameterKey.CharacterId, unlockCondition.Value2);
					AppApplication.SwitchController<CharacterLoveController>(_params);
				};
				goButtonLabel = global::AppLocalization.Dictionary.UnlockConditionToLoveRank;
				break;
			case UnlockCondition.ConditionType.Quest:
				actionChainManager.Add(delegate (Action _completion)
				{
					var request = new QuestDetailRequest(unlockCondition.Value);
					controller.CommunicateServer(request, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
					{
						var response = _response as QuestDetailResponse;
						// The shown name is the category name and the quest name joined by one
						// space.
						name = response.QuestCategory.Name + " " + response.Quest.Name;
						goAction = delegate ()
						{
							AppApplication.SwitchController<QuestCategoryListController>();
						};
						goButtonLabel = global::AppLocalization.Dictionary.UnlockConditionToQuest;
						_completion();
					}, true);
				});
				break;
			case UnlockCondition.ConditionType.EventPoint:
				actionChainManager.Add(delegate (Action _completion)
				{
					var request = new EventInfoRequest(unlockCondition.Value);
					controller.CommunicateServer(request, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
					{
						var response = _response as EventInfoResponse;
						name = response.EventInfo.Name;
						// A running event opens its event screen; failing that, a started revival
						// event opens the revival list; otherwise only a caution is shown.
						// RevivalEvent is checked for null before it is used.
						if (response.EventInfo.IsWithin())
						{
							goAction = delegate ()
							{
								var _params = controller.CreateControllerParameterAddedReturnAction();
								_params.Add(EventNormalController.ParameterKey.EventId, unlockCondition.Value);
								AppApplication.SwitchController<EventNormalController>(_params);
							};
							goButtonLabel = global::AppLocalization.Dictionary.UnlockConditionToEvent;
						}
						else if (response.RevivalEvent != null && response.RevivalEvent.IsStarted())
						{
							goAction = delegate ()
							{
								var _params = controller.CreateControllerParameterAddedReturnAction();
								AppApplication.SwitchController<RevivalEventListController>(_params);
							};
							goButtonLabel = global::AppLocalization.Dictionary.UnlockConditionToRevivalEvent;
						}
						else
						{
							cautionLabel = global::AppLocalization.Dictionary.UnlockConditionNoEvent;
						}
						_completion();
					}, true);
				});
				break;
			case UnlockCondition.ConditionType.Gacha:
				actionChainManager.Add(delegate (Action _completion)
				{
					var request = new GachaInfoRequest(unlockCondition.Value);
					controller.CommunicateServer(request, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
					{
						var response = _response as GachaInfoResponse;
						// Gacha only supplies the name; no jump and no caution are set.
						name = response.Gacha.Name;
						_completion();
					});
				});
				break;
			case UnlockCondition.ConditionType.Text:
				// Text conditions carry their own wording, which ConditionText returns unchanged.
				name = unlockCondition.TextValue;
				break;
			case UnlockCondition.ConditionType.SchoolCoin:
				goAction = delegate ()
				{
					var _params = controller.CreateControllerParameterAddedReturnAction();
					AppApplication.SwitchController<SchoolShopItemListController>(_params);
				};
				goButtonLabel = global::AppLocalization.Dictionary.UnlockConditionToSchoolCoinShop;
				break;
			// Other types, such as ManagementCharacter, need no lookup and offer no jump.
			default:
				break;
		}
		actionChainManager.Add(delegate ()
		{
			// name is filled by a server step for Road, Quest, EventPoint and Gacha, and by
			// TextValue for Text. It stays null for every other type, and ConditionText does not
			// read it for those.
			var text = ConditionText(unlockCondition.Type, unlockCondition.Value, name);
			// A caller-supplied action replaces the built-in dialog and receives the text, jump
			// action, jump label and caution label in that order; any of the last three may be
			// null.
			if (action != null)
			{
				action(text, goAction, goButtonLabel, cautionLabel);
			}
			else
			{
				UnlockConditionDialogView dialog = controller.PresentModalView<UnlockConditionDialogView>(UnlockConditionDialogView.Prefab, animation: true);
				dialog.Initialize(global::AppLocalization.Dictionary.UnlockConditionDialogTitle, text, goAction, goButtonLabel, cautionLabel);
			}
		});
		// Starts the queued steps in the order they were added.
		actionChainManager.Execute();
	}

	/// <summary>
	/// UnlockCondition表示名を取得するためにサーバから情報を取得する
	/// </summary>
	public static void SendRequestForConditionText(UnlockCondition unlockCondition, AppPrefabController controller, Action<string> completion)
	{
		// Server-backed types call completion later, once the response arrives. Text and all
		// remaining types call completion at once, before this method returns.
		switch (unlockCondition.Type)
		{
			case UnlockCondition.ConditionType.Road:
				var albumCardDetailRequest = new AlbumCardDetailRequest(unlockCondition.Value);
				albumCardDetailRequest.LazyAssetCodeKeys = new System.Collections.Generic.List<string> { UserCard.AssetCodeKey.Detail };
				controller.CommunicateServer(albumCardDetailRequest, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
				{
					var response = _response as AlbumCardDetailResponse;
					completion(ConditionText(unlockCondition.Type, unlockCondition.Value, response.UserCard.FullName));
				}, true);
				break;
			case UnlockCondition.ConditionType.Quest:
				var questDetailRequest = new QuestDetailRequest(unlockCondition.Value);
				controller.CommunicateServer(questDetailRequest, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
				{
					var response = _response as QuestDetailResponse;
					completion(ConditionText(unlockCondition.Type, unlockCondition.Value, response.QuestCategory.Name + " " + response.Quest.Name));
				}, true);
				break;
			case UnlockCondition.ConditionType.EventPoint:
				var eventInfoRequest = new EventInfoRequest(unlockCondition.Value);
				controller.CommunicateServer(eventInfoRequest, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
				{
					var response = _response as EventInfoResponse;
					completion(ConditionText(unlockCondition.Type, unlockCondition.Value, response.EventInfo.Name));
				}, true);
				break;
			case UnlockCondition.ConditionType.Gacha:
				var request = new GachaInfoRequest(unlockCondition.Value);
				controller.CommunicateServer(request, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
				{
					var response = _response as GachaInfoResponse;
					completion(ConditionText(unlockCondition.Type, unlockCondition.Value, response.Gacha.Name));
				}, true);
				break;
			case UnlockCondition.ConditionType.Text:
				completion(unlockCondition.TextValue);
				break;
			default:
				// UserLevel, LoveRank, SchoolCoin and ManagementCharacter format from Value alone,
				// so name is null here; any unknown type gets the Unknown text.
				completion(ConditionText(unlockCondition.Type, unlockCondition.Value, null));
				break;
		}
	}
}

/// <summary>
/// Static helpers for building and reading URL strings.
/// </summary>
public class UrlUtil
{
	/// <summary>
	/// 文字列をurlのように連結する
	/// </summary>
	public static string Combine(string url1, string url2)
	{
		// If one part is empty, the other is returned untouched, with no trimming. A null argument
		// throws here because Length is read first.
		if (url1.Length == 0)
		{
			return url2;
		}

		if (url2.Length == 0)
		{
			return url1;
		}

		// All trailing and leading slashes or backslashes are removed so that exactly one '/'
		// joins the parts: "base//" with "\path" gives "base/path".
		url1 = url1.TrimEnd('/', '\\');
		url2 = url2.TrimStart('/', '\\');

		return string.Format("{0}/{1}", url1, url2);
	}
	
	/// <summary>
	/// QueryStringをDictionaryへ変換する
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, string> ParseQueryString(string query)
	{
		// A null or empty query yields an empty dictionary, never null.
		var dict_ = new System.Collections.Generic.Dictionary<string, string>();
		if (string.IsNullOrEmpty(query))
		{
			return dict_;
		}

		// Pairs are split on '&' and each pair on '='; no URL decoding is done.
		var delimiter_ = new char[] { '&' };
		var splits_ = query.Split(delimiter_);

		foreach (var s_ in splits_)
		{
			var split_ = new char[] { '=' };
			var element_ = s_.Split(split_);

			// A part without '=' such as "flag" is skipped. "a=" keeps key a with an empty value,
			// and in "a=b=c" only "b" is kept as the value.
			if (element_.Length < 2)
			{
				continue;
			}

			// Add throws ArgumentException when a key repeats, as in "a=1&a=2".
			dict_.Add(element_[0], element_[1]);
		}

		return dict_;
	}
}

/// <summary>
/// Maps the device's local clock hour to a time-of-day band.
/// </summary>
public static class Watch
{
	// NowTimeTypeを変えたらプロジェクト内の利用箇所もチェックすること
	public static Watch.TimeType NowTimeType
	{
		get
		{
			var timeType = TimeType.Morning;
			var hour = System.DateTime.Now.Hour;
			// The bands by hour are 5–10 Morning, 11–15 Afternoon, 16–19 Evening, and 20–23 and
			// 0–4 Night, so 04:59 is Night and 05:00 is Morning. Hour is always 0–23, so the
			// Morning default is always overwritten.
			if (5 <= hour && hour < 11)
			{
				timeType = TimeType.Morning;
			}
			else if (11 <= hour && hour < 16)
			{
				timeType = TimeType.Afternoon;
			}
			else if (16 <= hour && hour < 20)
			{
				timeType = TimeType.Evening;
			}
			else if (20 <= hour && hour < 24)
			{
				timeType = TimeType.Night;
			}
			else if (0 <= hour && hour < 5)
			{
				timeType = TimeType.Night;
			}

			return timeType;
		}
	}

	public enum TimeType
	{
		Morning,
		Afternoon,
		Evening,
		Night,
	}
}
