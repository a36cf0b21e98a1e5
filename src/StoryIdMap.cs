/*
 * Map entity from int keys to int values. It parses each string key with Int32.Parse, so a
 * non-numeric key throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class StoryIdMap : MapEntity<int, int>
{
  public override void Initialize(System.Collections.IDictionary dictionary)
  {
    Dictionary<string, int> strKeyMap = dictionary.ToDictionary<int>();
    if (strKeyMap != null)
    {
      foreach (KeyValuePair<string, int> pair in strKeyMap)
      {
        map.Add(Int32.Parse(pair.Key), pair.Value);
      }
    }
  }
}
