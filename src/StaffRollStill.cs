/*
 * Describes one staff-roll still: its start time and asset code, both read from a dictionary by
 * the ValueKey keys.
 */
using System.Collections.Generic;
using GameKit;

public class StaffRollStill : IEntity
{
  public float StartTime;
  public string AssetCode;

  public void Initialize(System.Collections.IDictionary dictionary)
  {
    StartTime = dictionary.Value<float>(ValueKey.StartTime);
    AssetCode = dictionary.Value<string>(ValueKey.AssetCode);
  }

  private class ValueKey
  {
    public static readonly string AssetCode = "asset_code";
    public static readonly string StartTime = "start_time";
  }
}
