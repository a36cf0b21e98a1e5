using GameKit;

/// <summary>
/// チーム
/// </summary>
public class Team : TeamBase
{
  /// <summary>
  /// No explicit values, so General is 0, SubMaster 1 and Master 2.
  /// </summary>
  public enum MemberType
  {
    General,
    SubMaster,
    Master
  }

  /// <summary>
  /// リクエストする総合力条件
  /// </summary>
  public enum DemandLevelType
  {
    None = 0,
    /// <summary>
    /// The values are the levels themselves, so casting DemandLevelTypeId yields the level
    /// directly, for example 50.
    /// </summary>
    Ten = 10,        // 10
    Fifty = 50,      // 50
    OneHundred = 100 // 100
  }

  /// <summary>
  /// どれくらいの頻度でチームを利用するか
  /// </summary>
  public enum PlayFrequencyType
  {
    /// <summary>
    /// Implicit numbering: EveryDay 1, EveryFewDays 2, Moderately 3. The server IDs must match.
    /// </summary>
    None = 0,
    EveryDay,         // 毎日
    EveryFewDays,     // 1~2日おき
    Moderately        // ライブする時
  }

  /// <summary>
  /// チームの雰囲気。挨拶をするかどうか。
  /// </summary>
  public enum AtmosphereType
  {
    None = 0,
    SilentOK,         // あいさつ不要
    ChatOK,           // 会話もするよ！
    Event,            // イベント全力
    Ranking           // ランキング上位
  }

  /// <summary>
  /// 申請を受ける属性
  /// </summary>
  public enum AdmitType
  {
    None = 0,
    Auto,             // 誰でもOK
    Manual            // 選んで承認
  }

  /// <summary>
  /// フォーラム公開設定
  /// </summary>
  public enum ForumPublicType
  {
    Closed = 0,   // 非公開（チーム内のメンバーのみに公開）
    Public,       // 公開
  }

  /// <summary>
  /// These casts do not validate; an unknown ID gives an unnamed enum value.
  /// </summary>
  public DemandLevelType DemandLevel { get { return (DemandLevelType)DemandLevelTypeId; } }

  public PlayFrequencyType PlayFrequency { get { return (PlayFrequencyType)PlayFrequencyTypeId; } }

  public AtmosphereType Atmosphere { get { return (AtmosphereType)AtmosphereTypeId; } }

  public AdmitType Admit { get { return (AdmitType)AdmitTypeId; } }

  /// <summary>
  /// The property and ID names are used as they stand by the rest of the code.
  /// </summary>
  public ForumPublicType ForumPubic { get { return (ForumPublicType)ForumPubicTypeId; } }
}
