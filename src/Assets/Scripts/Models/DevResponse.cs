/*
 * Reply type for dev requests; AfterInitialize reads no fields.
 */
using System.Collections;

using UnityEngine;

public class DevResponse : ServerResponse
{
	public DevResponse()
	{
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
	
	}
}
