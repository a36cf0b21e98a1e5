using System.Collections;
using GameKit;

public class AnniversaryPresent : AnniversaryPresentBase
{
    public Content Content { get; set; }

    /// <summary>
    /// Content is built from the whole present dictionary, not from one nested key.
    /// </summary>
    protected override void AfterInitialize(IDictionary dictionary)
    {
        Content = dictionary.ConvertToEntity<Content>();
    }
}
