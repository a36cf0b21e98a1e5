/*
 * Overrides AfterInitialize with an empty body, so it reads no extra keys.
 */
using System.Collections;

public class DrefesLeagueBonus : DrefesLeagueBonusBase
{
	protected override void AfterInitialize (IDictionary dictionary)
	{
	}
}
