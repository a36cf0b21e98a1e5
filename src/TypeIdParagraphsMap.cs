/*
 * Map from story type id to paragraph list. Each string key is parsed to an int, and each list of
 * paragraph dictionaries becomes StoryParagraph objects built with the current user's story name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameKit;

/// <summary>
/// ストーリー種別ID別の段落のマップのエンティティ
/// </summary>
public class TypeIdParagraphsMap : MapEntity<int, List<Paragraph>>
{
  public override void Initialize(System.Collections.IDictionary dictionary)
  {
    Dictionary<string, IList> strKeyMap = dictionary.ToDictionary<IList>();
    if (strKeyMap != null)
    {
      foreach (KeyValuePair<string, IList> pair in strKeyMap)
      {
        var paragraphs = new List<Paragraph>();
        foreach (IDictionary paragraphDic in pair.Value)
        {
          paragraphs.Add(new StoryParagraph(paragraphDic, Service<UserService>.SharedInstance.User.StoryName));
        }

        // Add throws if two string keys parse to the same int, such as "7" and "07".
        map.Add(Int32.Parse(pair.Key), paragraphs);
      }
    }
  }
}
