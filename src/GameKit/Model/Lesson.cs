/*
 * Holds a lesson's name, type, continuation settings, three point values and a lesson ids map
 * string, all read from a dictionary in Initialize. The setters are private, so these values
 * change only through Initialize. Unlike the Base entities, this class has no AfterInitialize
 * hook.
 */
using System;
using System.Collections;
namespace GameKit {
  public class Lesson : IEntity {
    private class ValueKey {
      public static readonly string Name = "name";
      public static readonly string Type = "type";
      public static readonly string ContinuousRate = "continuous_rate";
      public static readonly string MaxContinuousCount = "max_continuous_count";
      /// <summary>
      /// The wire keys end in _pt, while the properties spell out Point.
      /// </summary>
      public static readonly string DancePt = "dance_pt";
      public static readonly string VocalPt = "vocal_pt";
      public static readonly string CharmPt = "charm_pt";
      public static readonly string LessonIdsMap = "lesson_ids_map";
    }
    public Lesson () {
    }
    public string Name{ get; private set; }
    public string Type{ get; private set; }
    public int ContinuousRate{ get; private set; }
    public int MaxContinuousCount{ get; private set; }
    public int DancePoint{ get; private set; }
    public int VocalPoint{ get; private set; }
    public int CharmPoint{ get; private set; }
    public string LessonIdsMap{ get; private set; }
    public void Initialize(IDictionary dictionary) {
      Name = dictionary.Value<string>(ValueKey.Name);
      Type = dictionary.Value<string>(ValueKey.Type);
      ContinuousRate = dictionary.Value<int>(ValueKey.ContinuousRate);
      MaxContinuousCount = dictionary.Value<int>(ValueKey.MaxContinuousCount);
      DancePoint = dictionary.Value<int>(ValueKey.DancePt);
      VocalPoint = dictionary.Value<int>(ValueKey.VocalPt);
      CharmPoint = dictionary.Value<int>(ValueKey.CharmPt);
      // LessonIdsMap is kept as the raw string; nothing here parses it.
      LessonIdsMap = dictionary.Value<string>(ValueKey.LessonIdsMap);
    }
  }
}
