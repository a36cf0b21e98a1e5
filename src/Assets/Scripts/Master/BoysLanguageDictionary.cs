/*
 * Stores display text as public string fields and lets other code reach them by string key through
 * reflection, so a field's exact name is its key. Get reads one field by name and GetAllKeys lists
 * the names. Both search only public instance fields declared on the instance's runtime type, so
 * each key GetAllKeys returns is one Get can read. Set writes a field by name without that
 * declared-only restriction. No field has an initializer and the constructor assigns nothing, so
 * every entry stays null until Set or some outside assignment fills it.
 */
using GameKit;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;


/// <summary>
/// Adds its text entries to LanguageDictionary as plain public fields. The class is not sealed, and
/// the lookups call GetType() rather than naming this type. On an instance of a derived class, Get
/// and GetAllKeys would therefore search only that derived class's own declared fields and would
/// miss every field here. Set would still reach these fields, because it does not pass
/// DeclaredOnly.
/// </summary>
public class BoysLanguageDictionary : LanguageDictionary
{
	//------------------------------------------------------------
	//	Title
	//------------------------------------------------------------

	public string TitleStart;
	/// <summary>
	/// Get("TitleUserPolicyButtonLabel") reads the field below. Get("titleuserpolicybuttonlabel")
	/// finds no field, because GetField is given no IgnoreCase flag; Get then calls GetValue on a
	/// null FieldInfo and throws. Every key in this class must match the field name exactly, letter
	/// case included.
	/// </summary>
	public string TitleUserPolicyButtonLabel;
	public string TitleOpeningButtonLabel;
	public string TitleInquiryButtonLabel;
	public string TitleVersionFormat;
	public string TitleInquiryByMail;
	
	//------------------------------------------
	//	引継ぎ
	//------------------------------------------
	public string TakeOver;
	/// <summary>
	/// Renaming any field in this block changes its key. Code that passes the old name to Get or
	/// Set as a string still compiles, and fails only when the call runs and GetField returns null.
	/// </summary>
	public string TakeOverByGameCenter;
	public string TakeOverByGooglePlayGameService;
	public string TakeOverByPassCode;
	public string TakeOverLoginGameCenterMessage;
	public string TakeOverLoginGooglePlayMessage;
	/// <summary>
	/// TakeOverInputMessage1 and 2, TakeOverPassCodeMessage1 and 2, and TakeOverRegisterdMessage1
	/// and 2 are six separate keys. A name built by appending a digit to one of these stems
	/// resolves only for 1 and 2; a 3 finds no field.
	/// </summary>
	public string TakeOverInputMessage1;
	public string TakeOverInputMessage2;
	public string TakeOverPassCodeMessage1;
	public string TakeOverPassCodeMessage2;
	public string TakeOverCode;
	public string TakeOverPassword;
	public string TakeOverSubmit;
	public string TakeOverPasswordUpdate;
	public string TakeOverRegisterdMessage1;
	public string TakeOverRegisterdMessage2;
	public string TakeOverSelectAccountTitle;
	public string TakeOverSelectAccountGameCenterNoticeMessage;
	public string TakeOverSelectAccountGooglePlayNoticeMessage;
	/// <summary>
	/// Fields named with a Format suffix, here and below, are stored as plain strings. Get returns
	/// the assigned text unchanged, so placeholders in it are still unfilled when it reaches the
	/// caller.
	/// </summary>
	public string TakeOverSelectAccountConfirmMessageFormat;
	public string TakeOverSelectAccountUserNameNotSet;
	public string TakeOverSelectAccountPreviousData;
	public string TakeOverSelectAccountCurrentData;
	public string TakeOverSelectAccountNickname;
	public string TakeOverSelectAccountLastLoginTimeFormat;
	/// <summary>
	/// The divider comments carry no meaning for lookups. InitializeGameData and the ClearCache
	/// fields are keys like any other, and moving them elsewhere in the class changes neither their
	/// keys nor what Get returns for them.
	/// </summary>
	public string InitializeGameData;
	public string InitializeGameDataConfirmMessage;
	public string InitializeGameDataCompletionMessage;
	public string ClearCache;
	public string ClearCacheConfirmMessage;
	public string ClearCacheEndMessage;

	//------------------------------------------
	//	ユーザー設定
	//------------------------------------------
	public string InputDialogTitle;
	/// <summary>
	/// A field in this group that was never assigned reads back as null, not as an empty string.
	/// String fields default to null, and Get passes that null through its cast unchanged.
	/// </summary>
	public string InputNickname;
	public string UnitConfirmMessage;
	public string SelectUnit;
	public string InputNicknameDescription;
	public string InputStoryNameDescription;
	public string InputNicknameNote;
	public string InputStoryNameNote;
	public string InputNameNote;

	//------------------------------------------
	//	チュートリアルポップアップ
	//------------------------------------------
	public string TutorialPopupCheckLabel;
	/// <summary>
	/// TutorialPopupCheckLabel and TutorialTapNext carry no number. They sit outside the numbered
	/// TutorialPopupMessage run that follows.
	/// </summary>
	public string TutorialTapNext;

	// クエストチュートリアル1-1/1-2
	[Header("Quest1_1")]
	public string TutorialPopupMessage1;
	/// <summary>
	/// TutorialPopupMessage1 through TutorialPopupMessage64 form an unbroken numbered run. A key
	/// built as "TutorialPopupMessage" plus a number therefore resolves for 1 to 64, while 0 or 65
	/// finds no field and Get throws.
	/// </summary>
	public string TutorialPopupMessage2;
	public string TutorialPopupMessage3;

	// クエストチュートリアル1-3
	[Header("Quest1_2")]
	public string TutorialPopupMessage4;
	/// <summary>
	/// Each Header attribute attaches to the one field right after it. The Inspector draws the
	/// heading above that field, and the fields after it appear beneath that heading until the next
	/// Header. The heading text plays no part in any key.
	/// </summary>
	public string TutorialPopupMessage5;

	// クエストチュートリアル1-4
	[Header("Quest1_3")]
	public string TutorialPopupMessage6;
	/// <summary>
	/// A key here is fixed by the digits in the field name, not by the field's position in the
	/// class. Reordering these declarations leaves Get("TutorialPopupMessage7") returning the same
	/// field.
	/// </summary>
	public string TutorialPopupMessage7;
	
	// クエストチュートリアル1-5
	[Header("Quest1_4")]
	public string TutorialPopupMessage8; 
	/// <summary>
	/// Each quest heading so far covers a small slice of the run. Quest1_1 holds 1 to 3, and each
	/// of the next headings in this stretch holds two consecutive numbers: 4 and 5, then 6 and 7,
	/// then 8 and 9.
	/// </summary>
	public string TutorialPopupMessage9;

	// クエストチュートリアル1-6(2章)
	[Header("Quest1_5")]
	public string TutorialPopupMessage10; 
	public string TutorialPopupMessage11;

	// クエストチュートリアル1-7(3章)
	[Header("Quest1_6")]
	public string TutorialPopupMessage12; 
	public string TutorialPopupMessage13;

	// ガチャチュートリアル2-1
	[Header("Gacha2_1")]
	public string TutorialPopupMessage14; 
	/// <summary>
	/// The Gacha2_1 heading holds messages 14 and 15, and the number run continues straight across
	/// the change from quest to gacha headings.
	/// </summary>
	public string TutorialPopupMessage15;

	// スカウトのキャラクター
	[Header("CardMenu")]
	public string TutorialPopupMessage16; 
	public string TutorialPopupMessage17;

	// カード詳細
	[Header("CardDetail")]
	public string TutorialPopupMessage18; 
	/// <summary>
	/// The CardDetail heading covers four keys, TutorialPopupMessage18 to TutorialPopupMessage21.
	/// It is the first heading in the run to hold more than three messages.
	/// </summary>
	public string TutorialPopupMessage19;
	public string TutorialPopupMessage20; 
	public string TutorialPopupMessage21;

	// スキル解放1-1
	[Header("Road1_1")]
	public string TutorialPopupMessage22; 
	/// <summary>
	/// The Road1_1, Road1_2 and Road1_3 headings together cover TutorialPopupMessage22 through 31.
	/// Road1_2 holds four of those ten keys, and the other two headings hold three each.
	/// </summary>
	public string TutorialPopupMessage23;
	public string TutorialPopupMessage24;

	// スキル解放1-2
	[Header("Road1_2")]
	public string TutorialPopupMessage25; 
	public string TutorialPopupMessage26;
	public string TutorialPopupMessage27; 
	public string TutorialPopupMessage28;

	// スキル解放1-3
	[Header("Road1_3")]
	public string TutorialPopupMessage29; 
	public string TutorialPopupMessage30;
	public string TutorialPopupMessage31;

	// 授業ドレフェス 1-1
	[Header("Drefes1_1")]
	public string TutorialPopupMessage32; 
	/// <summary>
	/// Drefes1_1 holds messages 32 to 34 and Drefes1_2 holds 35 and 36. Quest2_1 then picks up at
	/// 37, so the numbering carries on across unrelated groups.
	/// </summary>
	public string TutorialPopupMessage33;
	public string TutorialPopupMessage34;

	// 授業ドレフェス 1-2
	[Header("Drefes1_2")]
	public string TutorialPopupMessage35; 
	public string TutorialPopupMessage36;

	// 課題2-1
	[Header("Quest2_1")]
	public string TutorialPopupMessage37; 
	public string TutorialPopupMessage38;
	public string TutorialPopupMessage39; 
	public string TutorialPopupMessage40;

	// 課題2-2
	[Header("Quest2_2")]
	public string TutorialPopupMessage41; 
	public string TutorialPopupMessage42;
	public string TutorialPopupMessage43;
	
	// 課題2-3
	[Header("Quest2_3")]
	public string TutorialPopupMessage44; 
	public string TutorialPopupMessage45;

	// ライブ
	[Header("QuestLive")]
	public string TutorialPopupMessage46; 
	public string TutorialPopupMessage47;

	// 成長タスク
	[Header("Producer")]
	public string TutorialPopupMessage48; 
	/// <summary>
	/// The Producer heading covers TutorialPopupMessage48 to 51. Only the field directly below a
	/// Header gets the heading line; the other three simply follow it.
	/// </summary>
	public string TutorialPopupMessage49;
	public string TutorialPopupMessage50; 
	public string TutorialPopupMessage51;

	// ライブトレーニング1-1
	[Header("LiveExtraGame1_1")]
	public string TutorialPopupMessage52; 

	// ライブトレーニング1-2
	[Header("LiveExtraGame1_2")]
	public string TutorialPopupMessage53; 

	// ライブトレーニング1-3
	[Header("LiveExtraGame1_3")]
	public string TutorialPopupMessage54; 
	/// <summary>
	/// LiveExtraGame1_1, 1_2 and 1_5 each hold a single message, numbers 52, 53 and 58. A heading
	/// here can cover one field as well as several.
	/// </summary>
	public string TutorialPopupMessage55;

	// ライブトレーニング1-4
	[Header("LiveExtraGame1_4")]
	public string TutorialPopupMessage56; 
	public string TutorialPopupMessage57;

	// ライブトレーニング1-5
	[Header("LiveExtraGame1_5")]
	public string TutorialPopupMessage58;

	// ライブトレーニング1-6
	[Header("LiveExtraGame1_6")]
	public string TutorialPopupMessage59; 
	public string TutorialPopupMessage60;

	// 復刻イベント
	[Header("RevivalEvent1_1")]
	public string TutorialPopupMessage61; 
	/// <summary>
	/// The RevivalEvent1_1 heading closes the run with TutorialPopupMessage61 to 64. Message 64 is
	/// the highest number a composed tutorial key can reach.
	/// </summary>
	public string TutorialPopupMessage62;
	public string TutorialPopupMessage63;
	public string TutorialPopupMessage64;

	//------------------------------------------
	//	プレゼントボックス
	//------------------------------------------
	public string Present;
	/// <summary>
	/// Several keys here differ only by suffix. PresentListSegmentAll,
	/// PresentListSegmentOnlyNoExpiry and PresentListSegmentOnlyExpiry are one example;
	/// PresentReceiveAllConfirm, PresentReceiveOnlyNoExpiryConfirm and
	/// PresentReceiveOnlyExpiryConfirm are another. Composing one of these names from its parts
	/// works only for the spellings declared here.
	/// </summary>
	public string PresentCoinTitle;
	public string PresentItemTitle;
	public string PresentJewelTitle;
	public string PresentProducePointTitle;
	public string PresentEventPointTitle;
	public string PresentEventPointWithExtraGameTitle;
	public string PresentReceive;
	public string PresentDeadLine;
	public string PresentReceiveAll;
	public string PresentReceiveAllConfirm;
	public string PresentReceiveOnlyNoExpiryConfirm;
	public string PresentReceiveOnlyExpiryConfirm;
	public string PresentReceiveAllDialogMessage;
	public string PresentReceiveThisPage;
	public string PresentListHeader;
	public string PresentListSegmentAll;
	public string PresentListSegmentOnlyNoExpiry;
	public string PresentListSegmentOnlyExpiry;

	/// <summary>
	///	Infoリスト画面：タイトル
	/// </summary>
	public string InfoListViewTitle;

	/// <summary>
	///	Infoリスト画面：タイトル
	///	※{0}：開始日
	///	※{1}：終了日
	/// </summary>
	public string InfoListViewItemDateFormat;
	/// <summary>
	/// NewsListDateFormat is a key separate from InfoListViewItemDateFormat. The placeholder notes
	/// in the doc comment above belong to that other field only.
	/// </summary>
	public string NewsListDateFormat;

	/// <summary>
	///	Infoリスト画面：未読数
	/// </summary>
	public string InfoUnreadBadgeText;

	//------------------------------------------
	//	ログインボーナス
	//------------------------------------------
	public string LoginBonusHistory; // "累計ログイン履歴"

	/// <summary>
	/// The sample text in these trailing comments is not an initializer. Each field below still
	/// starts as null until something assigns it.
	/// </summary>
	public string LoginBonusDayTitleFormat; // "ログイン{0}日目"
	public string LoginBonusPeriodFormat; // "R"
	public string LoginBonusDialogTitleFormat; // "ログイン{0}日目！"
	public string LoginBonusDialogMessage; // "ボーナスとして"
	public string CurrentExp;				// 現在の経験値
	public string LeftExpLabel;				// 順位　あと経験値

	public string LoginBonusSendToVoiceListMessage;


	// フォトスタジオ関連
	public string UnphotographableCharacterIncludedMessage; // 撮影できないキャラクターが含まれていた場合のメッセージ
	/// <summary>
	/// Platform variants are distinct keys, for example PhotoStudioCaptureSavedAndroid and
	/// PhotoStudioCaptureSavedIos. Nothing in this class chooses between them by platform; Get
	/// returns whichever one is asked for by name.
	/// </summary>
	public string PhotoStudioCaptureSavedAndroid;   // Android撮影
	public string PhotoStudioCaptureSavedIos;       // IOS撮影
	public string PhotoStudioCaptureDiniedIos;      // IOS撮影エラー
	public string PhotoStudioCaptureDiniedAndroid;  // Android撮影エラー
	public string PhotoStudioCaptureShouldAskAndroid;  // Android撮影ストレージアクセス確認
	public string PhotoStudioCaptureError; // UnityError
	public string PhotoStudioCaptureGotoPhotoAppIos; // imageビューワアプリに遷移
	
	//------------------------------------------
	//	クエスト
	//------------------------------------------
	public string UnsetMyRoomButtonLabel; // マイルーム解除ボタン
	/// <summary>
	/// The Unset and Arrange button labels below form two parallel pairs, one for the first
	/// character and one for the second. Each is its own key with no link to the others.
	/// </summary>
	public string UnsetSecondCharacterButtonLabel; // 2人目位置設定解除ボタン
	public string ArrangeFirstCharacterButtonLabel; // マイルーム位置設定へのボタン
	public string ArrangeSecondCharacterButtonLabel; // 2人目位置設定へのボタン
	public string QuestEventLoveRankUpCharacterTextLabel; // イベント報酬ボタン/ランクアップキャラテキスト
	public string QuestEventLoveRankUpBonusTextLabel; // イベント報酬ボタン/ボーナステキスト
	public string QuestEventLoveRankUpSubTextLabel; // イベント報酬ボタン/'＋'テキスト
	public string QuestEventMaxCharacterLoveMessageFormat;
	public string QuestEventMaxCharacterLoveNowMessageFormat;
	public string QuestMenuLoveLabel;

	/// <summary>
	/// The QuestResult fields from here down to QuestResultBonusListTitle share a prefix, but they
	/// are independent entries. Setting one through Set leaves every other field untouched, because
	/// SetValue writes only the field that GetField resolved.
	/// </summary>
	public string QuestResultPanelTitle;
	public string QuestResultGotPointLabel;
	public string QuestResultExpLabel;
	public string QuestResultCardPanelTitle;
	public string QuestResultCardExpLabel;
	public string QuestResultMissionPanelTitle;
	public string QuestResultEventPanelTitle;
	public string QuestResultNotClearMessage;
	public string QuestResultBonusListTitle;

	// クエスト共通
	public string QuestParentTitle;

	// クエスト/カテゴリ選択
	public string QuestSelectCategoryTitle;
	public string QuestSelectCategoryMessage;

	// クエスト/コース選択
	public string QuestSelectCourseTitle;

	// クエスト/詳細
	public string QuestDetailTitle;	
	/// <summary>
	/// QuestFeverOkButtonText and QuestFeverCancelButtonText are two independent keys. Assigning
	/// text to one does not supply the other.
	/// </summary>
	public string QuestRequiredAP;
	public string QuestStart;
	public string QuestFeverOkButtonText;
	public string QuestFeverCancelButtonText;
	public string QuestTimeZone;
	public string QuestMenuInTutorialMessage;
	public string QuestDetailUnitContainsEventCharacterMessageFormat;
	public string QuestDetailItemViewNoItemMesssage;
	public string QuestDetailItemViewSelectItemButtonLabel;
	public string QuestDetailItemDialogViewTitle;
	public string QuestDetailItemDialogViewNoticeMessage;
	public string QuestDetailItemDialogViewNoItemMessage;
	public string QuestDetailItemUseConfirmViewTitle;
	public string QuestDetailItemUseConfirmViewMessage;
	public string QuestDetailSetting;

	// クエスト/バトル
	public string QuestBattleFeverBonusMessage;
	/// <summary>
	/// The battle keys mix plain labels with names ending in Format, such as
	/// QuestBattleHintMessageFormat. Get treats both kinds the same and returns the stored string
	/// as is.
	/// </summary>
	public string QuestBattleStartButtonLabel;
	public string QuestBattleHintMessageFormat;
	public string QuestBattleAppearMessageFormat;
	public string QuestBattleResultWinMessage;
	public string QuestBattleResultLoseMessage;
	public string QuestBattleNextButtonLabelResult;
	public string QuestBattleUnitTitle;
		
	// クエスト/バトル/リザルト
	public string QuestResult;
	public string QuestCurrentJewels;
	public string QuestMissionPresentTitle;
	public string QuestEventPresentTitle;

	// 旧ゲーム　登録せず
	public string QuestNormal;
	/// <summary>
	/// GetAllKeys includes these names, as it does every public instance field declared in this
	/// class. Get and Set accept them too; the divider comment above has no effect on either.
	/// </summary>
	public string QuestDayOfWeek;
	public string QuestEvent;
	public string TotalPoint;
	public string Battle;
	public string DiscoveryRate;
	public string ConfirmDetail;
	public string Event;
	public string EventProgress;
	public string EventTerm;
	public string Missions;
	public string MissionDetail;
	public string SomewhereTap;
	public string SomewhereStroke;
	public string UnitEditing;
	public string UnitInfo;
	public string MyUnitTitle;
	public string RivalUnitTitle;
	public string QuestLiveAppearRemainTimeLabel;
	public string QuestLiveAppearAcceptButtonLabel;
	public string QuestLiveAppearRejectButtonLabel;
	public string QuestLiveAppearLaterButtonLabel;
	public string QuestAreaHintMessage;
	public string QuestUnitSelectedMessageFormat;
	public string QuestExitConfirmMessage;
	public string QuestRetireConfirmMessage;
	public string QuestRetireWithItemConfirmMessage;

	//------------------------------------------
	//	カード一覧
	//------------------------------------------
	public string CardListTitle;
	/// <summary>
	/// CardListTitle and CardListParentTitle are separate keys, and each needs its own value.
	/// Neither falls back to the other when it is null.
	/// </summary>
	public string CardListParentTitle;
	public string CardListIndexButtonLabel;
	public string CardListExchangeButtonLabel;
	public string CardListArchiveButtonLabel;
	public string CardListConfirmButtonLabel;
	public string CardListSubmitButtonLabel;
	public string CardListChangeDisplayButtonLabel;
	public string CardListChangeOrderButtonLabel;
	public string CardListCardsCountLabel;
	public string CardListShowDetailGuideMessage;

	/// <summary>
	/// CardListArchiveCardSeparator is returned as stored, whitespace included. Get does not trim
	/// or otherwise change a value.
	/// </summary>
	public string CardListExchangeGuideMessage;
	public string CardListArchiveGuideMessage;
	public string CardListArchiveCardSeparator;
	public string CardListNoUnitLabel;

	//------------------------------------------
	//	カード詳細
	//------------------------------------------
	public string CardDetailParentTitle;
	/// <summary>
	/// The Set/UnSet evolved-image labels pair by spelling. CardDetailSetEvolvedImageButtonLabel
	/// and CardDetailSetUnEvolvedImageButtonLabel differ only by the letters "Un" in the middle of
	/// the name.
	/// </summary>
	public string CardDetailZoomCardButtonLabel;
	public string CardDetailCharacterRoomButtonLabel;
	public string CardDetailSetEvolvedImageButtonLabel;
	public string CardDetailSetUnEvolvedImageButtonLabel;
	public string CardDetailUntilNextLevelLabel;
	public string CardDetailLevelUpButtonLabel;
	public string CardDetailIdolRoadTitleLabel;
	public string CardDetailProgressRatioLabel;
	public string CardDetailIdolRoadButtonLabel;
	public string CardDetailZoomViewCloseButtonLabel;
	public string CardLevelUpCloseButtonLabel;
	public string CardLevelUpCurrentPointLabel;
	public string CardLevelUpUsePointLabel;

	//------------------------------------------
	//	カードソート
	//------------------------------------------
	public string CardSortNewOrder;
	/// <summary>
	/// Only some sort orders come in pairs. New, Rare and Level each have a plain key and a
	/// ByDescending key, while Dance, Vocal and Perf have only the ByDescending key.
	/// "CardSortDanceOrder" + "ByDescending" resolves, but "CardSortDanceOrder" on its own finds no
	/// field.
	/// </summary>
	public string CardSortNewOrderByDescending;
	public string CardSortRareOrder;
	public string CardSortRareOrderByDescending;
	public string CardSortDanceOrderByDescending;
	public string CardSortVocalOrderByDescending;
	public string CardSortPerfOrderByDescending;
	public string CardSortLevelOrder;
	public string CardSortLevelOrderByDescending;
	public string CardSortLessonSkillOrder;
	public string CardSortDrefesSkillOrder;
	public string CardSortCharacterOrder;
	public string CardSortCardsCountOrder;
	public string CardSortTotalPointOrder;
	public string CardSortRoadProgressOrder;

	//------------------------------------------
	//	デッキ設定
	//------------------------------------------
	public string UnitSetting;

	/// <summary>
	/// CardRarity, CardLevel, CardLv and CardLvWithDot are four separate keys. Looking up a shorter
	/// name never falls back to a longer one, or the reverse.
	/// </summary>
	public string CardRarity;
	public string CardLevel;
	public string CardLv;
	public string CardLvWithDot;

	public string CardSelectProduceGuideMessage;
	public string CardExchangeConfirmMessageFormat;
	public string CardArchiveConfirmMessageFormat;
	public string CardExchangeConfirmNowPointsFormat;

	/// <summary>
	/// CardRetrieve and CardCannotRetrieve are separate keys. Neither is derived from the other by
	/// negation or formatting.
	/// </summary>
	public string CardRetrieve;
	public string CardCannotRetrieve;
	public string CardRetrieveConfirmMessage;
	public string CardSetProduce;

	public string CardGetCount;
	public string CardExchangePoint;
	public string CardCountSuffix;

	public string CardYouDoNotHave;
	public string CardNoLiveSkill;
	public string CardNoLessonSkill;
	public string CardExchangeRareWarningTitle;
	public string CardExchangeRareWarningMessage;

	public string CardsCount;
	public string CardIdolRoadProgress;
	public string MaxExtraCardsCountTitleFormat;

	public string CardSpecialEffectListTitle; // カード便利機能具体説明タイトル

	// 授業ドレフェス
	public string Drefes;
	/// <summary>
	/// The Drefes block is the largest prefix group in the class. GetAllKeys returns its names
	/// mixed with the rest in whatever order reflection gives, which reflection does not promise to
	/// match declaration order.
	/// </summary>
	public string DrefesParentTitle;
	public string DrefesDetailSelectRivalMessage;
	public string DrefesConfirmTitle;
	public string DrefesConfirmUseLPMessage;
	public string DrefesConfirmMessageFormat;
	public string DrefesUnitTitle;
	public string DrefesRankingSuffix;
	public string DrefesLeagueAboutButtonLabel;
	public string DrefesLeagueInfoTitle;
	public string DrefesLeaguePointLabel;
	public string DrefesLeagueMaxLeagueMessage;
	public string DrefesLeaguePointSuffix;
	public string DrefesLeagueDetailButtonLabel;
	public string DrefesLeagueDetailTitle;
	public string DrefesLeagueDetailNoticeMessage;
	public string DrefesLeagueBonusTitle;
	public string DrefesLeagueDetailMenuButtonLabel;
	public string DrefesLeagueBonusMenuButtonLabel;
	public string DrefesLeagueFreeLpMessageFormat;
	public string DrefesLeagueRivalsTitle;
	public string DrefesLeagueRivalDetailFreeLpMessage;
	public string DrefesLeagueRivalDetailUseLpMessage;
	public string DrefesLeagueExtraMaxCardsCountViewMessage;
	public string DrefesLeagueTopLeagueHeldMessage;
	public string DrefesLeagueTopEventHeldMessage;
	public string DrefesLeagueTopJoinedEventTitle;
	public string DrefesLeagueNextLeagueBonusReceivedMessage;
	public string DrefesLeagueReceivedPresentsTitle;
	public string DrefesEventAboutButtonLabel;
	public string DrefesEventDetailRivalsButtonLabel;
	public string DrefesEventDetailCancelButtonLabel;
	public string DrefesEventDetailRuleButtonLabel;
	public string DrefesEventCancelViewMessageFormat;
	public string DrefesEventApplyTitle;
	public string DrefesEventApplyBonusButtonLabel;
	public string DrefesEventApplyFooterMessage;
	public string DrefesEventApplyConfirmViewTitle;
	public string DrefesEventApplyConfirmViewPerildLabel;
	public string DrefesEventApplyConfirmViewMessageFormat;
	public string DrefesEventApplyConfirmViewNoticeMessage;
	public string DrefesEventApplyConfirmViewApplyButtonLabel;
	public string DrefesEventPeriodFormat;
	public string DrefesEventPeriodUntilFormat;
	public string DrefesEventRivalsMessage;
	public string DrefesEventRivalsHistoryButtonLabel;
	public string DrefesEventRivalsHistoryTitle;
	public string DrefesEventRivalsNoHistoryMessage;
	public string DrefesEventRivalsTitle;
	public string DrefesEventRankSuffix;
	public string DrefesEventPointBonusButtonLabel;
	public string DrefesEventPointBonusListTitle;
	public string DrefesEventPointSuffix;
	public string DrefesEventRankingBonusRankPrefix;
	public string DrefesEventRuleUrl;
	/// <summary>
	/// TurnTitle1 to TurnTitle5 hold the numbers 1 through 5. A key built as "TurnTitle" plus a
	/// number resolves only in that range, so TurnTitle0 or TurnTitle6 makes Get throw.
	/// </summary>
	public string TurnTitle1;
	public string TurnTitle2;
	public string TurnTitle3;
	public string TurnTitle4;
	public string TurnTitle5;
	public string DrefesResultTitle;
	public string DrefesPresentTitle;
	public string DrefesYouLabel;
	public string DrefesRivalLabel;
	public string DrefesSkill;
	public string DrefesSkillTitleFormat;
	public string DrefesUnitNotFullMessage;
	public string DrefesRuleUrl;
	public string DrefesConfirmTurnTypeTitle;

	// 選挙
	public string ElectionTicket;
	/// <summary>
	/// The Election keys that end in Format, Prefix or Suffix are stored exactly like the rest.
	/// Joining a prefix, a value and a suffix is left to whoever reads them.
	/// </summary>
	public string ElectionUsableTicketCountFormat;
	public string ElectionUsedTicketCountFormat;
	public string ElectionRemainApToGetTicketFormat;
	public string ElectionRemainLpToGetTicketFormat;
	public string ElectionVote;
	public string ElectionVoteConfirmMessageFormat;
	public string ElectionVoteDone;
	public string ElectionVotePeriodEnded;
	public string ElectionMiddleResult;
	public string ElectionMiddleResultShow;
	public string ElectionCurrentResult;
	public string ElectionTicketSuffix;
	public string ElectionVoteCountSuffix;
	public string ElectionRemainPrefix;
	public string ElectionRemainSuffix;
	public string ElectionTicketUseCount;
	public string ElectionSelectCharacterButton;
	public string ElectionSelectBgmButton;
	public string ElectionSelectBgmTitle;
	public string ElectionNotSelected;
	public string ElectionTicketGetTitle;
	public string ElectionNextDayDistributionTicketMessage;
	public string ElectionLastDistributionDayTicketMessage;
	public string ElectionResultBlankSlateMessage;

	// ライブ
	public string Live;
	/// <summary>
	/// LiveRemainPointLabel and LiveRemainPointFormat are distinct keys that share a stem. Changing
	/// the text of one through Set does not touch the other.
	/// </summary>
	public string LiveList;
	public string LiveResult;
	public string LiveRanking;
	public string LiveReceiveBonus;	// ライブ報酬受け取り
	public string LiveBonus;
	public string LiveLimitTime; // ライブ設定終了タイトル
	public string LiveLimitTimeLabel;
	public string LiveOnStageButtonLabel;
	public string LiveEndedButtonLabel;
	public string LivePeriodFormat;
	public string LiveLevelFormat;
	public string LiveJoin; // ライブ参加者数
	public string LiveProducer;
	public string LiveRemain;
	public string LiveRemainPointLabel;
	public string LiveRemainPointFormat;
	public string LiveUntilFinish; // ライブ終了までの時間
	public string LiveExecute;
	public string LiveExecuteButtonLabel;
	public string LiveCancelButtonLabel;
	public string LiveSelectGuideMessage;
	public string LiveUnitSelectGuideMessage;
	public string LiveRefuseConfirmMessage;
	public string LiveIdolType;
	/// <summary>
	/// LiveDanceUnit, LiveVocalUnit and LivePerformanceUnit are separate keys from DanceUnit,
	/// VocalUnit and PerfUnit declared further down. Each set must be filled on its own.
	/// </summary>
	public string LiveDanceUnit;
	public string LiveVocalUnit;
	public string LivePerformanceUnit;
	public string LiveFinishSoon; // 終了間近
	public string LiveFinish; // 終了済み
	public string LiveChangeUnit; //ライブ編成変更
	public string LiveLeader;
	public string LiveDetail;
	public string LiveDetailNoUnitAvailableMessage;
	public string LiveDetailCannotJoinMessage;
	public string LiveNoLiveAvailableNowMessage;
	public string LiveNoLiveRequestMessage;
	public string LiveNoLiveRequestInstructionMessage;
	public string LiveNoLiveRequestEventPageButtonLabel;

	/// <summary>
	/// These four keys follow the same lookup rules as everything else. A key that is missing or
	/// misspelled makes Get throw rather than return a default.
	/// </summary>
	public string LiveHistoriesCountAttention;
	public string LiveCurrentLevel;
	public string LiveNotYetJoin;
	public string LiveNotReceiveBonusMessage;

	// ユニット表示
	public string UnitLackOfCardsErrorMessage;
	/// <summary>
	/// Error and button labels for units are plain strings. Nothing here checks their length or
	/// content when Set stores them.
	/// </summary>
	public string UnitNameOverLengthErrorMessage;
	public string UnitAutoButtonLabel;
	public string UnitSaveButtonLabel;
	public string UnitEditButtonLabel;
	public string UnitSkillDetailButtonLabel;
	public string UnitSkillDetailNoUnitSkillTitle;
	public string UnitSkillDetailNoUnitSkillDescription;

	// ユニット/カテゴリ選択
	public string UnitCategoryTitle;
	public string UnitCategoryParentTitle;
	public string UnitCategoryMessage;
	public string UnitCategoryQuestUnitButtonTitle;
	public string UnitCategoryDrefesUnitButtonTitle;
	public string UnitCategoryLiveUnitButtonTitle;
	public string UnitCategoryEditUnitLabel;

	// ユニット/クエスト編成
	public string QuestUnitParentTitle;
	public string QuestUnitTitle;
	public string UnitSkillEffectiveLabel;
	public string UnitSkillNotEffectiveLabel;

	// ユニット/ライブ編成
	public string LiveUnitParentTitle;
	public string LiveUnitTitle;
	/// <summary>
	/// LiveUnitUnitLabel1 to LiveUnitUnitLabel3 resolve only for the numbers 1 to 3.
	/// </summary>
	public string LiveUnitUnitLabel1; // 編成パーティ1ラベル
	public string LiveUnitUnitLabel2; // 編成パーティ2ラベル
	public string LiveUnitUnitLabel3; // 編成パーティ3ラベル

	public string DanceUnit;
	public string VocalUnit;
	public string PerfUnit;
	public string DrefesUnit;

	public string UnitSkill;

	public string UnitSkillDetailViewTitle;

	// ユニット編成保存画面
	public string UnitNotSavedTitle;
	public string UnitNotSavedMessage;
	public string UnitNotSavedSaveLabel;
	public string UnitNotSavedDestroyLabel;

	// 頂点カード追加画面
	public string UnitSelectCardParentTitle;
	public string UnitSelectCardTitle;
	public string UnitSelectCardMessage;

	// 編成メンバー名画面
	public string UnitSameCharacterExistsMessage;
	public string UnitLabel;
	/// <summary>
	/// UnitLabel without a digit and UnitLabel1 to UnitLabel4 are five distinct keys. Appending a
	/// digit from 1 to 4 to "UnitLabel" resolves, while 0 or 5 finds no field, and the bare name is
	/// its own entry.
	/// </summary>
	public string UnitLabel1;
	public string UnitLabel2;
	public string UnitLabel3;
	public string UnitLabel4;

	// ドレフェスユニット編成
	public string DrefesUnitParentTitle;
	/// <summary>
	/// The Drefes unit keys beginning with DrefesUnit share that prefix with DrefesUnit itself,
	/// declared just above. A prefix is not a key, so Get needs the full name of one field.
	/// </summary>
	public string DrefesUnitNameInputHintLabel;
	public string DrefesUnitNameInputNoteLabel;
	public string DrefesUnitSelectButtonLabel;
	public string DrefesUnitSelectingButtonLabel;
	public string DrefesUnitSelectedMessageFormat;

	public string UnitTotalPointLabel; // デッキ点数

	//------------------------------------------
	//	スカウト
	//------------------------------------------
	public string GachaTitle;
	/// <summary>
	/// GachaUseTicket and GachaUseCoin have identical trailing comments, yet they are two fields
	/// with two keys. Get returns whatever was assigned to the named one.
	/// </summary>
	public string GachaParentTitle;
	public string GachaConfirmMessage;
	public string GachaRevivalConfirmMessage;
	public string GachaTicketConfirmMessage;
	public string GachaTicketConfirmAttentionMessage;
	public string GachaTicketCardSelectTitle;
	public string GachaTicketCardSelectConfirm1;
	public string GachaTicketCardSelectConfirm2;
	public string GachaUseTicket; // ガチャ実行アクションボタンラベル
	public string GachaUseCoin; // ガチャ実行アクションボタンラベル
	public string GachaExecuteCoinGacha;
	public string GachaFreeConfirmMessage;
	public string GachaExecuting;
	public string GachaExecutingCount;
	public string GachaMultiExecuting;
	public string GachaOneTime;
	public string GachaOneMoreTime;
	public string GachaCoin;
	public string GachaSuper;
	public string GachaCoinUnit;
	public string GachaFreeExecuting;
	public string GachaDetail;
	public string GachaProducePoint;
	public string GachaExecutionInfoCoin;
	public string GachaExecutionInfoProducePoint;
	public string GachaExecutionInfoCampaignTicket;
	public string GachaResultTitle;
	public string GachaRetryOne;
	public string GachaRetryOneAlert;
	public string GachaConfirmOK;
	public string GachaRatio; // 確率
	public string GachaPreviousResult; // 前回のスカウト結果
	public string GachaHistroyButton;
	public string GachaHistoryTitle;
	public string GachaHistoryDetailTitleFormat;
	public string GachaResultCardsCountOverMessage;
	public string GachaCurrentResultsListTitle; // 引いたカードの一覧タイトル
	public string GachaCaution; // 注意事項
	public string GachaDescription; // スカウト説明
	public string GachaAvailableCardList;
	public string GachaAvailableCardListWithBreak;
	public string GachaSelectCharacterButton; // スカウト/キャラ選択ボタン
	public string GachaSelectCharacterTitle; // スカウト/キャラ選択ボタン
	public string GachaSelectCharacterNotYet; // スカウト/キャラ選択ボタン
	public string GachaSelectCharacterConfirmFormat; // スカウト/キャラ選択ボタン
	public string GachaCampaignTicket; // キャンペーンチケット
	public string GachaCampaignDetail; // チケット詳細

	//------------------------------------------
	//	メニュー
	//------------------------------------------
	public string Menu;
	/// <summary>
	/// Campaign and CampaignList are separate keys. Neither is derived from the other.
	/// </summary>
	public string Campaign;
	public string CampaignList;


	//------------------------------------------
	//	キャラクター
	//------------------------------------------
	public string CharacterListParentTitle;			//一覧親タイトル
	/// <summary>
	/// The character list keys are ordinary fields. Because Get passes DeclaredOnly, a derived
	/// class that declared a field with one of these names would hide this one from Get.
	/// </summary>
	public string CharacterListTitle;				//一覧タイトル
	public string CharacterSchoolBuilding;				// 一覧タイトル
	public string CharacterSelectToShowMessage;	//一覧メッセージ

	// キャラクター詳細
	public string CharacterDetailVoiceListButtonLabel;
	/// <summary>
	/// The character-detail button labels follow the CharacterDetail...ButtonLabel pattern. Only
	/// the names declared here resolve, so a new button needs its own field before Get can return
	/// text for it.
	/// </summary>
	public string CharacterDetailCardAlbumButtonLabel;
	public string CharacterDetailStoryListButtonLabel;
	public string CharacterDetailLoveDetailButtonLabel;
	public string CharacterDetailSetMyRoomButtonLabel;
	public string CharacterDetailCurrentMyRoomButtonLabel;
	public string CharacterCardListPageFormat;
	
	public string Character; // キャララベル
	public string CharacterList; // キャラ一覧
	public string CharacterDetail; // キャラ詳細
	public string CharacterCardList; // キャラカード一覧
	public string CharacterStory; // キャラストーリー
	public string CharacterVoice; // キャラごえ
	public string CharacterVoiceCommentEllipsis;
	public string CharacterCostume; // キャラ服
	public string CharacterCostumeSuffix;
	public string CharacterMotion; // キャラ動作
	public string CharacterMotionButtonLabel; // キャラ動作ボタン
	public string CharacterLove; // 愛情ラベル
	/// <summary>
	/// Several fields here share the same trailing comment but are distinct keys, for example
	/// CharacterLoveTotalPoints, CharacterLovePoints and CharacterLoveRank. Each must be read by
	/// its own name.
	/// </summary>
	public string CharacterLoveDetailTitle; // 愛情ラベル
	public string CharacterLoveTotalPoints; // 愛情ランク
	public string CharacterLovePoints; // 愛情ランク
	public string CharacterLoveRank; // 愛情ランク
	public string CharacterLoveRankBonusMessage; // 愛情ランク
	public string CharacterLovePointRatioFormat;
	public string CharacterLoveNextRank; // 愛情ランク

	public string CharacterLoveNoItemMessage;	//	アイテムが無い場合のアラートメッセージ
	public string CharacterLoveNotImplementMessage;	//	アイテム未実装アラートメッセージ

	// プロフィール：設定
	public string CharacterChangeCostume;
	/// <summary>
	/// The CharacterChange keys for costume, background and BGM are three independent entries, plus
	/// a shared button label in CharacterChangeButtonLabel.
	/// </summary>
	public string CharacterChangeBackground;
	public string CharacterChangeBgm;
	public string CharacterChangeButtonLabel;

	// プロフィール：詳細
	public string CharacterProfileCVFormat;
	public string CharacterProfileChangePageButtonLabel;
	public string CharacterProfileVoiceButtonFormat;

	// プロフィール：キャラ情報
	public string Name; // 名前
	/// <summary>
	/// Short names like Name, Age and Class are keys too. Get("Name") reads the field below this
	/// comment's predecessor, not any property or method of that name, because GetField looks only
	/// at fields.
	/// </summary>
	public string Age; // 年齢
	public string Class; // 学年
	public string ClubName; // 部活
	public string CatchPhrase; // キャッチフレーズ
	public string BirthDay; // 誕生日
	public string BirthDayCakeRoomButtonLabel;
	public string BirthDayCakeRoomMakeButtonLabel;
	public string BirthDayPresentRoom;
	public string BirthDayPresentRoomButtonLabel;
	public string BirthDayPresentTitleFormat;
	public string BirthDayPresentCountMessageFormat;
	public string BirthDayBonusRuleButtonLabel;
	public string Height; // 身長
	/// <summary>
	/// HeightFormat and WeightFormat sit next to Height and Weight as separate keys. Looking up
	/// Height never returns the Format text, and the reverse holds too.
	/// </summary>
	public string HeightFormat;
	public string Hobby; // 趣味
	public string UnitBelonged; // 所属ユニット
	public string BloodType; // 血液型
	public string Family; // 家族構成
	public string CharacterDescription; // 紹介文
	public string CharacterAbility; // 特技
	public string CharacterFavorite; // 好きなもの
	public string CharacterHate; // 嫌いなもの
	public string Weight; // 体重
	public string WeightFormat;
	public string DisLike; // 苦手
	public string Ability; // 特技
	public string CharacterCostumeUpdateMessage; // キャラ服変更メッセージ

	public string CharacterProfile; // キャラプロフィール
	public string CharacterProfileListName; // 名前
	public string CharacterProfile2; // 二つ名
	public string Unit; // 所属ユニット
	public string UnitOfficialDetail; // ユニット（声優）詳細
	public string UnitOfficialIsNotPlayableCharacter;	//	プレイアブルでないキャラクターを所属ユニットとして選択時のアラートメッセージ

	public string CV; // CV
	public string Relationship; // 交友関係
	public string Member; // メンバー
	public string Background; // 事務所背景
	public string BackgroundGeneral; // 事務所背景

	public string Bgm; // 曲

	/// <summary>
	/// The time-of-day background names share the stem BackgroundTimeTypeName, followed by
	/// Afternoon, Evening, NightNoLighting, NightLighting or Cloudy. A composed key resolves only
	/// for those five suffixes.
	/// </summary>
	public string BackgroundTimeTypeNameAfternoon; // 背景 時間難易度 午後
	public string BackgroundTimeTypeNameEvening; // 背景 時間難易度 夜
	public string BackgroundTimeTypeNameNightNoLighting; // 背景 時間難易度 深夜
	public string BackgroundTimeTypeNameNightLighting; // 背景 時間難易度 深夜
	public string BackgroundTimeTypeNameCloudy; // 背景 時間難易度 モクモク雲
	public string BackgroundTimeTypeSelectedButtonTitle;
	public string BackgroundTimeTypeSelectButtonTitle;
	public string BackgroundTimeTypeNotHavingButtonTitle;
	public string BackgroundTimeTypeNotExistButtonTitle;
	public string BackgroundReleaseHintLabel;
	public string BackgroundReleaseUseItemDescription;

	public string BgmPlayTrialButtonTitle;
	public string BgmStopTrialButtonTitle;
	
	public string MainSchoolName; // 学校名
	public string OtherSchools; // 他校一覧ラベル
	public string OtherSchoolCharacterListTitle;	// 他校キャラクター一覧ラベル
	/// <summary>
	/// OtherSchool1Name and OtherSchool2Name carry their digit inside the name. The key for school
	/// n is "OtherSchool" + n + "Name", which is valid only for n of 1 and 2.
	/// </summary>
	public string OtherSchool1Name; // 他校1名
	public string OtherSchool2Name; // 他校2名
	public string OtherCharacters; // 別事務所
	public string ToCharacterListOtherSchoolButton; // ラベル
	public string ToCharacterListButton; // ラベル
	public string ToCharacterDetailButton; // ラベル
	public string ToUnitOfficialDetailButton; // ラベル
	public string SelectCharacterTitle; // タイトル
	public string SelectSecondCharacterTitleFormat; // タイトル

	//------------------------------------------
	//	アイテム
	//------------------------------------------
	public string Item; //アイテムラベル
	/// <summary>
	/// ItemHavingCount and ItemHavingCountFormat are distinct keys. The Format one is returned
	/// unformatted, like every field here.
	/// </summary>
	public string ItemList;
	public string ItemDetail;
	public string ItemHavingCount;
	public string ItemHavingCountFormat;
	public string ItemExpiredAtFormat;
	public string ItemUnexpiredLabel;
	public string ItemRecoverFullAp;
	public string ItemRecoverFullLp;
	public string ItemRecoverLpTitle;
	public string ItemRecoverLpCoinMessage;
	public string ItemRecoverApTitle;
	/// <summary>
	/// ItemRecoverFullAp and ItemRecoverFullLp, and the matching Lp and Ap title keys, differ in
	/// the order of their name parts. A name composed by swapping Ap and Lp resolves only where
	/// both spellings exist.
	/// </summary>
	public string ItemRecoverApCoinMessageFormatOver;
	public string ItemRecoverCoinCountFormat;
	public string ItemCountSuffix;

	public string ItemListTitle;
	public string ItemListParentTitle;
	public string ItemUse;
	public string ItemUseAndLiveJoin;
	public string ItemUseConfirmMessageFormat;
	public string ItemUseAndGoConfirmMessageFormat;
	public string ItemUseConfirmMessageFullRecoverAp;
	public string ItemUseConfirmMessageFullRecoverLp;
	public string ItemUseConfirmMessageSmallRecoverFormat;
	public string ItemUseWithoutConfirmMessageLabel;


	//------------------------------------------
	//	ストーリー
	//------------------------------------------
	public string Story;

	/// <summary>
	/// The story title keys are independent of the Story key declared just above. Each one starts
	/// as null until it is assigned.
	/// </summary>
	public string StoryParentTitle; // ストーリー親画面題
	public string StoryMainTitle; // ストーリーメイン画面題
	public string StoryEventTitle; // ストーリーイベント画面題
	public string StoryCharacterTitle;		// ストーリーキャラクター画面題

	/// <summary>
	/// The tab labels share the StoryListTab stem, followed by MainChapter, CharacterChapter,
	/// EventChapter, GachaChapter or CharacterStill. Only those five suffixes complete a valid key.
	/// </summary>
	public string StoryListTabMainChapter; // ストーリーのタブボタンラベル
	public string StoryListTabCharacterChapter; // ストーリーのタブボタンラベル
	public string StoryListTabEventChapter; // ストーリーのタブボタンラベル
	public string StoryListTabGachaChapter; // ストーリーのタブボタンラベル
	public string StoryListTabCharacterStill;		//	キャラクタースチルタブボタンラベル
	public string StoryListLockedStoryHintFormat; // 順序情報表示フォーマット
	public string StoryListLockedStoryMessage; // スカウト追加ストーリー表示メッセージ
	public string StoryListLockedStoryHintTitle; // スカウト追加ストーリー表示メッセージ
	public string StoryListSubTitleFormat; // ストーリー一覧サブタイトルテキスト

	public string StoryMainChapter; // ストーリーチャプター分類ラベル
	public string StoryEventChapter; // ストーリーチャプター分類ラベル
	public string StoryEventChapterTermFormat; // ストーリーイベント開催開始・終了時間フォーマット
	public string StoryEventChapterTermFirst; // ストーリーイベント開催開始時間 日付のみ加工
	public string StoryEventChapterTermSecond; // ストーリーイベント開催開始時間 日付のみ加工
	public string StoryCharacterChaper; // ストーリーチャプター分類ラベル
	public string StoryGachaChapter; // StoryGachaChapter
	public string StoryEventAndGachaChapter; // StoryEventAndGachaChapter
	public string StoryOtherChaper; // ストーリーチャプター分類ラベル

	public string StoryTypeMain; // ストーリー分類ラベル
	public string StoryTypeCharacter; // ストーリー分類ラベル
	public string StoryTypeEvent; // ストーリー分類ラベル
	public string StoryTypeGacha; // ストーリー分類ラベル
	public string MainStoryShort; // ストーリー名略称
	public string SubStoryShort; // ストーリー名略称
	public string StoryDetail;  // ストーリー詳細ラベル
	public string ChapterList; // チャプター一覧ラベル
	public string StoryList; // ストーリー一覧ラベル
	public string Previous; // 前回ラベル
	public string SpeedUp; // ストーリー一覧ラベル
	public string Read; // ストーリー一覧ラベル
	public string ReadStory; // ストーリー一覧ラベル
	public string StoryReleased; // ストーリー解放ボタンラベル
	public string StoryReleaseFormat; // ストーリー解放フォーマット
	public string StorySort; // ストーリーのソートボタンラベル
	public string StoryShowOnlyNotYetRead; // ストーリーの未読ストーリーのみ表示
	public string ReadNow; // ストーリーのソート方法ラベル
	public string ReadLater; // ストーリーのソート方法ラベル
	public string CannotRead; // ストーリー閲覧不可
	public string StoryCharacter; // ストーリーの読み込んだキャラクターリストラベル
	public string StoryCast; // ストーリー登場キャラクターリスト
	public string StorySeason; // ストーリーの季節ラベル
	public string StoryWriter; // ストーリーの脚本家ラベル
	/// <summary>
	/// The season names share the StorySeason stem, followed by Spring, Summer, Autumn, Winter or
	/// Past. "StorySeason" + "Spring" resolves, while any other suffix finds no field and Get
	/// throws.
	/// </summary>
	public string StorySeasonSpring; // ストーリーの脚本家ラベル
	public string StorySeasonSummer; // ストーリーの脚本家ラベル
	public string StorySeasonAutumn; // ストーリーの脚本家ラベル
	public string StorySeasonWinter; // ストーリーの脚本家ラベル
	public string StorySeasonPast; // ストーリーの脚本家ラベル
	public string MainStoryChapterList; // ストーリーメインチャプター一覧ラベル
	public string SubStoryChapterList; // ストーリーサブチャプター一覧ラベル
	public string ReleasableStory; // ストーリー読める数ラベル

	public string StoryNoFavoriteMessage; // 	お気に入り情報が存在しない場合のメッセージ

	/// <summary>
	/// The filter and order keys under StoryFind are plain entries. Neither Get nor Set knows of
	/// any link between StoryOrderBy and its variants.
	/// </summary>
	public string StoryFind; // ストーリー絞込ラベル
	public string StoryFindResult; // ストーリー絞込結果ラベル
	public string StoryFilterAll; // 絞込全ラベル
	public string StoryFilterUnread; // 絞込未読ラベル
	public string StoryFilterCharacter; // 絞込キャララベル
	public string StoryFilterEvent; // 絞込イベントラベル
	public string StoryFilterBeganAtYear; // ストーリーソートラベル
	public string StoryOrderBy; // ストーリーソートラベル
	public string StoryOrderByReleased; // ストーリーソートラベル
	public string StoryOrderByTimeScale; // ストーリーソートラベル

	public string Release; // 解放
	public string StoryReleaseLabel; // ○章を解放する
	public string StoryReleaseConfirmMessage; // 章送り確認文言
	public string StoryReleaseTicketName; // ○章解放チケット
	public string StoryReleaseConsumptionInfoMessage; // 章解放説明文言
	public string StoryReleaseTitle; // 章解放タイトル
	public string StoryReleaseHintLabel; // 章送り条件説明
	public string StoryReleaseUseItemLabel; // アイテム使用ラベル
	public string StoryReleaseUseItemDescription; // 章送りアイテム説明
	public string StoryReleaseSuccessMessage; // 章送り完了文言
	public string StoryReleaseTicketOwnCountFormat; // 章送り説明
	/// <summary>
	/// The four Unlock...StoryByTicketMessage keys cover Main, Character, Event and Gacha.
	/// UnlockStoryByTicketNote is a fifth key with its own text.
	/// </summary>
	public string UnlockMainStoryByTicketMessage; // メインストーリーのアイテムで解放できる説明
	public string UnlockCharacterStoryByTicketMessage; // キャラストーリーのアイテムで解放できる説明
	public string UnlockEventStoryByTicketMessage; // イベントストーリーのアイテムで解放できる説明
	public string UnlockGachaStoryByTicketMessage;		// スカウトストーリーのアイテムで解放できる説明
	public string UnlockStoryByTicketNote; // ストーリーのアイテムで解放できる説明

	// スタッフロール
	public string StaffRollConfirmTitle;
	/// <summary>
	/// The staff roll confirm title and message are two keys. They must be set separately.
	/// </summary>
	public string StaffRollConfirmMessage;

	// ストーリー
	public string StoryTitleBracketFormat;
	/// <summary>
	/// The story playback prompts below share prefixes such as StoryRead and
	/// StorySelectDownloadVoice, but each is read by its own full name.
	/// </summary>
	public string StorySkipSuspended;
	public string StorySkipConfirm;
	public string StoryAutoPlayMessage;
	public string StorySelectDownloadVoiceConfirmTitle;
	public string StorySelectDownloadVoiceConfirmMessage;
	public string StorySelectDownloadVoiceAttentionMessage;
	public string StoryDownloadVoiceButtonLabel;
	public string StoryNotDownloadVoiceButtonLabel;
	public string StoryReadNextStoryConfirmTitle;
	public string StoryReadNextStoryConfirmMessageFormat;
	public string StoryReadSeamlessConfirmTitle;
	public string StoryReadSeamlessConfirmMessage;
	public string StoryReadSeamlessButtonLabel;
	public string StoryReadOneStoryButtonLabel;
	public string StoryReadSeamlessAttentionMessage;

	//------------------------------------------
	//	SchoolShop
	//------------------------------------------
	public string SchoolShop; // SchoolShop
	// 授業中ショップ
	public string SchoolShopItemBuy; // 購入画面
	/// <summary>
	/// The school shop keys follow the same exact-name rule. The placeholder notes on the condition
	/// formats below describe only the text those fields hold.
	/// </summary>
	public string SchoolShopItemAlreadyBoughtButtonTitle; // 交換ボタンラベル
	public string SchoolShopItemBuyButtonTitle; // 交換ボタンラベル
	public string SchoolShopItemExchangeConfirmMessageFormat; // 交換確認ダイアログメッセージ
	public string SchoolShopItemExchangeConfirmTitle; // 交換確認ダイアログタイトル
	public string SchoolShopItemExchangeCondition; // 交換条件
	public string SchoolShopItemExchangeConditionEventTypeMessageFormatEvent;		//	イベントタイプ交換条件文言（{0}：イベント名、{1}：「第n章」）
	public string SchoolShopItemExchangeConditionEventTypeMessageFormatRoad;			//	ロードタイプ
	public string SchoolShopItemExchangeConditionEventTypeMessageFormatDefaultBackground;			//	デフォルト背景タイプ
	// 衣装交換チケット
	public string SchoolShopExchangeableCostumeListTitle;
	/// <summary>
	/// The costume exchange keys share the SchoolShopExchangeableCostume prefix with varying
	/// endings. SchoolShopLimitedExchangeCostumeMessage has a different prefix, so prefix-based
	/// composition cannot reach it.
	/// </summary>
	public string SchoolShopExchangeableCostumeConfirmMessage;
	public string SchoolShopExchangeableCostumeListFooterMessageFormat;
	public string SchoolShopLimitedExchangeCostumeMessage;
	public string SchoolShopCoin; // 授業コイン文言
	public string SchoolShopCoinCountFormat; // 授業コイン所持数文言
	public string SchoolShopCoinCountSuffix; // 授業コイン所持数文言
	public string SchoolShopMenuEventBgm; // メニューボタン
	public string SchoolShopMenuUnitSong; // メニューボタン
	public string SchoolShopMenuCostume; // メニューボタン
	public string SchoolShopMenuVoice; // メニューボタン
	public string SchoolShopMenuBackground; // メニューボタン
	public string SchoolShopAttentionMessageRequiredSchoolShopCoin;		//	授業中ショップに遷移していないのに授業コインが表示できなかった場合のメッセージ


	//------------------------------------------
	//	Chat
	//------------------------------------------
	public string Chat; // 友達
	/// <summary>
	/// The chat keys are ordinary fields, listed by GetAllKeys alongside every other field declared
	/// here.
	/// </summary>
	public string ChatList; // 友達一覧
	public string ChatDetail; // 友達詳細
	public string ChatPost; // 友達詳細
	
	//------------------------------------------
	//	Road
	//------------------------------------------
	public string RoadNotificationMessage;
	/// <summary>
	/// JewelList and JewelCount are distinct keys from the twelve colour-and-size jewel names
	/// further down.
	/// </summary>
	public string JewelList; // ジュエル一覧

	public string ParameterUpDescription; // パラメータアップ説明

	public string RoadDialogHeader; // ポップアップヘッダ文言
	public string RoadDialogParameterUp; // パラメータ上昇ラベル

	public string RoadDialogUnlockEvolution; // 限界突破知識の取得ラベル
	public string RoadDialogUnlockEvolutionDescription; // 限界突破説明

	public string RoadDialogUnlockCostume; // 衣装解放ラベル
	public string RoadDialogUnlockDescription; // 特技名
	public string RoadDialogUnlockStory; // Story
	public string RoadDialogUnlockLessonSkill; // スカウト会選曲
	public string RoadDialogUnlockLiveSkill; // スカウト会作曲
	public string RoadDialogUnlockBackground; // 背景<color=red>×3</color>
	public string RoadDialogUnlockVoice; // 台詞<color=red>×1</color>
	public string RoadDialogCosts; // かかるコスト
	public string RoadDialogRelease; // 解放ボタン
	public string RoadDialogCoinRelease; // ルード解放報酬ボタン
	public string RoadDialogCoinReleaseConfirm; //ルード解放報酬確認ラベル
	public string RoadDialogCanRelease; // 解放できます
	public string RoadDialogCannotRelease; // 解放できません

	public string RoadDialogPleaseReleasePreviousNode; // ひとつ前のルードを解放してください
	public string RoadDialogErrorNotJewelsSufficient; // ジュエル不足
	public string RoadDialogErrorLevelLimit; // レベルが足りません

	public string RoadDialogOwnCount; // 手持ちジュエル表記

	public string RoadRequiredLevel; // 必要レベル

	public string RoadSkillCompareBefore; // スキル変化　変化前
	public string RoadSkillCompareAfter; // スキル変化　変化後
	public string RoadSkillCompareSkillName; // パラメータ項目名称

	public string JewelCount; // ジュエル数 文末単位

	/// <summary>
	/// The jewel names combine a colour and a size: Red, Blue or Yellow, followed by SS, S, M or L.
	/// That gives twelve keys. "Jewel" + "Blue" + "M" resolves, while a size such as XL finds no
	/// field.
	/// </summary>
	public string JewelRedSS; // 赤ジュエル
	public string JewelRedS; // 赤ジュエル
	public string JewelRedM; // 赤ジュエル
	public string JewelRedL; // 赤ジュエル
	public string JewelBlueSS; // 青ジュエル
	public string JewelBlueS; // 青ジュエル
	public string JewelBlueM; // 青ジュエル
	public string JewelBlueL; // 青ジュエル
	public string JewelYellowSS; // 黄ジュエル
	public string JewelYellowS; // 黄ジュエル
	public string JewelYellowM; // 黄ジュエル
	public string JewelYellowL; // 黄ジュエル

	public string CurrentJewel; // 現在のジュエル名

	public string RevivalEvent; // 復刻イベント

	// 復刻イベント一覧
	public string RevivalEventList;										//	復刻イベントタイトル
	/// <summary>
	/// The revival event keys continue the exact-name rule. The placeholder notes in the trailing
	/// comments describe the stored text only.
	/// </summary>
	public string RevivalEventOriginallyPeriod;							//	本来開催されていた期間
	public string RevivalEventOriginallyPeriodTitleFormat;				//	本来開催されていた期間フォーマット
	public string RevivalEventStatusActive;								//	開催中の復刻イベントタイトル
	public string RevivalEventAboutRevivalEventButton;					//	復刻イベントとは？ボタン
	public string RevivalEventRuleURL;									//	復刻イベントとは？ボタンURL
	public string RevivalEventJoinCountLabel;							//	参加総数ラベル
	public string RevivalEventJoinAlreadyJoinMessageFormat;				//	参加総数：既に参加の状態フォーマット（{0}：参加数）
	public string RevivalEventJoinAlreadyJoinAttentionMessage;			//	既に参加状態：注意メッセージ
	public string RevivalEventJoinButtonNotAvailable;					//	参加ボタン：参加不可のボタンテキスト
	public string RevivalEventJoinButtonAvailable;						//	参加ボタン：参加可能のボタンテキスト
	public string RevivalEventJoinConfirmTitleFormat;					//	復刻イベント参加確認：ダイアログタイトル
																		//												（{0}：イベントタイトル）
	public string RevivalEventJoinConfirmMessage1;						//	復刻イベント参加確認：ダイアログメッセージ１
	public string RevivalEventJoinConfirmMessage2;						//	復刻イベント参加確認：ダイアログメッセージ２

	// 復刻イベントチャレンジ可能期間
	public string RevivalEventPeriod;									//	チャレンジ可能期間ラベル
	public string RevivalEventChallengePeriod;							//	チャレンジ可能期間（期間表示鑑賞のフォーマットのため、「期間」ではない）
	public string RevivalEventChallengePeriodPrefix;					//	チャレンジ可能期間の文言の前につける文言
	public string RevivalEventChallengePeriodTitle;						//	チャレンジ可能期間（復刻イベント進行情報の画面表示名）
	public string RevivalEventChallengePeriodDetail;					//	チャレンジ可能期間（復刻イベント進行情報での表示本文の先頭につける文言）

	public string RevivalEventFinishMessage;							//	期間終了時メッセージ
	public string RevivalEventFinishMessageCaution;						//	期間終了時注釈メッセージ
	public string RevivalEventFinishButton;								//	期間終了終了ボタン
	public string RevivalEventFinishConfirmTitleFormat;					//	復刻イベント終了確認：ダイアログタイトル
																		//												（{0}：イベントタイトル）
	public string RevivalEventFinishConfirmMessage;						//	復刻イベント終了確認：ダイアログメッセージ
	public string RevivalEventPointBonusReceiveRatioLabel;				//	復刻イベント期間中の受け取り割合ラベル
	public string RevivalEventPointBonusPointButtonLabel;				//	復刻イベントポイントボーナス一覧へのボタンラベル
	public string RevivalEventPointBonusRankingButtonLabel;				//	復刻イベントランキングボーナス一覧へのボタンラベル
	public string RevivalEventPointBonusPointTitle;						//	復刻イベントポイントボーナス一覧のタイトル
	public string RevivalEventPointBonusRankingTitle;					//	復刻イベントランキングボーナス一覧のタイトル
	public string RevivalEventPointBonusCompletion;						//	復刻イベント通常ボーナスの割合表示に加える文脈

	public string RevivalEventStartQuestInOnlyRevivalEventPeriod;		//	復刻イベント実施期間中のみ遊べるものを選択したときの文言
	public string RevivalEventPreviewPeriodFormat;						//	復刻イベント期間外プレビューの文言

	public string RevivalEventProgressButton;							//	復刻イベントの進行情報ボタン
	public string RevivalEventProgressMessageTitle;						//	復刻イベントの進行情報メッセージ
	/// <summary>
	/// RevivalEventProgressMessage1 to RevivalEventProgressMessage3 resolve only for the numbers 1
	/// to 3.
	/// </summary>
	public string RevivalEventProgressMessage1;							//	復刻イベントの進行情報メッセージ1
	public string RevivalEventProgressMessage2;							//	復刻イベントの進行情報メッセージ2
	public string RevivalEventProgressMessage3;							//	復刻イベントの進行情報メッセージ3
	public string RevivalEventProgressPanelTitle;						//	復刻イベントの進行情報パネルタイトル
	public string RevivalEventProgressJoinCountLabel;					//	参加総数ラベル
	public string RevivalEventProgressBonusLabel;						//	報酬ラベル
	public string RevivalEventProgressStoryLabel;						//	追加ストーリーラベル
	public string RevivalEventProgressQuestLabel;						//	課題ラベル
	public string RevivalEventProgressBonusButton;						//	報酬ボタン
	public string RevivalEventProgressStoryButton;						//	ストーリーボタン
	public string RevivalEventProgressQuestButton;						//	課題ボタン
	public string RevivalEventProgressNotParticipateEvent;				//	未参加時の文言

	//------------------------------------------
	//	ミッション
	//------------------------------------------
	public string RookieMission; // ミッション名
	/// <summary>
	/// The RookieMission keys pair states such as Cleared and NotCleared, or Received and
	/// NotReceived. Each state is its own field.
	/// </summary>
	public string RookieMissionCleared; // ミッション中
	public string RookieMissionNotCleared; // ミッション未達成
	public string RookieMissionReceive; // ミッション受け取り
	public string RookieMissionReceived; // ミッション受け取り済
	public string RookieMissionNotReceived; // ミッション未受取
	public string RookieMissionSendPresentListMessage; // プレゼントBoxへ飛ぶ文言
	public string RookieMissionAfterClearedTitle; // ミッション受け取り後文言
	public string RookieMissionAfterClearedMessage; // ミッション受け取り後文言

	//------------------------------------------
	//	Topic
	//------------------------------------------
	public string Topic; // 掲示板
	/// <summary>
	/// The topic keys keep their names exactly as spelled, including TopicPostComfirmTitle and
	/// TopicPostComfirmMessage. A lookup must use that spelling to find them.
	/// </summary>
	public string TopicList; // 掲示板リスト画面
	public string TopicTypeGeneral;		//	掲示板種別一般
	public string TopicTypeCharacter; // 掲示板種別キャラクター
	public string TopicTypeEvent; // 掲示板種別イベント
	public string TopicCountFormat; // 掲示板数フォーマット
	public string TopicPost; // 掲示板メッセージ一覧画面
	public string TopicPostPlaceHolderText;	//	投稿欄プレースホルダー
	public string TopicPostAttention1;	//	投稿確認メッセージ
	public string TopicPostAttention2;	//	投稿確認メッセージ
	public string TopicPostComfirmTitle;	//	投稿確認Viewタイトル
	public string TopicPostComfirmMessage;	//	投稿確認Viewメッセージ
	public string TopicNoPostYetMessage;		//	投稿がない場合のメッセージ
	public string TopicRefreshButton; // リフレッシュ
	public string TopicPreviousThreadButton;	//	前のスレッドボタン
	public string TopicNextThreadButton;		//	次のスレッドボタン
	public string TopicPostDeleteButton;		//	投稿の削除ボタン
	public string TopicPostDeleteConfirmTitle;		//	投稿の削除確認View：タイトル
	public string TopicPostDeleteConfirmMessage;		//	投稿の削除確認View：メッセージ
	public string TopicPostDeleteConfirmButton;		//	投稿の削除確認View：ボタンラベル
	public string TopicPostEditModeButton;		//	投稿の編集開始ボタン
	public string TopicPostEditDoneButton;		//	投稿の編集完了ボタン
	public string TopicToTopicMessage;	//	掲示板トップへのメッセージ

	//------------------------------------------
	//	設定
	//------------------------------------------
	public string SettingsParentTitle;
	/// <summary>
	/// The Google, GameCenter and Twitter login keys each follow a LoginStatusLogined and
	/// LoginStatusNotLogined pattern. A composed status key resolves only for these three services.
	/// </summary>
	public string SettingsTitle;
	public string SettingsGoogleTitle;
	public string SettingsGoogleButton;
	public string SettingsGoogleLogin;
	public string SettingsGoogleLogout;
	public string SettingsGoogleLoginStatusLogined;
	public string SettingsGoogleLoginStatusNotLogined;
	public string SettingsLoginStatusLabel;
	public string SettingsGoogleMessage1;
	public string SettingsGoogleShowAchievement;
	public string SettingsGooglePurposeMessage;
	public string SettingsGameCenterButton;
	public string SettingsGameCenterTitle;
	public string SettingsGameCenterConnectButton;
	public string SettingsGameCenterDisconnectButton;
	public string SettingsGameCenterLoginStatusLogined;
	public string SettingsGameCenterLoginStatusNotLogined;
	public string SettingsGameCenterPurposeMessage;
	public string SettingsInstructLoginGameCenterMessage;
	public string SettingsInstructLoginGooglePlayMessage;
	public string SettingsCopyTakeOverCode;
	public string SettingsFinishedCopyTakeOverCodeMessage;
	public string SettingsTwitterTitle;
	public string SettingsTwitterConnectButton;
	public string SettingsTwitterDisconnectButton;
	public string SettingsTwitterLoginStatusLogined;
	public string SettingsTwitterLoginStatusNotLogined;
	public string SettingsTwitterScreenNameFormat;
	public string SettingsTwitterPurposeMessage;
	public string SettingsTwitterLoginFailedMessage;
	public string OfficialUnitTitle;
	public string UserSettingTitle;
	public string UserSettingNicknameTitle;
	public string UserSettingIntroudctionTitle;
	public string UserSettingStoryNameTitle;

	//------------------------------------------
	//	アプリ設定
	//------------------------------------------
	public string AppSettingTitle;
	/// <summary>
	/// Each setting label from AppSettingBGMVolume through
	/// AppSettingCharaEventAvailableInEventQuest has a partner key that is the same name plus
	/// Description. AppSettingTitle and the three ButtonTitle keys have no such partner.
	/// </summary>
	public string AppSettingBGMVolume;
	public string AppSettingSEVolume;
	public string AppSettingVoiceVolume;
	public string AppSettingRotationSwitch;
	public string AppSettingHighPerformanceSwitch;
	public string AppSettingPowerSavingSwitch;
	public string AppSettingBGMVolumeDescription;
	public string AppSettingSEVolumeDescription;
	public string AppSettingVoiceVolumeDescription;
	public string AppSettingRotationSwitchDescription;
	public string AppSettingPowerSavingSwitchDescription;
	public string AppSettingHighPerformanceSwitchDescription;
	public string AppSettingApMaxPush;
	public string AppSettingApMaxPushDescription;
	public string AppSettingLpMaxPush;
	public string AppSettingLpMaxPushDescription;
	public string AppSettingManagementFinishPush;
	public string AppSettingManagementFinishPushDescription;
	public string AppSettingNoCardEventIfCompleted;
	public string AppSettingNoCardEventIfCompletedDescription;
	public string AppSettingCharaEventAvailableInEventQuest;
	public string AppSettingCharaEventAvailableInEventQuestDescription;
	public string ButtonTitleLow;
	public string ButtonTitleMiddle;
	public string ButtonTitleHigh;

	//------------------------------------------
	//	ヘルプ
	//------------------------------------------
	public string HelpTitle;
	/// <summary>
	/// HelpTitle, Help, HelpDetail and HelpContact are four keys that share no value.
	/// </summary>
	public string Help;
	public string HelpDetail;
	public string HelpContact;

	//------------------------------------------
	//	サークル
	//------------------------------------------
	public string Circle;
	/// <summary>
	/// The circle and team keys are plain fields. Adding a team action means declaring a new field
	/// before Get or Set can use its name.
	/// </summary>
	public string CircleMember;
	public string TeamSetting;
	public string CircleChat;
	public string TeamCreate;
	public string TeamCurrent;
	public string TeamAccept;
	public string TeamChangeMaster;
	public string TeamMembers;
	public string TeamJoin;
	public string TeamLeave;
	public string TeamReject;
	public string TeamUpdate;
	public string TeamPostCreate;
	public string TeamPostList;

	//------------------------------------------
	//	ショップ
	//------------------------------------------
	public string ShopAgeVerificationTitle;
	/// <summary>
	/// UnitYear, UnitMonth and UnitDay sit among the shop keys but are ordinary entries. Where they
	/// are declared has no effect on how they are looked up.
	/// </summary>
	public string ShopAgeVerificationDescription;
	public string ShopAgeVerificationList;
	public string ShopAgeVerificationAgeLabel;
	public string ShopAgeVerificationCaution;
	public string ShopAgeVerificationConfirm;
	public string UnitYear;
	public string UnitMonth;
	public string UnitDay;
	public string ShopUnderAgeConfirmTitle;
	public string ShopUnderAgeConfirmDescription;
	/// <summary>
	/// The remaining-coin keys include two numbered notes, ShopRemainingCoinNote1 and
	/// ShopRemainingCoinNote2, which resolve only for 1 and 2.
	/// </summary>
	public string ShopRemainingCoin;
	public string ShopRemainingCoinTitle;
	public string ShopRemainingCoinMessage;
	public string ShopPurchasedRemainingCoin;
	public string ShopNotPurchasedRemainingCoin;
	public string ShopRemainingCoinNote1;
	public string ShopRemainingCoinNote2;
	public string ShopParentsApprovalMessage;
	public string ShopPleaseInstallRakutenAppStore;
	public string ShopParentTitle;
	public string ShopTitle;
	public string ShopSelectTitle;
	public string ShopImportantMessage;
	public string ShopCoinHistory;
	public string ShopCoinPrice;
	public string ShopCoinPriceDmm;
	public string ShopBonusCountFormat;
	public string ShopCoinTitle;
	public string ShopPurchaseDefferTitle;
	public string ShopPurchaseDefferMessage;
	public string ShopPurchaseFailedMessage;
	public string ShopPurchaseNetworkErrorMessage;
	public string Shop;
	public string ShopSelectMessage;
	public string ShopShowDetail;

	//------------------------------------------
	//	イベント
	//------------------------------------------
	public string EventParentTiele;
	/// <summary>
	/// The event keys keep their names as spelled, including EventParentTiele.
	/// Get("EventParentTitle") would find no field.
	/// </summary>
	public string EventQuestButtonTitle;
	public string EventSubStoryButtonTitle;
	public string EventSubStoryButtonTitleNl;
	public string EventRuleButtonTitle;
	public string EventPointBonusButtonTitle;
	public string EventPoint;
	public string EventPointBonusPageOnlyMessageFormat;
	public string EventPointBonusListTitle;
	public string EventPointBonusReceiveThisPage;
	public string EventRankingTitle;
	public string EventRankingBonusTitle;
	public string EventRankingBonusButtonTitle;
	public string EventRankingBonusButtonTitleInEvent;
	public string EventRankWithSuffix;
	public string EventRankingRestrictedMessage;
	public string EventRankingButtonTitle;
	public string EventRankingNavigationSelfRank;
	public string EventRankingNavigationRankFormat;
	public string EventRankingNavigationButtonTitle;
	public string EventReceiveButtonTitle;
	public string EventAlreadyReceivedButtonTitle;
	public string EventNotAchievedButtonTitle;
	public string EventAnnounceTitle;
	public string EventAnnounceSummary;
	public string EventAnnounceMessage;
	public string EventAnnounceCaution;
	public string EventCurrentRanking;
	public string EventNextBonus;
	public string EventEndDateFormat;
	public string EventDisplayFinishedDateFormat;
	public string EventHasEndedMessage;
	public string EventRankSuffix;
	public string EventPointSuffix;
	public string EventBonus;
	public string EventRuleURLFormat;
	public string EventRanking;
	public string EventRuleMoreDetail;

	//------------------------------------------
	//	マネジメント
	//------------------------------------------
	public string Management;
	/// <summary>
	/// The management keys are independent strings. ShowOnlyLocked sits in this block without the
	/// Management prefix and is looked up by that bare name.
	/// </summary>
	public string ManagementCard;
	public string ManagementStatus;
	public string ManagementNothingMessage;
	public string ManagementUnknownRestTime;
	public string ManagementDetail;
	public string ManagementCompletedCount;
	public string ManagementCompletedTime;
	public string ManagementCountByCharacter;
	public string ManagementActivityList;
	public string ManagementStoryList;
	public string ShowOnlyLocked;
	public string ManagementContent;
	public string ManagementStudent;
	public string ManagementChangeCard;
	public string ManagementActivity;
	public string ManagementItem;
	public string ManagementCount;
	public string ManagementExecute;
	public string ManagementMainSchoolOnlyMessage;
	public string ManagementSameCharacterMessage;
	public string ManagementSelectCardMessage;
	public string ManagementItemDialogViewTitle;
	public string ManagementItemDialogViewNoItemMessage;
	public string ManagementItemDialogViewNoticeMessage;
	public string ManagementItemUseConfirmViewTitle;
	public string ManagementItemUseConfirmViewMessage;

	//------------------------------------------
	//	ランク
	//------------------------------------------
	public string Rank;
	/// <summary>
	/// The Unlock...StoryMessage keys here are separate from the Unlock...StoryByTicketMessage keys
	/// in the story block. Each has its own value.
	/// </summary>
	public string RankUp;
	public string RankUpMessage;
	public string UnlockMainStoryMessage;
	public string UnlockStoryNote;
	public string UnlockCharacterStoryMessage;
	public string UnlockEventStoryMessage;
	public string UnlockGachaStoryMessage;

	//------------------------------------------
	//	AP/LP
	//------------------------------------------
	public string MaxAP;
	/// <summary>
	/// AP, LP and EXP are keys too, and the match is exact with case. Get("Ap") finds nothing.
	/// </summary>
	public string APMaxNotificationMessage;
	public string LPMaxNotificationMessage;
	public string AP;
	public string LP;
	public string EXP;
	public string RecoveryTimeFormat;
	public string APRecoveryTime;
	public string LPRecoveryTime;
	public string APMaxMessage;
	public string LPMaxMessage;
	public string APRecoverConfirmTitleBeforeQuest;
	public string LPRecoverConfirmTitleBeforeLive;
	public string LPRecoverConfirmMessage;

	// 学年
	public string CharacterYearAll;
	/// <summary>
	/// The year keys are CharacterYearAll, CharacterYear1 to CharacterYear3, and CharacterYearOB. A
	/// numbered composition resolves for 1 to 3 only.
	/// </summary>
	public string CharacterYear1;
	public string CharacterYear2;
	public string CharacterYear3;
	public string CharacterYearOB;

	//------------------------------------------
	//	解放条件
	//------------------------------------------
	public string UnlockConditionDialogTitle;
	/// <summary>
	/// The unlock condition keys are a mix of formats and labels. Get returns either kind as
	/// stored, with no substitution.
	/// </summary>
	public string UnlockConditionUserLevelFormat;
	public string UnlockConditionRoadFormat;
	public string UnlockConditionLoveRankFormat;
	public string UnlockConditionQuestFormat;
	public string UnlockConditionEventPointFormat;
	public string UnlockConditionScoutFormat;
	public string UnlockConditionManagementCharacterFormat;
	public string UnlockConditionSchoolCoinShop;
	public string UnlockConditionOr;
	public string UnlockConditionToCard;
	public string UnlockConditionNoCard;
	public string UnlockConditionToLoveRank;
	public string UnlockConditionToQuest;
	public string UnlockConditionToEvent;
	public string UnlockConditionToRevivalEvent;
	public string UnlockConditionNoEvent;
	public string UnlockConditionToSchoolCoinShop;

	//------------------------------------------
	//	共通
	//------------------------------------------
	public string Coin;
	/// <summary>
	/// The common keys include very short names such as OK, Yes, No and Back. The exact-name rule
	/// still applies: Get("Ok") finds no field and throws.
	/// </summary>
	public string ProducePoint;
	public string DevProducePointConfirmMessage;
	public string DevCoinConfirmMessage;
	public string Dance;
	public string Vocal;
	public string Performance;
	public string Evolution;
	public string Unknown;
	public string Close;
	public string ContentsCount;
	public string Evolved;
	public string NotEvolved;
	public string NotLimitBreak;
	public string EmHyphen;
	public string OK;
	public string Cancel;
	public string Yes;
	public string No;
	public string Back;
	public string Next;
	public string Detail;
	public string Submit;
	public string Confirm;
	public string Info;
	public string Edit;
	public string SelectOne;
	public string SelectSubmit;
	public string Send;
	public string Receive;
	public string BBCodeText;
	public string Loading;
	public string CheckInDetail;
	public string Nothing;
	public string Cross;
	public string PresentListNoticeMessage;
	public string PresentNoItemsToReceive;
	public string ManagementFinishNotificationMessage;// マネジメント終了通知文言
	/// <summary>
	/// The error message keys are read like any other field. If one was never assigned, Get returns
	/// null rather than a fallback message.
	/// </summary>
	public string NetworkErrorMessage;
	public string ServerErrorMessage;
	public string RequestTimeoutErrorMessage;
	public string MaintenanceTitle;
	public string UpdateRequiredTitle;
	public string UpdateRequiredMessage;
	public string UpdateRequiredMessageWebGL;
	public string OfficialTwitterButtonLabel;
	public string ReturnToTitleMessage;
	public string ConfirmMessage;
	public string InputTextMessage;
	public string SendPresentBoxMessage;
	public string ChangeCompletionMessage;
	public string AppExitConfirmMessage;
	public string UpdatePreloadAssetsMessage;
	public string FindAndSort;
	public string FindConditionReleasing;
	public string FindConditionReleased;
	public string FindConditionNotReleased;
	public string FindConditionStoryCharacterFormat;
	public string FindConditionStoryCharacterNameFormat;
	public string FindConditionStoryCharacterIsNothing;
	public string NotFoundMessage;
	public string Kind;

	//------------------------------------------
	//	URL
	//------------------------------------------
	public string URLUpdate;
	/// <summary>
	/// The URL fields are plain strings. Nothing here checks their form, so Get returns whatever
	/// text was assigned.
	/// </summary>
	public string URLHelp;
	public string URLBusinessInfo;
	public string URLBusinessInfoByDMM;
	public string URLPrivacyPolicy;
	public string URLServiceRule;
	public string URLOfficialTwitter;
	public string URLPreInquiry;
	public string URLBugAlready;
	public string URLInfo;
	public string URLFrequentInquiryAndAnswer;

	//------------------------------------------
	//	メール
	//------------------------------------------
	public string MailSelectSubjectMessage;
	/// <summary>
	/// The mail keys pair subjects with body templates, for example MailBugSubject with
	/// MailBugBodyTemplate. MailCoinError has two bodies, one for iOS and one for Android, under
	/// distinct keys.
	/// </summary>
	public string MailAboutCoinError;
	public string MailAboutBug;
	public string MailAboutGachaError;
	public string MailAboutTakeOver;
	public string MailAboutWish;
	public string MailAboutGeneral;
	public string MailAddress;
	public string MailBodyNickNameFormat;
	public string MailBodyIDFormat;
	public string MailBodyClientIDFormat;
	public string MailBodyDevice;
	public string MailBodyVersion;
	public string MailFooterNotice;
	public string MailFrequentInquiryAndAnswer;
	public string MailPreInquiry;
	public string MailBugAlready;
	public string MailCoinErrorSubject;
	public string MailCoinErrorBodyTemplateiOS;
	public string MailCoinErrorBodyTemplateAndroid;
	public string MailBugSubject;
	public string MailBugBodyTemplate;
	public string MailGachaErrorSubject;
	public string MailGachaErrorBodyTemplate;
	public string MailTakeOverSubject;
	public string MailTakeOverBodyTemplate;
	public string MailWishSubject;
	public string MailWishBodyTemplate;
	public string MailGeneralSubject;
	public string MailGeneralBodyTemplate;
	public string PreInquiryViewTitle;
	public string PreInquiryViewBody;
	public string PreInquiryViewButton;

	//------------------------------------------
	//	時間・フォーマット
	//------------------------------------------
	public string TimeYearsFormat;
	/// <summary>
	/// The time format keys cover units from years down to seconds, plus elapsed, range and ratio
	/// formats. Each is returned unformatted.
	/// </summary>
	public string TimeMonthsFormat;
	public string TimeDaysFormat;
	public string TimeHoursFormat;
	public string TimeMinutesFormat;
	public string TimeSecondsFormat;
	public string TimeLessThanMinute;
	public string TimeBeforeFormat;
	public string TimeAfterFormat;
	public string TimeRemainingFormat;
	public string TimeMonthDateTimeFormat;
	public string TimeElapsedMonthFormat;
	public string TimeElapsedDayFormat;
	public string TimeElapsedHourFormat;
	public string TimeElapsedMinuteFormat;
	public string TimeElapsedInMinuteFormat;
	public string RatioFormat;
	public string RangeBeginFormat;
	public string RangeDashFormat;
	public string RangePeriodDashFormat;
	public string CountFormat;
	public string ParenthesisFormat;
	public string PercentFormat;
	public string AddValueFormat;
	public string AddValueFormatWithParenthesis;
	public string UrlConfirmationMessageFormat;
	public string UrlConfirmationMessageSiteNameFormat;

	//------------------------------------------
	//	連携感謝祭キャンペーン
	//------------------------------------------
	public string CollaboCampaignTitle;
	/// <summary>
	/// The collaboration campaign keys are ordinary fields. The descriptive trailing comments do
	/// not affect their keys.
	/// </summary>
	public string CollaboApplicationInstall;
	public string CollaboOpenStore;
	public string CollaboBonusSendToPresentBoxMessage;
	public string CollaboBonusAlreadyReceivedMessage;		//	デバイスで受取済のためプレゼントボックスに送付できないアラートメッセージ
	public string CollaboApplicationYetInstallMessage;
	
	public string CollaboBonusReceive;			//	連携感謝祭キャンペーンボーナスの受け取りボタンラベル
	public string CollaboBonusReceive2;			//	連携感謝祭キャンペーンボーナスの受け取り済みボタンラベル
	public string CollaboEventOpenApp;		//	オープニングアプリ起動ボタン:説明文
	public string CollaboEventAboutCampaign;
	public string CollaboEventShowPresent;						//	コラボキャンペーンのオープニング感謝するボタン
	public string CollaboEventShowStory;
	public string CollaboEventPresentTitle;						//	コラボキャンペーンのオープニング感謝祭のミッション付与タイトル
	public string CollaboEventRuleURLFormat;		//	コラボキャンペーンのオープニングアプリミッションの受け取り説明文
	public string CollaboEventChallengeQuest;		//	コラボキャンペーンオープニング感謝祭
	public string CollaboEventAnswerSubmit;			//	回答を確定するボタンのラベル
	public string CollaboEventAnswerPlaceHolderText;	//	開催しますね プスー
	public string CollaboEventShowTeachers;						//	学校紹介ボタン：ラベル
	public string CollaboEventFortuneDraw;						//	おみくじボタン：ラベル
	public string CollaboEventFortuneAlreadyDrawn;	//	当日おみくじに既に挑戦状態
	public string CollaboEventMissionReceiveReward;				//	さいたまスーパーアリーナ限界突破ミッション：ラベル
	public string CollaboEventMissionGoToInstall;				//	さいたまスーパーアリーナ限界突破ミッション：「アプリを起動して受け取る」ボタン文言
	public string CollaboEventMissionGoQuest;					//	さいたまスーパーアリーナ限界突破ミッション：「限界突破クエストへ」ボタン文言
	public string CollaboEventMissionGoCard;					//	さいたまスーパーアリーナ限界突破ミッション：「限界突破へ」ボタン文言
	public string CollaboEventMissionListButtonTitle;
	public string CollaboEventLoginBonusHistroyButtonTitle;
	public string CollaboEventMissionOpenAppToReceiveConfirmMessageFormat;		//	アプリ起動で友好度を受け取りますか確認文言
	public string CollaboEventMissionInstallAppToReceiveConfirmMessageFormat;		//	アプリダウンロードで友好度を受け取りますか確認文言
	public string CollaboEventExchangeBonusListButtonTitle;		//	モモポチ交換ボタン：ラベル
	public string CollaboEventExchangeMaterialCountFormat;			// 交歓会個数文言

	// ようわぺだ
	public string CollaboEventYowapedaRoadMapAreaFormat;	//	ようわぺルートマップエリアフォーマット：「{0}エリア」表示に使用
	/// <summary>
	/// The Yowapeda keys share a long common prefix. A lookup must still give the whole name.
	/// </summary>
	public string CollaboEventYowapedaToLiveStageButtonLabel;	//	ようわぺだライブ会場へのボタンラベル
	public string CollaboEventYowapedaToLiveStage;	//	ようわぺだライブ会場へのテキスト
	public string CollaboEventYowapedaChangePartnerButtonLabel;	//	パートナー変更ボタンラベル
	public string CollaboEventYowapedaChangePartner;	//	パートナー変更テキスト
	public string CollaboEventYowapedaDistanceBonusListButtonLabel;	//	距離に応じた報酬画面へ遷移するボタンラベル
	public string CollaboEventYowapedaDistanceBonusList;	//	距離に応じた報酬一覧
	public string CollaboEventYowapedaTrainingGame;	//	ようわぺだエクストラゲーム
	public string CollaboEventYowapedaTrainingGameUseItemExplanation;	//	ようわぺだエクストラゲーム使用トレーニングアイテムの説明
	public string CollaboEventYowapedaTrainingGameUseItemCount;	//	アイテム使用量
	/// <summary>
	/// CollaboEventYowapedaTrainingGameUseItemExplanation1 to 4 resolve for the numbers 1 to 4. The
	/// same name without a digit is a fifth, separate key declared just above.
	/// </summary>
	public string CollaboEventYowapedaTrainingGameUseItemExplanation1;	//	アイテム１の説明
	public string CollaboEventYowapedaTrainingGameUseItemExplanation2;	//	アイテム２の説明
	public string CollaboEventYowapedaTrainingGameUseItemExplanation3;	//	アイテム３の説明
	public string CollaboEventYowapedaTrainingGameUseItemExplanation4;	//	アイテム４の説明
	public string CollaboEventYowapedaTrainingGameUseItemCountWithUnit;	//	単位含めたアイテム量
	public string CollaboEventYowapedaTrainingGameDistanceRateWithUnit;	//	単位含めた進行距離
	public string CollaboEventYowapedaTrainingGameNoItemMessage;	//	アイテムがない場合のメッセージ文言
	public string CollaboEventYowapedaTrainingGameRuleButtonLabel;	//	ルルブを読むボタン
	public string CollaboEventYowapedaTrainingGameStartButtonLabel;	//	はじめるボタン
	public string CollaboEventYowapedaTrainingGameItemCountFormat;	//	○×、個の文言
	public string CollaboEventYowapedaToLiveStageExplanation;	//	ライブ会場へ遷移するときの説明
	public string CollaboEventYowapedaQuestResultCyclingDistanceLabel;	//	獲得サイクリング距離

	//------------------------------------------
	//	LoginAttention
	//------------------------------------------
	public string LoginAttentionPlayList; // 再生リスト

	//------------------------------------------
	//	合言葉
	//------------------------------------------
	public string WatchwordButtonText; // ボタン文言
	/// <summary>
	/// The watchword keys are two independent strings.
	/// </summary>
	public string WatchwordIsWrongMessage; // 間違えてるよ！

	//------------------------------------------
	//	5周年キャンペーン　距離
	//------------------------------------------
	public string DistanceSuffix; // 距離コメント

	//------------------------------------------
	//	スチル
	//------------------------------------------

	/// <summary>
	///	キャラクタースチル一覧：タイトル
	/// </summary>
	public string StillCharacterListTitle;

	/// <summary>
	///	キャラクタースチル一覧：開放件数
	///	※{0}：取得件数
	///	※{1}：キャラクター総数
	/// </summary>
	public string CharacterStillListUnlockedProgressText;

	/// <summary>
	/// The still detail button labels follow the doc-commented still keys above and use the same
	/// lookup rules.
	/// </summary>
	public string StillDetailFullScreenButtonLabel;
	public string StillDetailStoryButtonLabel;

	//------------------------------------------
	//	クリスマスギフト対応
	//------------------------------------------
	public string ChristmasGiftSendedTitle;
	/// <summary>
	/// ChristmasGiftSendedTitle and ChristmasGiftSendedDirect are separate keys. The quoted text in
	/// the trailing comment is not assigned to the field.
	/// </summary>
	public string ChristmasGiftSendedDirect; // 「本来感謝祭アプリに送られるクリスマスギフトを導入しました。」

	/// <summary>
	/// Explicit parameterless constructor with an empty body. Only the base constructor runs, and
	/// every field declared here keeps its default of null.
	/// </summary>
	public BoysLanguageDictionary()
	{
	}

	/// <summary>
	/// Returns the value of the public instance field whose name equals key exactly. Example: after
	/// Set("OK", "Done"), Get("OK") yields "Done". A name that is not declared on the runtime type
	/// gives a null FieldInfo, and the next line then throws. A null key makes GetField throw
	/// ArgumentNullException. The field is looked up by reflection on every call; nothing is
	/// cached.
	/// </summary>
	public string Get(string key)
	{
		// DeclaredOnly restricts the search to fields declared on GetType(), the runtime type.
		// This is the same set GetAllKeys enumerates, so any key GetAllKeys returns resolves here.
		var fi = GetType().GetField(key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		// Every field here is a string, so the cast succeeds; a never-assigned field comes back as
		// null.
		return (string)fi.GetValue(this);
	}

	/// <summary>
	/// Writes value into the public instance field named key, with the same exact, case-sensitive
	/// match as Get. A null value is stored as is. An unknown key gives a null FieldInfo and the
	/// next line throws. Because this lookup omits DeclaredOnly, it can also reach a public
	/// instance field inherited from LanguageDictionary, if there is one, which Get and GetAllKeys
	/// would not see.
	/// </summary>
	public void Set(string key, string value)
	{
		// Public and Instance only: static and non-public fields are never matched, so this cannot
		// write to anything other than an instance's public fields.
		var fi = GetType().GetField(key, BindingFlags.Public | BindingFlags.Instance);
		// The value is typed as string, which matches every field declared here, so the assignment
		// itself cannot fail on type.
		fi.SetValue(this, value);
	}

	/// <summary>
	/// Lists the name of every public instance field declared on the runtime type; these are
	/// exactly the keys Get accepts. The list is built fresh on each call, so changing it does not
	/// affect the dictionary.
	/// </summary>
	public List<string> GetAllKeys()
	{
		var result = new List<string>();

		// Uses the same binding flags as Get, so the two stay consistent. Reflection does not
		// promise declaration order, so callers should not rely on the position of a name in the
		// list.
		var fields = GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		foreach (var field in fields)
		{
			// Only the name is collected. Values are left unread, so null fields are listed the
			// same as assigned ones.
			result.Add(field.Name);
		}
		// For a derived instance this holds only the derived class's own public fields, because of
		// DeclaredOnly.
		return result;
	}
}
