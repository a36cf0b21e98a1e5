/*
 * Places a lighting effect prefab, loaded from Resources, under the parent object and later closes
 * it. EndEffect closes whichever view the latest ShowGray stored.
 */
using GameKit;
using UnityEngine;

public class StoryBackgroundEffector
{
    private GameObject parent;

    private PlainView view;

    public static class StoryBackgroundEffectKey
    {
        public const string Gray = "gray";
    }

    public StoryBackgroundEffector(GameObject parent)
    {
        this.parent = parent;
    }

    public void ShowGray()
    {
        var prefab = Resources.Load<GameObject>("Story/Effect/" + "Lighting");
        var lighting = GameObjectUtil.CreateGameObject(prefab, this.parent).GetComponent<StoryLighting>();
        // Only the latest view is kept, so calling ShowGray twice leaves the first instance
        // unreachable from here.
        this.view = lighting.GetComponent<PlainView>();
    }

    public void EndEffect()
    {
        if (this.view != null)
        {
            this.view.Close();
        }
    }
}
