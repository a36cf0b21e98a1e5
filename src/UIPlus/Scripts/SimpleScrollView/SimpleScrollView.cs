/*
 * Scrolls the content of an NGUI panel by changing its clip offset and moving its transform the
 * opposite way. A Sheet supplies the content boundary, the snap point and the paging targets.
 * Dragging writes the position directly. When neither a drag nor a paging tween is running, Update
 * runs a spring in fixed substeps that snaps to the sheet's point and pulls the view back from
 * beyond the edges. Every move passes through ScrollPosition, which refreshes the scroll bars, and
 * bar input maps back into ScrollPosition. Until Initialize has run, none of this does anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent (typeof (UIPanel))]
public class SimpleScrollView : MonoBehaviour
{
  /// <summary>
  /// Snap keeps the default spring toward sheet.PointToSnap. Smooth, applied in Initialize, turns
  /// snapping off and leaves only damping, so the content glides to a stop.
  /// </summary>
  public enum Style
  {
    Snap,
    Smooth,
  }

  public enum AdjustType
  {
    Center,
    TopEdge,
    LeftEdge,
    BottomEdge,
    RightEdge,
  }

  public enum HorizontalAlignType
  {
    Center,
    Left,
    Right,
  }

  public enum VerticalAlignType
  {
    Center,
    Top,
    Bottom,
  }

  /// <summary>
  /// OnlyIfNeeded hides a bar whose barSize reaches ScrollBarHideThreshold. As the first member, it
  /// is the default value of scrollBarShowCondition.
  /// </summary>
  public enum ScrollBarShowConditionType
  {
    OnlyIfNeeded,
    Always,
  }

  public delegate void RectDelegate(Rect rect);

  [SerializeField] private bool horizontalMovement;
  [SerializeField] private bool verticalMovement;
  private UIScrollBar horizontalScrollBar;
  private UIScrollBar verticalScrollBar;
  private Sheet sheet;
  private UIPanel uiPanel;
  /// <summary>
  /// The panel's local position at the first Initialize. The ScrollPosition setter offsets the
  /// transform from this point, so scroll (0,0) returns the transform here.
  /// </summary>
  private Vector3 originPosition;
  /// <summary>
  /// Velocity in scroll units per second. Drag sets it, the spring changes it, and paging zeroes
  /// it.
  /// </summary>
  private Vector2 momentum = new Vector2();
  private bool dragging;
  private Vector3 dragLastPosition;
  /// <summary>
  /// A plane through the drag start point, facing along the panel's back direction. Touch rays are
  /// cast onto it so movement is measured at the touched point's depth.
  /// </summary>
  private Plane dragPlane;
  private PagingTween pagingTween;
  /// <summary>
  /// True while UpdateScrollBars writes bar values, so OnScrollBarChange ignores the onChange
  /// callbacks those writes trigger instead of moving the view again.
  /// </summary>
  private bool disableScrollBarCallbacks;
  private HorizontalAlignType horizontalAlign;
  private VerticalAlignType verticalAlign;
  private ScrollBarShowConditionType scrollBarShowCondition;

  private bool enableSnapping = true;
  private float springStrength = 120f;
  private float dampenStrength = 15f;
  private float edgeSpringStrength = 240f;
  /// <summary>
  /// Outside the range, the edge spring pulls back in proportion to the overshoot. 2.05·√240 is
  /// just above the 2·√k critical damping for k = 240, so the content returns to the edge without
  /// bouncing past it.
  /// </summary>
  private float edgeDampenStrength = 2.05f * Mathf.Sqrt(240f);
  private float pagingDuration = 0.5f;

  /// <summary>
  /// Distance below which a snapping axis jumps straight onto the snap point, ending the spring's
  /// slow approach.
  /// </summary>
  private static readonly float MomentumStopThreshold = 1;
  /// <summary>
  /// Spring physics runs in steps of about 1/120 s whatever the frame rate; see UpdateSpring.
  /// </summary>
  private static readonly float StepDeltaTime = 1f / 120;
  private static readonly float ScrollBarHideThreshold = 0.999f;
  
  /// <summary>
  /// The scroll position is the panel's clip offset, which is the centre of the visible area in
  /// panel space. Setting it moves the transform by the negative of the value from originPosition,
  /// so the visible window stays put while the children shift; the bars are then refreshed. Before
  /// Initialize it reads as zero and ignores writes.
  /// </summary>
  public Vector2 ScrollPosition
  {
    get
    {
      if (uiPanel == null) return new Vector2();
      return uiPanel.clipOffset;
    }
    set
    {
      if (uiPanel == null) return;
      uiPanel.clipOffset = value;
      transform.localPosition = originPosition - new Vector3(value.x, value.y);
      UpdateScrollBars();
    }
  }
  
  public HorizontalAlignType HorizontalAlign
  {
    get { return horizontalAlign; }
    set { horizontalAlign = value; }
  }
  
  public VerticalAlignType VerticalAlign
  {
    get { return verticalAlign; }
    set { verticalAlign = value; }
  }
  
  /// <summary>
  /// The first call caches the UIPanel and the origin. Later calls instead clear momentum and
  /// dragging and reset to (0,0). That reset refreshes the bars from sheet.Boundary, so the new
  /// sheet must already be stored, as it is on the line above.
  /// </summary>
  public void Initialize(Sheet scrollSheet, Style style = Style.Snap)
  {
    sheet = scrollSheet;

    if (uiPanel == null)
    {
      uiPanel = GetComponent<UIPanel>();
      originPosition = transform.localPosition;
    }
    else
    {
      momentum = new Vector2();
      dragging = false;
      ScrollPosition = new Vector2();
    }

    // Only Smooth changes the physics: no snapping, no spring, and a lighter damping of 8.
    switch (style)
    {
      case Style.Smooth:
        enableSnapping = false;
        springStrength = 0;
        dampenStrength = 8;
        break;
    }
  }
  
  public Vector2 RelativeScrollPosition
  {
    get
    {
      // Each axis is a 0..1 fraction of ScrollPositionRange; for a range of 200..800, position 500
      // gives x = 0.5. An axis without both bounds reads 0, and a zero-width range reads 1 when
      // the position is at or past the bound. The setter clamps fractions through Mathf.Lerp and
      // writes 0 on an axis without both bounds.
      var result = new Vector2(0, 0);
      if (sheet == null) return result;
      var boundary = ScrollPositionRange;
      if (boundary.Left != null && boundary.Right != null)
      {
        result.x = DivideLimited(ScrollPosition.x - boundary.Left.Value, boundary.Right.Value - boundary.Left.Value);
      }
      if (boundary.Bottom != null && boundary.Top != null)
      {
        result.y = DivideLimited(ScrollPosition.y - boundary.Bottom.Value, boundary.Top.Value - boundary.Bottom.Value);
      }
      return result;
    }
    set
    {
      var boundary = ScrollPositionRange;
      var newScrollPosition = new Vector2();
      if (boundary.Left != null && boundary.Right != null)
      {
        newScrollPosition.x = Mathf.Lerp(boundary.Left.Value, boundary.Right.Value, value.x);
      }
      if (boundary.Bottom != null && boundary.Top != null)
      {
        newScrollPosition.y = Mathf.Lerp(boundary.Bottom.Value, boundary.Top.Value, value.y);
      }
      ScrollPosition = newScrollPosition;
    }
  }

  public void AdjustScrollPosition(UIWidget targetWidget, AdjustType adjustType = AdjustType.Center)
  {
    // Each alignment maps to a relative point in the view for the overload below; for example,
    // LeftEdge is (0, 0.5).
    switch (adjustType)
    {
      case AdjustType.Center:
        AdjustScrollPosition(targetWidget, new Vector2(0.5f, 0.5f));
        break;
      case AdjustType.TopEdge:
        AdjustScrollPosition(targetWidget, new Vector2(0.5f, 1f));
        break;
      case AdjustType.LeftEdge:
        AdjustScrollPosition(targetWidget, new Vector2(0f, 0.5f));
        break;
      case AdjustType.BottomEdge:
        AdjustScrollPosition(targetWidget, new Vector2(0.5f, 0f));
        break;
      case AdjustType.RightEdge:
        AdjustScrollPosition(targetWidget, new Vector2(1f, 0.5f));
        break;
    }
  }

  // 画面内のターゲットの相対位置、
  // 例えば (0.5,0.5) は中央に、(0,0.5)は左端中央になるように移動
  public void AdjustScrollPosition(UIWidget targetWidget, Vector2 relativePositionInVisibleArea)
  {
    if (sheet == null) return;
    var newPosition = ScrollPosition;
    if (horizontalMovement)
    {
      // The widget's centre (its local x plus the pivot correction) is shifted by half the slack
      // between view width and widget width. A relative x of 0.5 adds nothing, while 0 adds
      // +0.5·(VisibleWidth − width), putting the widget's left edge on the view's left edge. With
      // a 400 wide view, a 100 wide widget centred at 1000 and x = 0, the result is 1150, which
      // shows 950..1350.
      newPosition.x = targetWidget.transform.localPosition.x +
                      (0.5f - targetWidget.pivotOffset.x) * targetWidget.width +
                      0.5f * (VisibleWidth - targetWidget.width) *
                      Mathf.Lerp(1, -1, relativePositionInVisibleArea.x);
    }
    if (verticalMovement)
    {
      newPosition.y = targetWidget.transform.localPosition.y +
                      (0.5f - targetWidget.pivotOffset.y) * targetWidget.height +
                      0.5f * (VisibleHeight - targetWidget.height) *
                      Mathf.Lerp(1, -1, relativePositionInVisibleArea.y);
    }
    // Clamps to the reachable range, then restores the current value on axes that cannot move,
    // since the clamp may have changed them.
    newPosition = ScrollPositionRange.Clamp(newPosition);
    if (!horizontalMovement)
    {
      newPosition.x = ScrollPosition.x;
    }
    if (!verticalMovement)
    {
      newPosition.y = ScrollPosition.y;
    }
    ScrollPosition = newPosition;
  }

  // ScrollPosition が取り得る位置を BoundaryType で返す
  public BoundaryType ScrollPositionRange
  {
    get
    {
      // The scroll position is the view's centre, so each content edge moves inward by half the
      // view: content 0..1000 with a 400 wide view gives 200..800. A null edge stays null and
      // means no bound on that side.
      var result = new BoundaryType(null, null, null, null);
      if (sheet == null) return result;
      var actualBoundary = sheet.Boundary;
      if (actualBoundary.Left != null)
      {
        result.Left = actualBoundary.Left.Value + VisibleWidth / 2;
      }
      if (actualBoundary.Right != null)
      {
        result.Right = actualBoundary.Right.Value - VisibleWidth / 2;
      }
      if (actualBoundary.Bottom != null)
      {
        result.Bottom = actualBoundary.Bottom.Value + VisibleHeight / 2;
      }
      if (actualBoundary.Top != null)
      {
        result.Top = actualBoundary.Top.Value - VisibleHeight / 2;
      }
      // Content narrower than the view yields Left > Right; for example, content 0..300 in a 400
      // view gives 200..100. Left alignment collapses both to 200 so the content's left edge meets
      // the view's, Right collapses both to 100, and Center leaves the inverted pair unchanged.
      if (result.Left != null && result.Right != null && result.Left > result.Right)
      {
        switch (horizontalAlign)
        {
          case HorizontalAlignType.Center:
            // do nothing
            break;
          case HorizontalAlignType.Left:
            result.Right = result.Left;
            break;
          case HorizontalAlignType.Right:
            result.Left = result.Right;
            break;
        }
      }
      if (result.Bottom != null && result.Top != null && result.Bottom > result.Top)
      {
        switch (verticalAlign)
        {
          case VerticalAlignType.Center:
            // do nothing
            break;
          case VerticalAlignType.Bottom:
            result.Top = result.Bottom;
            break;
          case VerticalAlignType.Top:
            result.Bottom = result.Top;
            break;
        }
      }
      return result;
    }
  }

  // スクロール開始
  public void BeginDrag()
  {
    // Stops any paging tween so it does not fight the finger, then starts tracking from the last
    // world point the UI camera hit.
    CancelPaging();
    dragging = true;
    dragLastPosition = UICamera.lastWorldPosition;
    dragPlane = new Plane(transform.rotation * Vector3.back, dragLastPosition);
  }

  // スクロール終了
  public void EndDrag()
  {
    dragging = false;
  }

  // スクロール移動処理
  public void Drag()
  {
    if (!dragging) return;
    var ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
    var distance = 0f;
    if (dragPlane.Raycast(ray, out distance))
    {
      var curDragPosition = ray.GetPoint(distance);
      var deltaDragPosition = curDragPosition - dragLastPosition;
      dragLastPosition = curDragPosition;
      // Inside the range, a drag moves the content one-for-one; past an edge, only half the finger
      // movement is applied, which gives resistance. The sign is negative because dragging the
      // content right moves the view's centre left.
      var dampFactor = ScrollPositionRange.Contains(ScrollPosition) ? -1f : -0.5f;
      // Stored as velocity (local delta per second) so that after EndDrag the spring in Update
      // carries it on as inertia.
      momentum = dampFactor * (Vector2)transform.InverseTransformVector(deltaDragPosition) / Time.deltaTime;
      RestrictMomentum();
      ScrollPosition += momentum * Time.deltaTime;
    }
  }

  // スクロールホイール移動処理
  public void Scroll(float delta)
  {
  }

  // ページング処理
  public void PagingPrevious()
  {
    if (sheet == null) return;
    BeginPaging(sheet.PreviousFocusPoint);
  }
  public void PagingNext()
  {
    if (sheet == null) return;
    BeginPaging(sheet.NextFocusPoint);
  }
  /// <summary>
  /// Directional paging is ignored on an axis whose movement is disabled; PagingPrevious and
  /// PagingNext are not gated this way.
  /// </summary>
  public void PagingLeft()
  {
    if (sheet == null) return;
    if (!horizontalMovement) return;
    BeginPaging(sheet.LeftFocusPoint);
  }
  public void PagingRight()
  {
    if (sheet == null) return;
    if (!horizontalMovement) return;
    BeginPaging(sheet.RightFocusPoint);
  }
  public void PagingUp()
  {
    if (sheet == null) return;
    if (!verticalMovement) return;
    BeginPaging(sheet.UpFocusPoint);
  }
  public void PagingDown()
  {
    if (sheet == null) return;
    if (!verticalMovement) return;
    BeginPaging(sheet.DownFocusPoint);
  }

  private void CancelPaging()
  {
    if (pagingTween == null) return;
    Destroy(pagingTween);
    pagingTween = null;
  }

  private void BeginPaging(Vector2? targetPosition)
  {
    // A null target means the sheet offers no page in that direction, so nothing happens. Momentum
    // is cleared at the start and again on completion, so no inertia resumes when the spring takes
    // over.
    if (!targetPosition.HasValue) return;
    momentum = new Vector2();
    pagingTween = PagingTween.Add(this, targetPosition.Value, pagingDuration)
      .Then(() =>
      {
        pagingTween = null;
        momentum = new Vector2();
      });
  }
  
  private class PagingTween : Tween
  {
    private SimpleScrollView scrollView;
    private Vector2 from;
    private Vector2 to;

    protected override void UpdateValue(float f)
    {
      // Interpolates between the positions captured in Add using the progress f supplied by the
      // tween.
      scrollView.ScrollPosition = Vector2.Lerp(from, to, f);
    }

    public static PagingTween Add(SimpleScrollView view, Vector2 targetTransform, float duration)
    {
      var tween = Tween.Get<PagingTween>(view.gameObject, duration);
      // Starts from the current scroll position, so the tween runs from wherever the view is when
      // paging begins.
      tween.from = view.ScrollPosition;
      tween.to = targetTransform;
      tween.scrollView = view;
      return tween.EaseOutQuint();
    }
  }

  private void UpdateSpringStep(float deltaTime)
  {
    // One physics step: an optional snap spring, an edge spring for each bound that is exceeded,
    // then damping, axis locking and the position update.
    var scrollPosition = ScrollPosition;
    var snappingPos = sheet.PointToSnap;
    if (enableSnapping && snappingPos != null)
    {
      var diff = scrollPosition - snappingPos.Value;
      // Within MomentumStopThreshold, the axis is placed exactly on the snap point and its diff
      // becomes 0, so any momentum left on it only decays through damping.
      if (diff.x != 0 && Mathf.Abs(diff.x) < MomentumStopThreshold)
      {
        diff.x = 0;
        scrollPosition.x = snappingPos.Value.x;
      }
      if (diff.y != 0 && Mathf.Abs(diff.y) < MomentumStopThreshold)
      {
        diff.y = 0;
        scrollPosition.y = snappingPos.Value.y;
      }
      momentum -= springStrength * deltaTime * diff;
    }
    var boundary = ScrollPositionRange;
    // Each edge spring adds a force proportional to how far the position lies beyond that bound,
    // pulling it back inside.
    if (boundary.Left != null && boundary.Left.Value > scrollPosition.x)
    {
      momentum.x += edgeSpringStrength * deltaTime * (boundary.Left.Value - scrollPosition.x);
    }
    if (boundary.Right != null && boundary.Right.Value < scrollPosition.x)
    {
      momentum.x += edgeSpringStrength * deltaTime * (boundary.Right.Value - scrollPosition.x);
    }
    if (boundary.Bottom != null && boundary.Bottom.Value > scrollPosition.y)
    {
      momentum.y += edgeSpringStrength * deltaTime * (boundary.Bottom.Value - scrollPosition.y);
    }
    if (boundary.Top != null && boundary.Top.Value < scrollPosition.y)
    {
      momentum.y += edgeSpringStrength * deltaTime * (boundary.Top.Value - scrollPosition.y);
    }
    // Damping is proportional to momentum and switches to the stronger edge value while outside
    // the range.
    momentum -= momentum * deltaTime * (boundary.Contains(scrollPosition) ? dampenStrength : edgeDampenStrength);
    RestrictMomentum();
    ScrollPosition = scrollPosition + momentum * deltaTime;
  }

  private void UpdateSpring()
  {
    // Splits the frame into steps of about StepDeltaTime so long frames stay stable: a 1/30 s
    // frame runs 4 steps of 1/120 s. A very short frame still runs at least one step using the
    // full delta.
    var frameCount = Time.deltaTime / StepDeltaTime;
    var repeatCount = Math.Max(1, Mathf.RoundToInt(frameCount));
    var deltaTime = Time.deltaTime / repeatCount;
    for (int i = 0; i < repeatCount; i++)
    {
      UpdateSpringStep(deltaTime);
    }
  }

  private void RestrictMomentum()
  {
    if (!horizontalMovement)
    {
      momentum.x = 0;
    }
    if (!verticalMovement)
    {
      momentum.y = 0;
    }
  }

  // panelの可視サイズ
  private float VisibleWidth { get { return uiPanel.width - uiPanel.clipSoftness.x * 2; } }
  /// <summary>
  /// Like VisibleWidth, this excludes the soft clip border on both sides.
  /// </summary>
  private float VisibleHeight { get { return uiPanel.height - uiPanel.clipSoftness.y * 2; } }
  // 可視領域の Rect
  private Rect VisibleRange
  {
    // Centred on clipOffset, the same point ScrollPosition reports.
    get { return new Rect(uiPanel.clipOffset.x - VisibleWidth/2, uiPanel.clipOffset.y - VisibleHeight/2,
                          VisibleWidth, VisibleHeight); }
  }

  private void OnScrollBarChange()
  {
    if (disableScrollBarCallbacks) return;
    // Marks the view as dragging so Update's spring does not pull against the bar while it moves;
    // OnScrollBarDragFinished clears the flag.
    dragging = true;
    var newPosition = ScrollPosition;
    var visibleRange = VisibleRange;
    var boundary = ScrollPositionRange;
    if (horizontalScrollBar != null && boundary.Left != null && boundary.Right != null)
    {
      var barRange = boundary.Right.Value - boundary.Left.Value;
      horizontalScrollBar.barSize = DivideLimited(Mathf.Min(visibleRange.xMax, boundary.Right.Value) -
                                                  Mathf.Max(visibleRange.xMin, boundary.Left.Value),
                                                  barRange);
      // A bar value of 0..1 spans ScrollPositionRange; RightToLeft and TopToBottom bars are read
      // inverted.
      switch (horizontalScrollBar.fillDirection)
      {
        case UIProgressBar.FillDirection.LeftToRight:
          newPosition.x = horizontalScrollBar.value * barRange + boundary.Left.Value;
          break;
        case UIProgressBar.FillDirection.RightToLeft:
          newPosition.x = (1 - horizontalScrollBar.value) * barRange + boundary.Left.Value;
          break;
      }
    }
    if (verticalScrollBar != null && boundary.Bottom != null && boundary.Top != null)
    {
      var barRange = boundary.Top.Value - boundary.Bottom.Value;
      verticalScrollBar.barSize = DivideLimited(Mathf.Min(visibleRange.yMax, boundary.Top.Value) -
                                                Mathf.Max(visibleRange.yMin, boundary.Bottom.Value),
                                                barRange);
      switch (verticalScrollBar.fillDirection)
      {
        case UIProgressBar.FillDirection.TopToBottom:
          newPosition.y = (1 - verticalScrollBar.value) * barRange + boundary.Bottom.Value;
          break;
        case UIProgressBar.FillDirection.BottomToTop:
          newPosition.y = verticalScrollBar.value * barRange + boundary.Bottom.Value;
          break;
      }
    }
    // The setter then calls UpdateScrollBars, which rewrites barSize and value with callbacks
    // disabled.
    ScrollPosition = newPosition;
  }

  // ドラッグ終了
  private void OnScrollBarDragFinished()
  {
    dragging = false;
  }

  // コンテンツサイズを UIScrollBarbar に表示
  private void UpdateScrollBars()
  {
    // barSize is the share of the content boundary inside the view, and value is the position
    // within the scrollable span. For content 0..1000 and a 400 view at position 500: barSize =
    // (700−300)/1000 = 0.4 and value = (500−0−200)/(1000−400) = 0.5.
    disableScrollBarCallbacks = true;
    var visibleRange = VisibleRange;
    var boundary = sheet.Boundary;
    if (horizontalScrollBar != null)
    {
      if (boundary.Left != null && boundary.Right != null)
      {
        horizontalScrollBar.barSize = DivideLimited(Mathf.Min(visibleRange.xMax, boundary.Right.Value) -
                                                    Mathf.Max(visibleRange.xMin, boundary.Left.Value),
                                                    boundary.Right.Value - boundary.Left.Value);
        switch (horizontalScrollBar.fillDirection)
        {
          case UIProgressBar.FillDirection.LeftToRight:
            horizontalScrollBar.value = DivideLimited(ScrollPosition.x - boundary.Left.Value - visibleRange.width*0.5f, 
                                                      boundary.Right.Value - boundary.Left.Value - visibleRange.width);
            break;
          case UIProgressBar.FillDirection.RightToLeft:
            horizontalScrollBar.value = 1 - DivideLimited(ScrollPosition.x - boundary.Left.Value - visibleRange.width*0.5f, 
                                                          boundary.Right.Value - boundary.Left.Value - visibleRange.width);
            break;
        }
      }
      // Visibility is refreshed even when the sheet gives no bounds on that axis.
      UpdateScrollBarVisibility(horizontalScrollBar);
    }
    if (verticalScrollBar != null)
    {
      if (boundary.Bottom != null && boundary.Top != null)
      {
        verticalScrollBar.barSize = DivideLimited(Mathf.Min(visibleRange.yMax, boundary.Top.Value) -
                                                  Mathf.Max(visibleRange.yMin, boundary.Bottom.Value),
                                                  boundary.Top.Value - boundary.Bottom.Value);
        switch (verticalScrollBar.fillDirection)
        {
          case UIProgressBar.FillDirection.TopToBottom:
            verticalScrollBar.value = 1 - DivideLimited(ScrollPosition.y - boundary.Bottom.Value - visibleRange.height*0.5f, 
                                                        boundary.Top.Value - boundary.Bottom.Value - visibleRange.height);
            break;
          case UIProgressBar.FillDirection.BottomToTop:
            verticalScrollBar.value = DivideLimited(ScrollPosition.y - boundary.Bottom.Value - visibleRange.height*0.5f, 
                                                    boundary.Top.Value - boundary.Bottom.Value - visibleRange.height);
            break;
        }
      }
      UpdateScrollBarVisibility(verticalScrollBar);
    }
    disableScrollBarCallbacks = false;
  }

  // divide するが、 denominator が 0 のときでも 0 除算にならない
  private static float DivideLimited(float numerator, float denominator)
  {
    // A zero span returns 1 for a non-negative numerator and 0 otherwise, so content exactly as
    // wide as the view, centred, gives a bar value of 1.
    if (denominator == 0)
      return numerator >= 0 ? 1 : 0;
    return numerator / denominator;
  }

  // スクロールバーの表示状態を切り替え
  private void UpdateScrollBarVisibility(UIScrollBar scrollBar)
  {
    var alpha = scrollBar.alpha;
    switch (scrollBarShowCondition)
    {
      case ScrollBarShowConditionType.Always :
        if (alpha < 1) scrollBar.alpha = 1;
        break;
      case ScrollBarShowConditionType.OnlyIfNeeded :
        // Hides the bar when it would cover at least 99.9% of its track, meaning the content
        // practically fits.
        if (scrollBar.barSize < ScrollBarHideThreshold)
          scrollBar.alpha = 1;
        else
          scrollBar.alpha = 0;
        break;
    }
  }

  public RectDelegate OnChangeVisibleRange;

  // Update is called once per frame
  void Update ()
  {
    if (uiPanel == null || sheet == null) return;
    var visibleRange = VisibleRange;
    // 可視領域のコンテンツが更新されたか確認
    sheet.UpdateVisibleRange(visibleRange);
    // Raised every frame once the view is initialized, whether or not the range moved.
    if (OnChangeVisibleRange != null)
      OnChangeVisibleRange(visibleRange);
    // 指定位置にスナップしドラッグ位置を修正
    // 可視範囲がコンテンツ領域を超えているとき補正
    // ドラッグ中は行わない
    if (pagingTween == null && !dragging)
    {
      UpdateSpring();
    }
  }

	/// <summary>
	/// AdjustScrollPosition, directional paging and RestrictMomentum all read these flags, so set
	/// them before centring on an item.
	/// </summary>
	public void SetMovements(bool horizontal, bool vertical)
	{
	  horizontalMovement = horizontal;
	  verticalMovement = vertical;
	}

	public UIScrollBar HorizontalScrollBar
	{
	  // Moves the change and drag-finished handlers from the old bar to the new one, so
	  // reassigning never leaves the previous bar driving the view; assigning null detaches the
	  // bar.
	  set
	  {
	    if (horizontalScrollBar != null)
	    {
	      EventDelegate.Remove(horizontalScrollBar.onChange, OnScrollBarChange);
	      horizontalScrollBar.onDragFinished -= OnScrollBarDragFinished;
	    }
	    horizontalScrollBar = value;
	    if (horizontalScrollBar != null)
	    {
	      EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBarChange);
	      horizontalScrollBar.onDragFinished += OnScrollBarDragFinished;
	    }
	  }
	  get { return horizontalScrollBar; }
	}
	
	public UIScrollBar VerticalScrollBar
	{
	  // The same handler swap as HorizontalScrollBar; both bars share OnScrollBarChange.
	  set
	  {
	    if (verticalScrollBar != null) {
	      EventDelegate.Remove(verticalScrollBar.onChange, OnScrollBarChange);
	      verticalScrollBar.onDragFinished -= OnScrollBarDragFinished;
	    }
	    verticalScrollBar = value;
	    if (verticalScrollBar != null) {
	      EventDelegate.Add(verticalScrollBar.onChange, OnScrollBarChange);
	      verticalScrollBar.onDragFinished += OnScrollBarDragFinished;
	    }
	  }
	  get { return verticalScrollBar; }
	}
}
