/*
 * Declares no members and only names IntBoolMapEntity for collaboration app achievements.
 */
using GameKit;

public class CollaboAppAchievementStatusMap : IntBoolMapEntity
{
}
