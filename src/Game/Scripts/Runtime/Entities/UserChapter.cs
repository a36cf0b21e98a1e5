/*
 * User chapter entity that adds nothing to UserChapterBase.
 */
using GameKit;

public class UserChapter : UserChapterBase
{

}
