/*
 * Describes one staff-roll effect: its effect key and start time, both read from a dictionary by
 * the ValueKey keys.
 */
using System.Collections.Generic;
using GameKit;

public class StaffRollEffect : IEntity
{
  public string EffectKey;
  public float StartTime;

  public void Initialize(System.Collections.IDictionary dictionary)
  {
    EffectKey = dictionary.Value<string>(ValueKey.EffectKey);
    StartTime = dictionary.Value<float>(ValueKey.StartTime);
  }

  private class ValueKey
  {
    public static readonly string EffectKey = "effect_key";
    public static readonly string StartTime = "start_time";
  }
}
