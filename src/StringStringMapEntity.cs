/*
 * Map entity of string keys to string values, converted directly.
 */
using GameKit;

public class StringStringMapEntity : MapEntity<string, string>
{
  public override void Initialize(System.Collections.IDictionary dictionary)
  {
    map = dictionary.ToDictionary<string>();
  }
}
