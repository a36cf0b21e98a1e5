/*
 * Converts the "costume" entry of a server reply into one Costume entity, which AfterInitialize
 * stores in a read-only property.
 */
using System.Collections;
using GameKit;

//DevLive2DAssetResponse
public class DevLive2DAssetResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string Costume = "costume";
    }

    public DevLive2DAssetResponse() { }

    public Costume Costume { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Costume = dictionary.ConvertToEntity<Costume>(ValueKey.Costume);
    }
}
