/*
 * Converts each input value to a ReceiveButtonStatus and adds it under its key parsed as an int.
 */
using System.Collections.Generic;
using System.Collections;

public class ReceiveButtonStatusMap : MapEntity<int, ReceiveButtonStatus>
{
	#region Public Calss methods

	/// <summary>
	/// Sealed, so subclasses cannot change how the map is loaded.
	/// </summary>
	public sealed override void Initialize(System.Collections.IDictionary dictionary)
	{
		var map = dictionary.ConvertToEntityDictionary<ReceiveButtonStatus>();
		if (map != null)
		{
			foreach (var item in map)
			{
				// A non-numeric key makes int.Parse throw; a null conversion adds nothing.
				this.map.Add(int.Parse(item.Key), item.Value);
			}
		}
	}
	#endregion
}
