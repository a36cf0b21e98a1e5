/*
 * A modal that binds the LoginBonus of the given user record, together with the asset map, to its
 * view model.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginBonusView : ModalView
{
	[SerializeField] private LoginBonusViewModel loginBonusViewModel;

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/MyPage/LoginBonusView"); } }

	// 現在表示中の ログインボーナスをセットする
    public void SetUserLoginBonus(UserLoginBonus userLoginBonus, Dictionary<string, Asset> assetDictionary)
    {
		this.loginBonusViewModel.BindEntityToView(assetDictionary, userLoginBonus.LoginBonus);
    }
}
