/*
 * Plays story screen effects. Shake and Lighting each begin with EndEffect, which closes the
 * lighting view kept from an earlier Lighting call. Shake adds a shake component to the NGUI
 * camera of every active layer except the one passed in. Lighting creates the lighting prefab
 * under the parent object and keeps its PlainView so a later effect can close it.
 */
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class StoryScreenEffector
{
    public static class StoryScreenEffectKey
    {
        public const string Shake = "shake";
        public const string Lighting = "lighton";

    }

    private GameObject parent;

    private PlainView view;

    public StoryScreenEffector(GameObject parent)
    {
        this.parent = parent;
    }

    public void Shake(GKUILayer interfalcelayer)
    {
        EndEffect ();
        // amount and time are static, so these values are shared by every ShakeOnceFunction; they
        // are set before the components are added.
        ShakeOnceFunction.amount = new Vector3 (20.0f, 20.0f);
        ShakeOnceFunction.time = 0.5f;


        var list = new List<GKUILayer> ();
        list.Add (interfalcelayer);

        List<GKUILayer> activelist = EventUtil.ActiveLayersWithExceptLayers (list);
        foreach (var target in activelist) {
            target.LayerNGUICamera.gameObject.AddComponent<ShakeOnceFunction> ();

        }
    }
    public void Lighting(){
        EndEffect ();
        var prefab = Resources.Load<GameObject>("Story/Effect/Lighting");
        var lighting =GameObjectUtil.CreateGameObject(prefab, parent);
        var lightingComponent = lighting.GetComponent<StoryLighting>();
        view = lighting.GetComponent<PlainView>();

    }

    public void EndEffect()
    { 

        if (view != null)
        {
            view.Close();
        }
    }
}
