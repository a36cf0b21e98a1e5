namespace GameKit
{
	/// <summary>
	/// Live2Dビューアの操作(ストーリー各スタイルのControllerが別名で参照する)
	/// </summary>
	public enum Live2DViewerAction
	{
	}
}
