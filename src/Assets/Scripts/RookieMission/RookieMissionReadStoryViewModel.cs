/*
 * Adds nothing; all binding comes from RookieMissionReadStoryViewModelBase.
 */
using GameKit;

public class RookieMissionReadStoryViewModel : RookieMissionReadStoryViewModelBase
{
}
