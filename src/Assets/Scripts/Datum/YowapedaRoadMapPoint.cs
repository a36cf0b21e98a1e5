/*
 * Holds one road map point as integer X and Y coordinates, which Initialize sets from the
 * dictionary keys "x" and "y".
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;


public class YowapedaRoadMapPoint : IEntity
{

	public int X { get; set; }
	public int Y { get; set; }

	public void Initialize(IDictionary dictionary)
	{
		this.X = dictionary.Value<int>(ValueKey.X);
		this.Y = dictionary.Value<int>(ValueKey.Y);
	}

	protected class ValueKey
	{
		public static readonly string X = "x";
		public static readonly string Y = "y";
	}
}
