/*
 * Splash screen that switches to TitleController after a fixed wait. It passes along a background
 * texture loaded from a cached asset described by three stored preference strings. An
 * ActionChainManager runs the steps in the order they are added: try to load the texture, wait,
 * then switch. A missing preference, an uncached asset or a null texture still completes the first
 * step, and the title screen then receives a null texture.
 */
using System;
using UnityEngine;
using GameKit;

/// <summary>
/// スプラッシュ
/// </summary>
public class SplashController : AppPrefabController
{
    /// <summary>
    /// タイトル背景素材のキー
    /// </summary>
    public class TitleAssetPrefKey
    {
        /// <summary>
        /// These keys hold the code, path and CRC of the title background, and all three must be
        /// non-empty before a load is tried.
        /// </summary>
        public static readonly string Code = "title_background_asset_code_unity5";
        public static readonly string Path = "title_background_asset_path_unity5";
        public static readonly string CRC  = "title_background_asset_crc_unity5";
    }
    
    #region Override
    public static string PrefabDirPath { get { return "Prefabs/Splash"; } }
    public static string PrefabName    { get { return "SplashController"; } }
    public override bool IsFullScreen  { get { return true; } }
    
    public override void OnWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Completes at once, because nothing is fetched before appearing.
        completion(ControllerTransitionStatus.Completed);
    }
    
    public override void onAppear()
    {
        // Shared by both chain steps: the load step writes it, and the switch step passes it to
        // the title screen.
        Texture2D backgroundTexture = null;
        
        ActionChainManager chain = ActionChainManager.Create(this.gameObject);
        // Every branch in this step calls completion once, so the chain advances whether or not a
        // texture was found.
        chain.Add((Action completion) =>
        {
            Asset asset = new Asset();
            asset.Code = PrefUtil.GetString(SplashController.TitleAssetPrefKey.Code);
            asset.Path = PrefUtil.GetString(SplashController.TitleAssetPrefKey.Path);
            asset.CRC  = PrefUtil.GetString(SplashController.TitleAssetPrefKey.CRC);
            asset.Version = 1;
            if (!string.IsNullOrEmpty(asset.Code) && !string.IsNullOrEmpty(asset.Path) && !string.IsNullOrEmpty(asset.CRC))
            {
                // Only an already cached asset is read here.
                if (asset.IsCached)
                {
                    asset.LazyGetMainAsset<Texture2D>((Texture2D _texture2D) => {
                        if (_texture2D != null)
                        {
                            backgroundTexture = _texture2D;
                            completion();
                        }
                        else
                        {
                            completion();
                        }
                    });
                }
                else
                {
                    completion();
                }
            }
            else
            {
                completion();
            }
        }
        );

        // This one-second wait is added between the load step and the switch step.
        chain.Wait(1.0f);
        chain.Add(() =>
        {
            ControllerParameter controllerParameter = new ControllerParameter
            {
                { TitleController.ParameterKey.BackgroundTexture, backgroundTexture }
            };
            // The title is opened with false and no loading view, carrying backgroundTexture,
            // which may be null.
            AppApplication.SwitchController<TitleController>(controllerParameter, false, Loading.LoadingViewType.None);
        }
        );

        chain.Execute();
    }
    #endregion Override
}
