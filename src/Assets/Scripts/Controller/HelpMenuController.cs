using System;
using GameKit;

/// <summary>
/// サービス一覧画面コントローラ
/// </summary>
public class HelpMenuController : AppPrefabController
{
    /// <summary>パスの取得設定</summary>
    public static string PrefabDirPath { get { return "Prefabs/Menu"; } }

    /// <summary>プレハブ名</summary>
    public static string PrefabName { get { return "HelpMenuController"; } }

    /// <summary>
    /// 「利用規約」ボタンのタップ時の処理
    /// </summary>
    public void OnClickDetail ()
    {
        // 詳細表示にコントローラを差し替え
        SingletonGameObject<PrefabControllerActivator>.SharedInstance.Replace<HelpDetailController> (null, (_status, _controller) =>
        {
            // do nothing;
        });
    }

}
