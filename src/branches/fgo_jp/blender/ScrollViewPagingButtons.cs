/*
 * Wires two buttons to page the scroll view. Each frame it shows each button's sprite only when a
 * page exists in that direction, and hides both while the scroll view has no items list.
 */
using UnityEngine;

public class ScrollViewPagingButtons : MonoBehaviour
{
    [SerializeField] private GameKit.GKUIScrollView scrollView;
    [SerializeField] private UIButton previousButton = null;
    [SerializeField] private UIButton nextButton = null;

    private void Awake()
    {
        EventDelegate.Add(previousButton.onClick, scrollView.PagingPrevious);
        EventDelegate.Add(nextButton.onClick, scrollView.PagingNext);
    }

    private void Start()
    {
        UpdateView();
    }

    /// <summary>
    /// The state is polled every frame because this class receives no event when the scroll view
    /// moves.
    /// </summary>
    private void Update()
    {
        UpdateView();
    }

    private void UpdateView()
    {
        if (scrollView.ScrollViewItems != null)
        {
            previousButton.GetComponent<UISprite>().enabled = scrollView.HasPreviousPage();
            nextButton.GetComponent<UISprite>().enabled = scrollView.HasNextPage();
        }
        else
        {
            previousButton.GetComponent<UISprite>().enabled = false;
            nextButton.GetComponent<UISprite>().enabled = false;
        }
    }
}
