/*
 * Parses the grade list of a Drefes event, along with the event and the player's record.
 * AfterInitialize converts the full grade list into entities and reads a separate list of grade
 * ids that the server marks as available. The two lists are kept apart, so callers match ids
 * against grades themselves.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesEventGradesResponse
public class DrefesEventGradesResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string DrefesEventGrades = "drefes_event_grades";
        public static readonly string AvailableDrefesEventGradeIds = "available_drefes_event_grade_ids";
    }

    public DrefesEventGradesResponse() { }

    public DrefesEvent DrefesEvent { get; private set; }
    public DrefesEventUser DrefesEventUser { get; private set; }
    public List<DrefesEventGrade> DrefesEventGrades { get; private set; }
    public List<int> AvailableDrefesEventGradeIds { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        DrefesEventGrades = dictionary.ConvertToEntityList<DrefesEventGrade>(ValueKey.DrefesEventGrades);
        // These ids are plain ints, not entities; they refer to grades by id rather than copying
        // them.
        AvailableDrefesEventGradeIds = dictionary.List<int>(ValueKey.AvailableDrefesEventGradeIds);
    }
}
