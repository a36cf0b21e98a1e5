/// <summary>
/// ドリフェスの対戦相手の表示
/// 対戦相手一覧の項目と対戦確認画面で、DrefesRivalViewModel として対戦相手を表示する
/// </summary>
public class DrefesRivalView : DrefesRivalViewModel
{
}
