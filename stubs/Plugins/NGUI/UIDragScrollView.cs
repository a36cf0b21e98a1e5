// Stand-in for NGUI's UIDragScrollView (NGUI plug-in): lets drags on its object scroll a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    // The scroll view that drags on this object move.
    public UIScrollView scrollView;
}
