/*
 * Int-to-int map entity keyed by stage id, named for play counts.
 */
using GameKit;

public class StageIdPlayCountMap : IntIntMapEntity
{
}
