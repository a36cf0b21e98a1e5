/*
 * After the base class binds the quiz, sets its image texture from the asset dictionary.
 */
using GameKit;
using UnityEngine;

public class CollaboEventQuizViewModel : CollaboEventQuizViewModelBase
{
    [SerializeField]
    private UITexture image;

    protected override void AfterBindEntityToView()
    {
        image.TrySetTexture(assetDictionary, entity.TextureAssetCode);
    }
}
