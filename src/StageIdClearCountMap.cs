/*
 * Int-to-int map entity keyed by stage id, named for clear counts.
 */
using GameKit;

public class StageIdClearCountMap : IntIntMapEntity
{
}
