using System.Collections;

namespace GameKit
{
	/// <summary>
	/// An object filled from a decoded JSON object (the server's answer or a part of it).
	/// </summary>
	public interface IEntity
	{
		void Initialize(IDictionary dictionary);
	}
}
