/*
 * Lip-sync map entity: Initialize replaces the map with string-to-bool entries.
 */
using System.Collections;
using GameKit;

public class LipSyncsMap : MapEntity<string, bool> {
    
    #region Implement MapEntity.
    public override void Initialize(IDictionary dictionary)
    {
        map = dictionary.ToDictionary<bool>();
    }
    #endregion
}
