/// <summary>
/// Adds nothing to DrefesLeagueBase; every member comes from the base class.
/// </summary>
public class DrefesLeague : DrefesLeagueBase
{
}
