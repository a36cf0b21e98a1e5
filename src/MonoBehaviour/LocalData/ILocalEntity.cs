/// <summary>
/// 端末のローカルストレージに保存されるデータ
/// </summary>
public interface ILocalEntity
{
  /// <summary>
  /// ローカルストレージから保存されているデータを読み込む
  /// </summary>
  void Restore();

  /// <summary>
  /// ローカルストレージに書きこむ
  /// </summary>
  void Store();
}
