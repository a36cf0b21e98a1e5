using UnityEngine;

/// <summary>
/// センタリングするスクロールビューのページ表示 (何ページ中の何ページ目か) の基底
/// ページ数を Initialize で受け取り、表示中のページが変わると CurrentIndex が設定される
/// </summary>
public abstract class AbstractPageGuide : MonoBehaviour
{
  private int currentIndex = -1;

  /// <summary>表示中のページ (0 始まり)</summary>
  public int CurrentIndex
  {
    get { return currentIndex; }
    set
    {
      if (currentIndex == value)
      {
        return;
      }
      currentIndex = value;
      OnChangeCurrentIndex(value);
    }
  }

  public void Initialize(int pageCount)
  {
    currentIndex = -1;
    OnInitialize(pageCount);
    CurrentIndex = 0;
  }

  /// <summary>ページ数が決まった時 (ページの印を並べる)</summary>
  protected abstract void OnInitialize(int pageCount);

  /// <summary>表示中のページが変わった時 (印を切り替える)</summary>
  protected abstract void OnChangeCurrentIndex(int index);
}
