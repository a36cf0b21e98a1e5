/// <summary>
/// Concrete Drefes entity; its fields and parsing all come from DrefesBase.
/// </summary>
public class Drefes : DrefesBase
{
	public Drefes()
	{
	}
}
