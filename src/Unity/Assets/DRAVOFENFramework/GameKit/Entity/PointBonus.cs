/*
 * Point bonus entry holding a point value, a first-only flag, a page number, and a Content built
 * from the same dictionary.
 */
using System.Collections;
using GameKit;

public class PointBonus : IEntity
{
    #region Property
    public int Point { get; set; }
    public bool FirstOnly { get; set; }
    public int OnlyPage { get; set; }
    public Content Content { get; set; }
    #endregion

    #region Implement IEntity
    public void Initialize(IDictionary dictionary)
    {
        Point = dictionary.Value<int>(ValueKey.Point);
        FirstOnly = dictionary.Value<bool>(ValueKey.FirstOnly);
        OnlyPage = dictionary.Value<int>(ValueKey.OnlyPage);
        // No key is passed, so the keyless overload builds the Content, unlike the keyed reads
        // above.
        this.Content = dictionary.ConvertToEntity<Content>();
    }
    #endregion

    #region Inner classes
    private class ValueKey
    {
        public static readonly string Point = "point";
        public static readonly string FirstOnly = "first_only";
        public static readonly string OnlyPage = "only_page";
    }
    #endregion
}
