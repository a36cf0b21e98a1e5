/*
 * Places one speaker telop per entry as children of the layer. Each starts at the reference
 * position, and its X is then set from the entry. A null or empty list creates nothing.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LoginAttentionStorySpeakerTelopsView : PlainView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/LoginAttention/LoginAttentionStorySpeakerTelopsView"); } }

    [SerializeField]
    private LoginAttentionStorySpeakerTelop storyTelopPrefab;
    [SerializeField]
    private Transform storyTelopPosition;

    public void Initialize(List<StorySpeakerTelop> speakerTelops)
    {
        if (speakerTelops.IsNullOrEmpty())
        {
            return;
        }

        foreach(var telop in speakerTelops)
        {
            var obj = GameObjectUtil.CreateGameObject(storyTelopPrefab.gameObject, Layer.gameObject);

            // Y and Z come from storyTelopPosition; LocalPositionAtX is then applied with telop.X.
            obj.transform.localPosition = storyTelopPosition.localPosition;

            obj.LocalPositionAtX(telop.X);

            obj.GetComponent<LoginAttentionStorySpeakerTelop>().Initialize(telop.Speaker);

        }
    }
}
