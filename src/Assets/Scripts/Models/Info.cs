/*
 * Exposes InfoBase's TypeId as an InfoType; ids other than 1, 2 and 3 still cast, giving unnamed
 * values.
 */
using System;

public class Info : InfoBase
{
	public Info()
	{
	}
	
	public InfoType Type {
		get
		{
			return (InfoType)TypeId;
		}
	}
	
	public enum InfoType
	{
		News = 1,
		Event = 2,
		Campaign = 3,
	}
}
