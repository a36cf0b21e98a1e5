/*
 * Holds LiveLevelMap, built by Initialize from a string-keyed map of ints. Each key is parsed with
 * int.Parse, so a non-numeric key throws FormatException, and two keys that parse to one number
 * make Add throw. When the raw map is null the property stays null.
 */
using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserSession : IEntity
{
    public UserSession()
    {
    }
	
    public Dictionary<int, int> LiveLevelMap { get; set; }

    private class ValueKey
    {
        public static readonly string LiveLevelMap = "live_level_map";
    }

    public void Initialize(IDictionary dictionary)
    {
        SetLiveLevelMap(dictionary);
    }

    private void SetLiveLevelMap(IDictionary dictionary)
    {
        var raws = dictionary.Dictionary<int>(ValueKey.LiveLevelMap);

        if (raws != null) {
            LiveLevelMap = new Dictionary<int, int>();

            foreach (var vict in raws) {
                var key = int.Parse(vict.Key);

                LiveLevelMap.Add(key, vict.Value);
            }
        }
    }
}
