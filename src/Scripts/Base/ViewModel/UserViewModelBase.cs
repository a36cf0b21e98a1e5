using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// ViewModelBase of user.
/// </summary>
/// \ingroup Base_ViewModel
public class UserViewModelBase : MonoBehaviour
{
	///
	protected Dictionary<string, Asset> assetDictionary;

	///
	protected User entity;

	/// id
	[SerializeField]
	protected UILabel Id;

	/// name
	[SerializeField]
	protected UILabel Name;

	/// ap
	[SerializeField]
	protected UILabel Ap;

	/// max_ap
	[SerializeField]
	protected UILabel MaxAp;

	/// ap_updated_at
	[SerializeField]
	protected UILabel ApUpdatedAt;

	/// lp
	[SerializeField]
	protected UILabel Lp;

	/// max_lp
	[SerializeField]
	protected UILabel MaxLp;

	/// lp_updated_at
	[SerializeField]
	protected UILabel LpUpdatedAt;

	/// level
	[SerializeField]
	protected UILabel Level;

	/// exp
	[SerializeField]
	protected UILabel Exp;

	/// game_status_id
	[SerializeField]
	protected UILabel GameStatusId;

	/// logged_on
	[SerializeField]
	protected UILabel LoggedOn;

	/// produce_point
	[SerializeField]
	protected UILabel ProducePoint;

	/// coin
	[SerializeField]
	protected UILabel Coin;

	/// fever_point
	[SerializeField]
	protected UILabel FeverPoint;

	/// quest_leader_card_id
	[SerializeField]
	protected UILabel QuestLeaderCardId;

	/// room_character_id
	[SerializeField]
	protected UILabel RoomCharacterId;

	/// team_id
	[SerializeField]
	protected UILabel TeamId;

	/// raid_live_id
	[SerializeField]
	protected UILabel RaidLiveId;

	/// locale
	[SerializeField]
	protected UILabel Locale;

	/// timezone
	[SerializeField]
	protected UILabel Timezone;

	/// rank_type_id
	[SerializeField]
	protected UILabel RankTypeId;

	/// <summary>
	/// getter for binded entity
	/// </summary>
	public User Entity {
		get { return entity; }
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, User entity)
	{
		// Both fields are stored before the labels are written. Every label reads the entity, so
		// it must not be null.
		this.assetDictionary = assetDictionary;
		this.entity = entity;
		UIUtil.TrySetText(Id, entity.Id);
		UIUtil.TrySetText(Name, entity.Name);
		// Current and maximum AP are bound to separate labels and are not combined here. The same
		// applies to LP below.
		UIUtil.TrySetText(Ap, entity.Ap);
		UIUtil.TrySetText(MaxAp, entity.MaxAp);
		UIUtil.TrySetText(ApUpdatedAt, entity.ApUpdatedAt);
		UIUtil.TrySetText(Lp, entity.Lp);
		UIUtil.TrySetText(MaxLp, entity.MaxLp);
		UIUtil.TrySetText(LpUpdatedAt, entity.LpUpdatedAt);
		UIUtil.TrySetText(Level, entity.Level);
		UIUtil.TrySetText(Exp, entity.Exp);
		UIUtil.TrySetText(GameStatusId, entity.GameStatusId);
		UIUtil.TrySetText(LoggedOn, entity.LoggedOn);
		UIUtil.TrySetText(ProducePoint, entity.ProducePoint);
		UIUtil.TrySetText(Coin, entity.Coin);
		UIUtil.TrySetText(FeverPoint, entity.FeverPoint);
		UIUtil.TrySetText(QuestLeaderCardId, entity.QuestLeaderCardId);
		UIUtil.TrySetText(RoomCharacterId, entity.RoomCharacterId);
		UIUtil.TrySetText(TeamId, entity.TeamId);
		UIUtil.TrySetText(RaidLiveId, entity.RaidLiveId);
		UIUtil.TrySetText(Locale, entity.Locale);
		UIUtil.TrySetText(Timezone, entity.Timezone);
		UIUtil.TrySetText(RankTypeId, entity.RankTypeId);
		// Runs after all twenty-two labels are set, so an override can rely on them or replace
		// their text.
		AfterBindEntityToView();
	}

	/// <summary>
	/// Bind data to View with entity argument
	/// </summary>
	public void BindEntityToView(User entity)
	{
		// Forwards a null asset dictionary, overwriting any dictionary kept from an earlier bind.
		BindEntityToView(null, entity);
	}

	/// <summary>
	/// Raises the after bind entity to view event.
	/// </summary>
	protected virtual void AfterBindEntityToView()
	{
	}
}
