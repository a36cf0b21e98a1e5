/*
 * User BGM entity; it adds no members beyond UserBgmBase.
 */
using GameKit;

public class UserBgm : UserBgmBase
{

}
