/*
 * Adds nothing; all binding comes from StoryWriterViewModelBase.
 */
using GameKit;

public class StoryWriterViewModel : StoryWriterViewModelBase
{
}
