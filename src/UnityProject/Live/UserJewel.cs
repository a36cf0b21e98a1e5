using UnityEngine;


/// <summary>
/// Adds no members to UserJewelBase.
/// </summary>
public class UserJewel : UserJewelBase
{
}
