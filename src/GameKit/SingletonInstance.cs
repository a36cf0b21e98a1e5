/*
 * Lazily creates one T with its parameterless constructor on the first SharedInstance read and
 * returns that same object afterward.
 */
namespace GameKit
{
	/// <summary>
	/// MonoBehaviourではないシングルトン
	/// </summary>
	public abstract class SingletonInstance<T> where T : class, new()
	{
		private static T instance;

		public static T SharedInstance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}
