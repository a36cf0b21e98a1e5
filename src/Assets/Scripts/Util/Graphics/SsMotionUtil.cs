/*
 * Extension helpers for SpriteStudio animation objects. Most of them find the first
 * Script_SpriteStudio_Root under a GameObject, then either route user-data key events to named
 * callbacks or pause and resume playback. The SetMaterialTexture overloads swap the texture behind
 * a named material pair on a root or effect root. The asset-dictionary overloads resolve a
 * Texture2D by code and pass it to the Texture2D overloads, which locate the material index by
 * name prefix, replace the texture, restore the material names and hand both materials to
 * ChromaPackUtil. GetNameObjectMap flattens a hierarchy into a name lookup.
 */
using System.Collections.Generic;
using GameKit;
using Library_SpriteStudio;
using Library_SpriteStudio.Data;
using UnityEngine;

public static class SsMotionUtil
{
    public static void SetCallBack(this GameObject baseObject,
        Dictionary<string, System.Action> callbackDictionary)
    {
        if (baseObject == null)
        {
            return;
        }

        var root = baseObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        if (root != null)
        {
            // Assigning FunctionUserData replaces any handler set earlier. The lambda keeps a
            // reference to callbackDictionary, so entries added to it later are still found when
            // keys fire.
            root.FunctionUserData = delegate(Script_SpriteStudio_Root _baseObject, string _partsName, int _animationDataParts, int _animationNo, int _frameNoDecode, int _frameNoKeyData, AttributeUserData _data, bool _fragWayBack)
            {
                var textSplitChars = new char[] {'\r', '\n'};
                // One key's text can name several callbacks, one per line, and they run in text
                // order. A CRLF pair also yields an empty segment, e.g. "a\r\nb" gives "a", "" and
                // "b", and the empty one is looked up like any other name.
                var callbackName = _data.Text.Split(textSplitChars);
                foreach (var name in callbackName)
                {
                    LogUtil.DebugLog("ss callback : " + name);
                    System.Action func;
                    if (name != null && callbackDictionary.TryGetValue(name, out func))
                    {
                        func();
                    }
                }
            };
        }
    }

    public static void Pause(this GameObject baseObject)
    {
        if (baseObject == null)
        {
            return;
        }

        var root = baseObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        // Pausing happens only from the unpaused state, so repeated calls don't re-issue
        // AnimationPause; Restart mirrors this and only unpauses a paused animation.
        if (root != null && !root.AnimationCheckPause())
        {
            root.AnimationPause(true);
        }
    }

    public static void Restart(this GameObject baseObject)
    {
        if (baseObject == null)
        {
            return;
        }

        var root = baseObject.GetComponentInChildren<Script_SpriteStudio_Root>();
        if (root != null && root.AnimationCheckPause())
        {
            root.AnimationPause(false);
        }
    }

    public static Dictionary<string, GameObject> GetNameObjectMap(this GameObject go)
    {
        var map = new Dictionary<string, GameObject>();
        // The list includes go's own Transform. Without an includeInactive argument, inactive
        // children are skipped.
        foreach (var t in go.GetComponentsInChildren<Transform>())
        {
            // Duplicate names keep the first object encountered, so later objects with the same
            // name are unreachable through the map.
            if (map.ContainsKey(t.name))
            {
                continue;
            }
            map.Add(t.name, t.gameObject);
        }
        return map;
    }

    public static void SetMaterialTexture(this Script_SpriteStudio_Root root, string textureName, Dictionary<string, Asset> assetDictionary, string assetCode)
    {
        // A null or unknown code does nothing; otherwise the asset's main Texture2D is passed on,
        // and a null texture stops in the overload.
        if (assetCode != null && assetDictionary.ContainsKey(assetCode))
        {
            var texture = assetDictionary[assetCode].GetMainAsset<Texture2D>();
            SetMaterialTexture(root, textureName, texture);
        }
    }

    public static void SetMaterialTexture(Script_SpriteStudio_Root root, string textureName, Texture2D texture)
    {
        if (root == null || texture == null)
        {
            return;
        }

        if (root.TableMaterial != null)
        {
            int targetTextureIndex = -1;
            var count = root.CountGetTextureTableMaterial();
            // The first index whose ADD material name starts with textureName wins, e.g. "face"
            // matches "face_01" before "face_02". With no match nothing changes.
            for (var i = 0; i < count; i++)
            {
                if (root.MaterialGet(i, KindColorOperation.ADD).name.StartsWith(textureName))
                {
                    targetTextureIndex = i;
                    break;
                }
            }

            if (targetTextureIndex >= 0)
            {
                // Both names are captured before the texture change, and the materials are fetched
                // again afterward and given these names back. This keeps later prefix lookups by
                // name working.
                var nameAdd = root.MaterialGet(targetTextureIndex, KindColorOperation.ADD).name;
                var nameMix = root.MaterialGet(targetTextureIndex, KindColorOperation.MIX).name;
                root.TextureChangeTableMaterial(targetTextureIndex, texture);
                var materialAdd = root.MaterialGet(targetTextureIndex, KindColorOperation.ADD);
                materialAdd.name = nameAdd;
                var materialMix = root.MaterialGet(targetTextureIndex, KindColorOperation.MIX);
                materialMix.name = nameMix;
                ChromaPackUtil.UpdateSpriteStudioShadersIfNeeded(materialAdd, texture);
                ChromaPackUtil.UpdateSpriteStudioShadersIfNeeded(materialMix, texture);
            }
        }
    }

    public static void SetMaterialTexture(Script_SpriteStudio_RootEffect root, string textureName, Dictionary<string, Asset> assetDictionary, string assetCode)
    {
        if (assetCode != null && assetDictionary.ContainsKey(assetCode))
        {
            var texture = assetDictionary[assetCode].GetMainAsset<Texture2D>();
            SetMaterialTexture(root, textureName, texture);
        }
    }

    public static void SetMaterialTexture(Script_SpriteStudio_RootEffect root, string textureName, Texture2D texture)
    {
        if (root == null || texture == null)
        {
            return;
        }

        if (root.TableMaterial != null)
        {
            int targetTextureIndex = -1;
            // Same steps as the root overload, using the effect API: TextureGetCount for the bound
            // and TextureChange with KindColorOperationEffect materials.
            var count = root.TextureGetCount();
            for (var i = 0; i < count; i++)
            {
                if (root.MaterialGet(i, KindColorOperationEffect.ADD).name.StartsWith(textureName))
                {
                    targetTextureIndex = i;
                    break;
                }
            }

            if (targetTextureIndex >= 0)
            {
                var nameAdd = root.MaterialGet(targetTextureIndex, KindColorOperationEffect.ADD).name;
                var nameMix = root.MaterialGet(targetTextureIndex, KindColorOperationEffect.MIX).name;
                root.TextureChange(targetTextureIndex, texture);
                var materialAdd = root.MaterialGet(targetTextureIndex, KindColorOperationEffect.ADD);
                materialAdd.name = nameAdd;
                var materialMix = root.MaterialGet(targetTextureIndex, KindColorOperationEffect.MIX);
                materialMix.name = nameMix;
                ChromaPackUtil.UpdateSpriteStudioShadersIfNeeded(materialAdd, texture);
                ChromaPackUtil.UpdateSpriteStudioShadersIfNeeded(materialMix, texture);
            }
        }
    }
}
