/// <summary>
/// Plain ranking row whose constructor copies its five arguments, unchecked and unconverted, into
/// public settable properties.
/// </summary>
public class RankingUser
{
    #region Public Class Methods
    public RankingUser(string id, string name, int rank, int point, string iconAssetCode)
    {
        Id = id;
        Name = name;
        Rank = rank;
        Point = point;
        IconAssetCode = iconAssetCode;
    }
    #endregion


    #region Public Properties
    public string Id { get; set; }
    public string Name { get; set; }
    public int Rank { get; set; }
    public int Point { get; set; }
    public string IconAssetCode { get; set; }
    #endregion
}
