/*
 * Reads the age the server returns after a birth date is registered.
 */
using System.Collections;
using GameKit;

public class PurchaseRegisterBirthDateResponse : ServerResponse
{
	public int Age { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Age = dictionary.Value<int>(ValueKey.Age);
	}
	
	class ValueKey
	{
		public static readonly string Age = "age";
	}
}
