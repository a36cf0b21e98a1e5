/*
 * Fixed quest limits: maximum fever points, number of days and maximum hearts.
 */
using UnityEngine;

public class QuestConstants
{
	public static readonly int MaxFeverPoint = 100;
	public static readonly int DaysCount = 20;
	public static readonly int MaxHeartsCount = 3;
}
