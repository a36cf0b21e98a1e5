/*
 * Result action read from a message and an integer type id, which is cast to ResultActionType.
 */
using System.Collections;
using GameKit;

public class ManagementResultAction : IEntity
{
    #region Property
    public string Message { get; private set; }
    public ResultActionType Type { get; private set; }
    #endregion

    #region Implement IEntity
    public void Initialize(IDictionary dictionary)
    {
        this.Message = dictionary.Value<string>(ValueKey.Message);
        // No range check is made: 0 maps to None, and an id such as 3 yields an unnamed value.
        this.Type = (ResultActionType)dictionary.Value<int>(ValueKey.TypeId);
    }
    #endregion

    #region Inner Classes
    public enum ResultActionType
    {
        None = 0,
        Story = 1,
        DropItem = 2,
    }

    class ValueKey
    {
        public static readonly string Message = "message";
        public static readonly string TypeId = "type_id";
    }
    #endregion
}
