/*
 * Shared AP and LP recovery constants: coin counts and intervals in seconds.
 */
using UnityEngine;

public class UserConstants
{
	public const int ApRecoverCoinsCount = 5;
	public const int ApRecoverSeconds = 180;
	public const int LpRecoverCoinsCount = 5;
	public const int LpRecoverSeconds = 1800;
}
