/*
 * Fills the league detail panel from the user's state. It binds the user's league info, shows the
 * next league's bonus only if one exists and has not yet been received, and shows the user's
 * MaxPoint as the next-league target, or a dash and the top-league message when there is no next
 * league. All optional parts start hidden so that only the matching branch shows them.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class DrefesLeagueDetailView : MonoBehaviour
{    
    [SerializeField] DrefesLeagueUserViewModel drefesLeagueUserViewModel;   //リーグ情報
    [SerializeField] DrefesLeagueBonusViewModel drefesLeagueBonusViewModel; //次のリーグのボーナス情報
    [SerializeField] UILabel nextLeaguePoint;                               //次のリーグに上がるのに必要なポイント
    [SerializeField] UILabel maxLeagueMessage;                              //最高リーグメッセージ
    [SerializeField] UILabel nextLeagueBonusReceivedMessage;                //次のリーグのボーナス取得済みメッセージ
    [SerializeField] UISprite pointTwiceMessage;                            //ポイント2倍中のメッセージ
    [SerializeField] GameObject contentBase;                                //コンテンツのベース
    
    public void Initialize(DrefesLeagueUser drefesLeagueUser, DrefesLeagueBonus nextLeagueBonus, bool hasNextLeague, bool isTwicePoint, Dictionary<string, Asset> assetDictionary)
    {
        //リーグ情報
        drefesLeagueUserViewModel.BindEntityToView(drefesLeagueUser);

        // Everything optional starts hidden, so a null nextLeagueBonus leaves both the bonus
        // content and the received message off.
        UIUtil.TrySetActive(contentBase, false);
        UIUtil.TrySetActive(maxLeagueMessage, false);
        UIUtil.TrySetActive(nextLeagueBonusReceivedMessage, false);
        UIUtil.TrySetActive(pointTwiceMessage, isTwicePoint);

        if(nextLeagueBonus != null)
        {
            // The next rank is the current rank + 1. For example, a user at rank 3 has key 4
            // checked, and a missing key counts as not received.
            int nextLeagueRank = drefesLeagueUser.LeagueRank + 1;
            if (drefesLeagueUser.ReceivedBonusMap.ContainsKey(nextLeagueRank) && drefesLeagueUser.ReceivedBonusMap[nextLeagueRank])
            {
                //リザルトで受け取る報酬は表示しない
                UIUtil.TrySetActive(nextLeagueBonusReceivedMessage, true);
            }
            else
            {
                //次のリーグのボーナス情報
                UIUtil.TrySetActive(contentBase, true);
                drefesLeagueBonusViewModel.BindEntityToView(assetDictionary, nextLeagueBonus);
            }
        }
        
        //次のリーグまでのポイント
        if (hasNextLeague)
        {
            // The user's MaxPoint is shown with the point suffix, for example 1000 followed by the
            // suffix.
            UIUtil.TrySetText(nextLeaguePoint, 
                              drefesLeagueUser.MaxPoint.ToString() + AppLocalization.Dictionary.DrefesLeaguePointSuffix);
        }
        else
        {
            // Without a next league, a fixed dash text replaces the number and the top-league
            // message is shown.
            UIUtil.TrySetText(nextLeaguePoint, "- pt");
            UIUtil.TrySetActive(maxLeagueMessage, true);
        }
    }
}
