using UnityEngine;

/// <summary>
/// クエスト結果のミッション一件 (ミッション名と達成の王冠)
/// </summary>
public class QuestMissionViewModel : MonoBehaviour
{
	[SerializeField]
	private UILabel missionName;

	[SerializeField]
	private GameObject clearedMark;

	/// <summary>
	/// ミッションを表示する (達成済みなら王冠も)
	/// </summary>
	public void Initialize(QuestMission mission, bool isCleared)
	{
		InitializeDescription(mission);
		GameKit.UIUtil.TrySetActive(clearedMark, isCleared);
	}

	/// <summary>
	/// ミッション名だけを表示する (王冠は Cleared で後から出す)
	/// </summary>
	public void InitializeDescription(QuestMission mission)
	{
		gameObject.SetActive(true);
		GameKit.UIUtil.TrySetText(missionName, mission.Name);
		GameKit.UIUtil.TrySetActive(clearedMark, false);
	}

	/// <summary>
	/// 今回達成した: 王冠を返す (呼び出し側が演出を付けて表示する)
	/// </summary>
	public GameObject Cleared()
	{
		return clearedMark;
	}
}
