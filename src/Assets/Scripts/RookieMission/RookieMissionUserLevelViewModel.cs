/*
 * Adds nothing; all binding comes from RookieMissionUserLevelViewModelBase.
 */
using GameKit;

public class RookieMissionUserLevelViewModel : RookieMissionUserLevelViewModelBase
{
}
