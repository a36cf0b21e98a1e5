/*
 * Int-to-int map entity keyed by stage id, named for high scores.
 */
using GameKit;

public class StageIdHighScoreMap : IntIntMapEntity
{
}
