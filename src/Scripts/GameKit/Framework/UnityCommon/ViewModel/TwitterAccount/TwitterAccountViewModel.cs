/*
 * Adds nothing; all binding comes from TwitterAccountViewModelBase.
 */
using GameKit;

public class TwitterAccountViewModel : TwitterAccountViewModelBase
{
}
