/*
 * Shows a rival user's name, level, win and lose counts and room character icon. SetRivalUser
 * stores the user and the asset dictionary, then binds.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class DrefesRivalViewModel : AbstractViewModel
{
  [SerializeField] UILabel userRank;
  [SerializeField] UILabel userName;
  [SerializeField] UILabel totalPoint;
  [SerializeField] UILabel winCount;
  [SerializeField] UILabel loseCount;

  [SerializeField] UITexture characterUnitIconTexture;

  public User RivalUser { get; set; }

  public void SetRivalUser(User rivalUser, Dictionary<string, Asset> assetDictionary)
  {
    this.RivalUser = rivalUser;
    AssetDictionary = assetDictionary;
    BindDataToView();
  }

  public override void BindDataToView()
  {
    // Without a rival user nothing is touched, so the labels keep what they showed before.
    if(this.RivalUser == null) return;

    // Without a dictionary the icon is skipped, but the labels are still filled.
    if(AssetDictionary != null)
    {
      characterUnitIconTexture.SetTextureFromAsset(AssetDictionary, RivalUser.RoomCharacterUnitIconAssetCode);
    }

    UIUtil.TrySetText(userName, RivalUser.Name);
    UIUtil.TrySetText(userRank, RivalUser.Level);
    UIUtil.TrySetText(winCount, RivalUser.WinCount);
    UIUtil.TrySetText(loseCount, RivalUser.LoseCount);
  }
}
