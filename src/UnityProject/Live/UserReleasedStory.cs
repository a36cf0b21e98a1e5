using UnityEngine;


/// <summary>
/// Adds no members to UserReleasedStoryBase.
/// </summary>
public class UserReleasedStory : UserReleasedStoryBase
{
}
