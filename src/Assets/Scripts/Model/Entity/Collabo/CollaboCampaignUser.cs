public partial class CollaboCampaignUser : CollaboCampaignUserBase
{
}
