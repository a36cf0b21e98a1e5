/*
 * Collects AutoReleasable objects and calls Release on each non-null one when the pool is
 * released.
 */
using System.Collections.Generic;

/// <summary>
/// AutoReleasablePoolに登録されたオブジェクトを全てReleaseさせるクラス
/// </summary>
public class AutoReleasePool
{
	/// <summary>
	/// 内包するAutoReleasableオブジェクトのプール
	/// </summary>
	List<AutoReleasable> pool = new List<AutoReleasable>();

	/// <summary>
	/// 引数のオブジェクトをプールに追加
	/// </summary>
	public void Add(AutoReleasable releasableObject)
	{
		this.pool.Add(releasableObject);
	}

	public void Release()
	{
		// The list is not cleared afterwards, so a second Release call releases the same objects
		// again.
		foreach (AutoReleasable releasableObject in pool)
		{
			if (releasableObject != null)
			{
				releasableObject.Release();
			}
		}
	}
}
