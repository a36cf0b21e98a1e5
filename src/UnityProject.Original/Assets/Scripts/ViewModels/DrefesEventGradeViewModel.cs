/*
 * Binds one DrefesEventGrade to three labels and four textures. The id, name and condition go to
 * labels. Background, large logo, small logo and button images are each looked up in the asset
 * dictionary by the entity's asset code.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class DrefesEventGradeViewModel : MonoBehaviour
{
    private Dictionary<string, Asset> assetDictionary;

    private DrefesEventGrade entity;
    public DrefesEventGrade Entity => entity;

    [SerializeField]
    private UILabel id;
    [SerializeField]
    private UILabel name;
    [SerializeField]
    private UILabel condition;
    [SerializeField]
    private UITexture backgroundTexture;
    [SerializeField]
    private UITexture logoLargeTexture;
    [SerializeField]
    private UITexture logoSmallTexture;
    [SerializeField]
    private UITexture buttonTexture;

    /*
     *  INITIALIZATION
     */
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, DrefesEventGrade entity)
    {
        // Kept privately with the entity; unlike the other views there is no subclass hook and no
        // overload without a dictionary.
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        // Entity must be non-null; its properties are read directly.
        UIUtil.TrySetText(id, entity.Id);
        UIUtil.TrySetText(name, entity.Name);
        UIUtil.TrySetText(condition, entity.Condition);
        UIUtil.TrySetTexture(backgroundTexture, assetDictionary, entity.BackgroundAssetCode);
        UIUtil.TrySetTexture(logoLargeTexture, assetDictionary, entity.LogoLargeAssetCode);
        UIUtil.TrySetTexture(logoSmallTexture, assetDictionary, entity.LogoSmallAssetCode);
        UIUtil.TrySetTexture(buttonTexture, assetDictionary, entity.ButtonAssetCode);
    }
}
