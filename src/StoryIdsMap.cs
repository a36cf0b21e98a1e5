/*
 * Map entity from string keys to int values, converted directly.
 */
using GameKit;

public class StoryIdsMap : MapEntity<string, int>
{
  public override void Initialize(System.Collections.IDictionary dictionary)
  {
    map = dictionary.ToDictionary<int>();
  }
}
