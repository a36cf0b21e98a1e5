using Favorite = CardEpisode.Favorite;

public class QuestUnitUpdateResponse : BaseUnitUpdateResponse
{
}
