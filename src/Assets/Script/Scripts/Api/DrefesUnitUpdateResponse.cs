/*
 * Reads a unit update reply, holding only the updated unit converted from the unit key.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class DrefesUnitUpdateResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Unit = "unit";
	}
	public Unit Unit { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
	}
}
