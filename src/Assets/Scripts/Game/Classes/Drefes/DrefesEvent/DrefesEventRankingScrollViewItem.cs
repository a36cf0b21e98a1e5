/*
 * A ranking row that stores a user and the asset dictionary and immediately binds them to its user
 * view model.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrefesEventRankingScrollViewItem : MonoBehaviour
{
    [SerializeField]
    private DrefesEventUserViewModel drefesEventUserViewModel;

    private DrefesEventUser drefesEventUser;

    private Dictionary<string, Asset> assetDictionary;

    public void Initialize(DrefesEventUser drefesEventUser, Dictionary<string, Asset> assetDictionary)
    {
        this.drefesEventUser = drefesEventUser;
        this.assetDictionary = assetDictionary;
        UpdateView();
    }

    private void UpdateView()
    {
        drefesEventUserViewModel.BindEntityToView(assetDictionary, drefesEventUser);
    }
}
