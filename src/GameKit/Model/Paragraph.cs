namespace GameKit {
  /// <summary>
  /// シナリオの段落（一度に表示する一場面）。
  /// ストーリー・クエストイベント・挨拶の台本は StoryParagraph として読み込まれ、ScenarioReader が順に送る。
  /// </summary>
  public abstract class Paragraph {
  }
}
