/*
 * Reads the player's list of presents from the "presents" key into Presents.
 */
using System.Collections.Generic;
using System.Collections;
using GameKit;

public class PresentListResponse : ServerResponse
{
	public List<Present> Presents { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Presents = dictionary.ConvertToEntityList<Present>(ValueKey.Presents);
	}

	class ValueKey
	{
		public static readonly string Presents = "presents";
	}
}
