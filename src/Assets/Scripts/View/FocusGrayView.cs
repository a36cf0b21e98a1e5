/*
 * Counted handle on a gray focus overlay: Awake starts the count at one, and the view closes once
 * decrements bring it below one.
 */
using UnityEngine;

public class FocusGrayView : PlainView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Common/FocusGrayView"); } }

    //	スコープ外に出た時に止まらないように参照カウントをもつ
    private int retainCount = 0;

	void Awake ()
    {
        IncrementRetainCount();
    }

    public void IncrementRetainCount ()
	{
		retainCount++;
	}

	public void DecrementRetainCount ()
	{
		retainCount--;
		if (retainCount < 1)
		{
			Close ();
		}
	}
}
