using UnityEngine;
using System.Collections.Generic;
using brameren.Localization;
using brameren.Localization.Editor;
using brameren.Localization.Resources;
using brameren;
using brameren.Context;
using miniikura.Schema.Server;

public class LoginBonusView : ModalView
{
	[SerializeField] private LoginBonusViewModel loginBonusViewModel;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/MyPage/LoginBonusView"); } }

	// 現在表示中の ログインボーナスをセットする
    public void SetUserLoginBonus(UserLoginBonus userLoginBonus, Dictionary<string, Asset> assetDictionary)
    {
		this.loginBonusViewModel.SetUserLoginBonus(userLoginBonus, assetDictionary);
    }
}
