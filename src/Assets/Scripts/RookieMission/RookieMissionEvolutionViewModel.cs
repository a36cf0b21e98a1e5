/*
 * Adds nothing; all binding comes from RookieMissionEvolutionViewModelBase.
 */
using GameKit;

public class RookieMissionEvolutionViewModel : RookieMissionEvolutionViewModelBase
{
}
