using UnityEngine;

/// <summary>
/// GameObject に付ける文字列の目印 (選択肢のキーなど)
/// </summary>
public class GameObjectIndex : MonoBehaviour
{
	public string Index { get; set; }
}
