using GameKit;

/// <summary>
/// ストーリー作成者クラス
/// </summary>
public class StoryWriter : StoryWriterBase
{
}
