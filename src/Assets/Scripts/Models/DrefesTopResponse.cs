/*
 * Holds the Drefes list reply. AfterInitialize converts each entry under the drefeses key into a
 * Drefes entity.
 */
using System.Collections;
using System.Collections.Generic;

public class DrefesTopResponse : ServerResponse
{
	public DrefesTopResponse()
	{
	}
	
	public List<Drefes> Drefeses {
		get;
		private set;
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Drefeses = dictionary.ConvertToEntityList<Drefes>(ValueKey.DrefesesKey);
	}
	
	private class ValueKey
	{
		public static readonly string DrefesesKey = "drefeses";
		public static readonly string PaginationKey = "drefes_pagination";
	}
}
