public partial class CollaboCampaign : CollaboCampaignBase
{
}
