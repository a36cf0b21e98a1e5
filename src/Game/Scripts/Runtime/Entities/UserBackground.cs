/*
 * Extends the user background with its sub time types, read as a Background.TimeType list from
 * "sub_time_type_ids".
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class UserBackground : UserBackgroundBase
{
	private class ValueKey
	{
		public static readonly string SubTimeTypeIds = "sub_time_type_ids";
	}

	public List<Background.TimeType> SubTimeTypes { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		SubTimeTypes = dictionary.List<Background.TimeType>(ValueKey.SubTimeTypeIds);
	}
}
