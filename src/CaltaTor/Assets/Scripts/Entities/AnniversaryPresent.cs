public class AnniversaryPresent : AnniversaryPresentBase
{
}
