/*
 * Map of string keys to raw objects. Typed Get casts the stored value and returns default of T
 * whenever the lookup yields null.
 */
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class TextMap : MapEntity<string, object>
{
  public override void Initialize(System.Collections.IDictionary dictionary)
  {
    map = dictionary.ToDictionary<object>();
  }

  public T Get<T>(string key)
  {
    object value = Get(key);
    if (value != null)
    {
      return value.Cast<T>();
    }
    return default(T);
  }
}
