/// <summary>
/// Read-only static counts shared by unit code, each set once.
/// </summary>
public class UnitConstants
{
    public static readonly int CardsCount = 5;
    public static readonly int MaxLiveUnitsCountPerIdolType = 3;
    public static readonly int MaxDrefesUnitsCount = 3;
}
