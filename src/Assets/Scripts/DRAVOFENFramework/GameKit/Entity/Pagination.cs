/*
 * Page metadata read from four dictionary keys, with the neighbouring page numbers derived on each
 * read from CurrentPage and TotalPages.
 */
using System;
using System.Collections;
using GameKit;

public class Pagination : IEntity {

    #region Property
    public int TotalCount;
    public int TotalPages;
    public int CurrentPage;
    public int PerPage;
    /// <summary>
    /// True from page 2 onward; page 1 and page 0 have no previous page.
    /// </summary>
    public bool HasPrevious {
        get {
            return CurrentPage > 1;
        }
    }
		
    /// <summary>
    /// With CurrentPage 3 and TotalPages 3 this is false; with TotalPages 0 it is false for any
    /// page from 0 up.
    /// </summary>
    public bool HasNext {
        get {
            return CurrentPage < TotalPages;
        }
    }

    /// <summary>
    /// Null on the first page, otherwise one less, e.g. page 3 gives 2.
    /// </summary>
    public Nullable<int> PreviousPage {
        get {
            if (HasPrevious) {
                return CurrentPage - 1;
            } else {
                return null;
            }
        }
    }

    /// <summary>
    /// Null on the last page, otherwise one more, e.g. page 1 of 5 gives 2.
    /// </summary>
    public Nullable<int> NextPage {
        get {
            if (HasNext) {
                return CurrentPage + 1;
            } else {
                return null;
            }
        }
    }
    #endregion

    #region Implement IEntity
    public void Initialize(IDictionary dictionary) {
        TotalCount = dictionary.Value<int>(ValueKey.TotalCount);
        TotalPages = dictionary.Value<int>(ValueKey.TotalPages);
        CurrentPage = dictionary.Value<int>(ValueKey.CurrentPage);
        PerPage = dictionary.Value<int>(ValueKey.PerPage);
    }
    #endregion

    #region Inner classes
    private class ValueKey {
        public static readonly string TotalCount = "total_count";
        public static readonly string TotalPages = "total_pages";
        public static readonly string CurrentPage = "current_page";
        public static readonly string PerPage = "per_page";
    }
    #endregion
}
