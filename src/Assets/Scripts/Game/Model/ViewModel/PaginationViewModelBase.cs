/*
 * Shows a Pagination record's TotalCount, TotalPages, CurrentPage and PerPage on four labels.
 * Unlike the other bind methods, label writing lives in a parameterless BindEntityToView that
 * reads the stored entity, and both overloads store first and then call it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PaginationViewModelBase : MonoBehaviour {

    protected Dictionary<string, Asset> assetDictionary;
    protected Pagination entity;


    [SerializeField]
    protected UILabel TotalCount;

    [SerializeField]
    protected UILabel TotalPages;

    [SerializeField]
    protected UILabel CurrentPage;

    [SerializeField]
    protected UILabel PerPage;

    public Pagination Entity { get { return entity; } }

    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Pagination entity) {

        this.assetDictionary = assetDictionary;
        this.entity = entity;

        // This must follow the assignment, because the parameterless overload reads this.entity.
        BindEntityToView();
    }

    public void BindEntityToView(Pagination entity) {
        // Only the entity is replaced here; any dictionary stored by an earlier two-argument bind
        // stays.
        this.entity = entity;
        BindEntityToView();
    }

    /// <summary>
    /// Can be called again to refresh the labels from the stored record; before any entity is
    /// bound, entity is null and entity.TotalCount throws.
    /// </summary>
    public void BindEntityToView() {

        GameKit.UIUtil.TrySetText(this.TotalCount, entity.TotalCount);
        GameKit.UIUtil.TrySetText(this.TotalPages, entity.TotalPages);
        GameKit.UIUtil.TrySetText(this.CurrentPage, entity.CurrentPage);
        GameKit.UIUtil.TrySetText(this.PerPage, entity.PerPage);
        AfterBindEntityToView();
    }

    protected virtual void AfterBindEntityToView() { }
}
