/*
 * Attaches a Content to a collaboration event present.
 */
using System.Collections;
using GameKit;

public partial class CollaboEventPresent : CollaboEventPresentBase
{
    public Content Content { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        // No key is passed here, unlike the other ConvertToEntity calls in these entities.
        Content = dictionary.ConvertToEntity<Content>();
    }
}
