/*
 * Lays out a card's unit info as stacked rows: quest units first, then Drefes units, then live
 * units grouped by idol type, each row made from a prefab under rowBase. Show rebuilds the rows
 * from the card's CardUnitInfo, hides the title and name labels and shows the background. Hide
 * shows the labels again, deactivates this object and destroys the rows. The rows list is the only
 * state kept between calls, and it is what DestroyRows frees.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CardListItemUnitInfoView : MonoBehaviour
{
    #region Properties

    [SerializeField]
    private UILabel title;
    [SerializeField]
    private UILabel name;
    [SerializeField]
    private GameObject background;
    [SerializeField]
    private UILabel noUnitLabel;
    [SerializeField]
    private GameObject rowBase;
    [SerializeField]
    private CardListItemUnitInfoViewRow rowPrefab;

    private List<CardListItemUnitInfoViewRow> rows;
    /// <summary>
    /// Step between rows: row i sits at i times this, so the fourth row (i = 3) is at y = 63.
    /// </summary>
    static private readonly Vector3 RowPositionDiff = new Vector3(0, 21, 0);

    #endregion

    #region Initialize

    ///<summary>
    /// 指定のカードの最終ユニット情報からユニット情報を表示する
    /// </summary>
    /// <param name="userCard">表示したいカード</param>
    public void Show(UserCard userCard)
    {
        // Without a card or its unit info nothing changes, including any rows left from an earlier
        // Show.
        if (userCard == null || userCard.CardUnitInfo == null) {
            return;
        }
        
        // Rows from a previous Show are destroyed before new ones are built.
        DestroyRows();
        this.rows = new List<CardListItemUnitInfoViewRow>();

        var quests = new List<CardListItemUnitInfoViewRow>();
        var drefes = new List<CardListItemUnitInfoViewRow>();
        var lives = new List<CardListItemUnitInfoViewRow>();

        // カード情報Viewにあるものは非表示
        UIUtil.TrySetActive(title, false);
        UIUtil.TrySetActive(name, false);

        // 背景は表示
        UIUtil.TrySetActive(this.background, true);
        UIUtil.TrySetActive(this.noUnitLabel, false);

        UIUtil.TrySetActive(this, true);

        foreach (Unit.UnitType row in userCard.CardUnitInfo.QuestUnitTypes)
        {
            CardListItemUnitInfoViewRow unitInfo =  GameObjectUtil.CreateGameObject(this.rowPrefab.gameObject, this.rowBase.gameObject).GetComponent<CardListItemUnitInfoViewRow>();
            // The row that matches LockedQuestUnitType is built as QuestLocked. Every other quest
            // row, or every row when no type is locked, is built as Quest.
            if (userCard.CardUnitInfo.LockedQuestUnitType != null)
            {
                if (row == userCard.CardUnitInfo.LockedQuestUnitType)
                {
                    unitInfo.Initialize(CardListItemUnitInfoViewRow.UnitCategory.QuestLocked, row);
                    quests.Add(unitInfo);
                    continue;
                }
                
            }
            unitInfo.Initialize(CardListItemUnitInfoViewRow.UnitCategory.Quest, row);
            quests.Add(unitInfo);
            
        }

        foreach (Unit.UnitType row in userCard.CardUnitInfo.DrefesUnitTypes)
        {
            CardListItemUnitInfoViewRow unitInfo =  GameObjectUtil.CreateGameObject(this.rowPrefab.gameObject, this.rowBase.gameObject).GetComponent<CardListItemUnitInfoViewRow>();
            // Among Drefes units, the First type is always built as DrefesLocked.
            if (row == Unit.UnitType.First) {
                unitInfo.Initialize(CardListItemUnitInfoViewRow.UnitCategory.DrefesLocked, row);
            } else {
                unitInfo.Initialize(CardListItemUnitInfoViewRow.UnitCategory.Drefes, row);
            }
            drefes.Add(unitInfo);
        }

        foreach (IdolType idolType in userCard.CardUnitInfo.LiveUnitTypes.Keys)
        {
            foreach (Unit.UnitType _unitType in userCard.CardUnitInfo.LiveUnitTypes[idolType])
            {
                CardListItemUnitInfoViewRow unitInfo = GameObjectUtil.CreateGameObject(this.rowPrefab.gameObject, this.rowBase.gameObject).GetComponent<CardListItemUnitInfoViewRow>();
                // The idol type key picks the live category for every unit type listed under it.
                switch (idolType)
                {
                    case IdolType.Dance:
                        unitInfo.Initialize(CardListItemUnitInfoViewRow.UnitCategory.LiveDance, _unitType);
                        break;
                    case IdolType.Vocal:
                        unitInfo.Initialize(CardListItemUnitInfoViewRow.UnitCategory.LiveVocal, _unitType);
                        break;
                    case IdolType.Perf:
                        unitInfo.Initialize(CardListItemUnitInfoViewRow.UnitCategory.LivePerf, _unitType);
                        break;
                }
                lives.Add(unitInfo);
            }
        }
        
        // 表示
        quests.Reverse();
        drefes.Reverse();
        lives.Reverse();
        rows.AddRange(quests);
        rows.AddRange(drefes);
        rows.AddRange(lives);
        for (var i =0; i < rows.Count; i++)
        {
            rows[i].transform.localPosition = i * RowPositionDiff;
        }
        // unitを持っていない場合、no unitと表示
        if (!userCard.CardUnitInfo.InUnit)
        {
            UIUtil.TrySetActive(this.noUnitLabel, true);
            UIUtil.TrySetText(noUnitLabel, AppLocalization.Dictionary.CardListNoUnitLabel);
        }
    }

    /// <summary>
    /// 非表示にする
    /// </summary>
    public void Hide()
    {
        // カード情報Viewにある情報を表示
        UIUtil.TrySetActive(title, true);
        UIUtil.TrySetActive(name, true);

        // Deactivating this object and destroying the rows leaves the view ready for the next
        // Show.
        UIUtil.TrySetActive(this, false);

        DestroyRows();

    }

    ///<summary>
    /// ユニット情報を作り直す際に前のものを破棄する
    /// </summary>
    private void DestroyRows()
    {
        // Null rows means nothing was built or the rows were already cleared; setting rows to null
        // afterwards makes repeat calls do nothing.
        if ( rows != null)
        {
            foreach ( CardListItemUnitInfoViewRow row in rows)
            {
                GameObject.Destroy(row.gameObject);
            }
            rows = null;
        }
        
    }
    #endregion
}
