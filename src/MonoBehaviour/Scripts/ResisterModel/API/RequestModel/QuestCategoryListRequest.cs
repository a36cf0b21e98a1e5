/*
 * Fetches quest categories of one type, always for page 1, and pairs the call with a
 * QuestCategoryListResponse.
 */
using System.Collections.Generic;

public class QuestCategoryListRequest : ServerRequest
{
    /// <summary>
    /// Nothing changes page after construction, so every request asks for page 1.
    /// </summary>
    private int page = 1;
    /// <summary>
    /// The parameterless constructor keeps type 1.
    /// </summary>
    private int typeId = 1;

    public QuestCategoryListRequest()
    {
    }

    public QuestCategoryListRequest(QuestCategory.CategoryType categoryType)
    {
        // The type id sent is the enum's underlying int value.
        this.typeId = (int)categoryType;
    }

    public override string RequestPath => "/quest/categories";

    /// <summary>
    /// Both values are sent as strings, for example {"page": "1", "type_id": "1"} for the default
    /// constructor.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object>{
        {
          ValueKey.Page,
          (object) this.page.ToString()
                },
                {
        ValueKey.TypeId,
    (object) this.typeId.ToString()
                }
    };

    public override ServerResponse CreateResponse() => new QuestCategoryListResponse();

    private class ValueKey
    {
        public static readonly string Page = "page";
        public static readonly string TypeId = "type_id";
    }
}
