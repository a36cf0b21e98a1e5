/*
 * Screen controller whose detail button opens the ContactView modal from its prefab; beyond that
 * it only supplies the prefab directory and name used to load it.
 */
using GameKit;

/// <summary>
/// サービス一覧画面(詳細表示)コントローラ
/// </summary>
public class HelpDetailController : AppPrefabController
{
    /// <summary>パスの取得設定</summary>
    public static string PrefabDirPath { get { return "Prefabs/Menu"; } }

    /// <summary>プレハブ名</summary>
    public static string PrefabName { get { return "HelpDetailController"; } }


    /// <summary>
    /// 「利用規約」ボタンのタップ時の処理
    /// </summary>
    public void OnClickDetail ()
    {
        PresentModalView <ContactView> (ContactView.Prefab);
    }

}
