/*
 * Love bonus entity whose hook builds a Content through the keyless ConvertToEntity overload on
 * the same dictionary.
 */
using System.Collections;

public class LoveBonus : LoveBonusBase
{
    #region Property
    public Content Content { get; set; }
    #endregion

    #region Override Entity

    #region Implement IEntity
    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.Content = dictionary.ConvertToEntity<Content>();
    }
    #endregion
    #endregion
}
