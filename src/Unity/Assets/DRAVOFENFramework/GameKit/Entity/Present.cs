/*
 * Present entry read from a dictionary: string ids, a description, the remaining seconds as an
 * int, and a Content built by the keyless ConvertToEntity overload.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class Present : IEntity
{
    #region Inner classes
    public enum ReceiveType
    {
        All = 0,
        OnlyNoExpiry = 1,
        OnlyExpiry = 2
    }
    #endregion

    #region Property
    /// <summary>
    /// Id and UserId are strings, not ints, and are stored as read.
    /// </summary>
    public string Id { get; set; }
    public string UserId { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// Whole seconds as delivered; this class neither counts down nor converts the value.
    /// </summary>
    public int RemainingSeconds { get; set; }
    public Content Content { get; set; }
    #endregion

    #region Override
    #region Implement IEntity
    public void Initialize(IDictionary dictionary)
    {
        Id = dictionary.Value<string>(ValueKey.Id);
        UserId = dictionary.Value<string>(ValueKey.UserId);
        Description = dictionary.Value<string>(ValueKey.Description);
        RemainingSeconds = dictionary.Value<int>(ValueKey.RemainingSeconds);
        this.Content = dictionary.ConvertToEntity<Content>();
    }
    #endregion
    #endregion

    #region Inner classes
    private class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string UserId = "user_id";
        public static readonly string Description = "description";
        public static readonly string RemainingSeconds = "remaining_seconds";
    }
    #endregion
}
