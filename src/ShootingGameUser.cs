/*
 * Adds stage-progress queries to a shooting-game user. Cleared state comes from the inherited
 * StageIdClearCountMap, and playability comes from NextStageId and AllCleared, which
 * AfterInitialize reads.
 */
using System.Collections.Generic;
using GameKit;

public class ShootingGameUser : ShootingGameUserBase
{
  public List<int> ForcePlayBeforeStoryStageIds { get; set; }
  public int NextStageId { get; private set; }
  public bool AllCleared { get; private set; }

  public bool IsCleared(int stageId)
  {
    int count;
    // A stage counts as cleared only if it has an entry with a count above zero. A missing id and
    // a zero count both give false.
    return StageIdClearCountMap.Map.TryGetValue(stageId, out count)
      && count > 0;
  }

  public bool CanPlay(int stageId)
  {
    // Once everything is cleared, any stage id may be played; otherwise only NextStageId may.
    return AllCleared || NextStageId == stageId;
  }

  protected override void AfterInitialize(System.Collections.IDictionary dictionary)
  {
    ForcePlayBeforeStoryStageIds = (dictionary.List<int>(ValueKey.ForcePlayBeforeStoryStageIds));
    NextStageId = dictionary.Value<int>(ValueKey.NextStageId);
    AllCleared = dictionary.Value<bool>(ValueKey.AllCleared);
  }

  protected class ValueKey
  {
    public static readonly string ForcePlayBeforeStoryStageIds = "force_play_before_story_stage_ids";
    public static readonly string NextStageId = "next_stage_id";
    public static readonly string AllCleared = "all_cleared?";
  }
}
