/*
 * Adds nothing; all binding comes from RookieMissionCardLevelViewModelBase.
 */
using GameKit;

public class RookieMissionCardLevelViewModel : RookieMissionCardLevelViewModelBase
{
}
