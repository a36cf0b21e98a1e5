/*
 * Parses the next-quiz reply into the event, the user's event state and the quiz, each converted
 * as an entity. Unlike the other two properties, CollaboEventQuiz has a public setter, so callers
 * can replace it after parsing.
 */
using System.Collections;

public class CollaboEventNextQuizResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string CollaboEvent = "collabo_event";
        public static readonly string CollaboEventUser = "collabo_event_user";
        public static readonly string CollaboEventQuiz = "collabo_event_quiz";
    }

    public CollaboEventNextQuizResponse()
    {
    }

    public CollaboEvent CollaboEvent
    {
        get;
        private set;
    }

    public CollaboEventUser CollaboEventUser
    {
        get;
        private set;
    }

    public CollaboEventQuiz CollaboEventQuiz {
			get;
			set;
		}

    protected override void AfterInitialize(IDictionary dictionary)
    {
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		this.CollaboEventQuiz = dictionary.ConvertToEntity<CollaboEventQuiz>(ValueKey.CollaboEventQuiz);
    }
}
