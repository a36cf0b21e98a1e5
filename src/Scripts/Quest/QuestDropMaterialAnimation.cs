/*
 * Plays the material drop for a quest day. Each material type with a positive count spawns one
 * QuestDropMaterial at a random character position, which is launched sideways and upward and left
 * to bounce. It then floats up and either flies to a target transform or stays in place before
 * being destroyed. The completion callback runs once per spawned material, after that material
 * finishes, and never when no count is positive.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class QuestDropMaterialAnimation : MonoBehaviour
{
    [SerializeField] private Transform targetTransformMaterial = null;
    [SerializeField] private QuestDropMaterial materialPrefab = null;

    private float floatDelayTime = 0.5f;

    private float floatTime = 0.5f;
    private float floatStopTime = 0.2f;
    private float moveTime = 0.4f;

    private float moveRotation = -360.0f;

    private float floatingHeight = 60f;
    private float floatingHeight2 = 5f;

    private void Awake()
    {
        // This sets the global 2D gravity for every physics body, not only the drops.
        Physics2D.gravity = new Vector2(0,-8f);
    }

    public void PlayDropMotion(int day, List<UnityEngine.Vector3> characterPositions, string materialGroupKey, MaterialsMap materialsMap, List<int> displayMaterialTypeIds, System.Action completion)
    {
        var materialTypeIds = new List<int>();
        foreach (var item in materialsMap.Map)
        {
            if (item.Value > 0)
            {
                materialTypeIds.Add(item.Key);
            }
        }
        if (materialTypeIds.Count > 0)
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Twinkle);
            // The twinkle sound plays once for the whole batch, and the types are shuffled before
            // spawning.
            ListUtil.Shuffle(materialTypeIds);
            foreach (var materialTypeId in materialTypeIds)
            {
                var count = materialsMap[materialTypeId];
                var moveToTargetPosition = true;
                // A material flies to the target only when its type is listed. A null or empty
                // list keeps every drop in place.
                if (ListUtil.IsNullOrEmpty(displayMaterialTypeIds) || displayMaterialTypeIds.IndexOf(materialTypeId) == -1)
                {
                    moveToTargetPosition = false;
                }
                DropPresent(day, characterPositions, materialGroupKey, materialTypeId, count, moveToTargetPosition, completion);
            }
        }
    }

    private void DropPresent(int day, List<UnityEngine.Vector3> characterPositions, string materialGroupKey, int materialTypeId, int count, bool moveToTargetPosition, System.Action completion)
    {
        // Random.Range with ints excludes the upper bound, so any index can be picked, but the
        // list must not be empty.
        var characterPosition = characterPositions[Random.Range(0, characterPositions.Count)];
        DropPresent(day, characterPosition, materialGroupKey, materialTypeId, count, moveToTargetPosition, completion);
    }

    private void DropPresent(int day, Vector3 characterPosition, string materialGroupKey, int materialTypeId, int count, bool moveToTargetPosition, System.Action completion)
    {
        var isLeft = Random.value < 0.5f;
        // The integer ranges exclude the top, so forceX is 20 to 39 and forceY is 50 to 79. isLeft
        // flips the x sign so drops spread to either side.
        float forceX = Random.Range(20, 40);
        float forceY = Random.Range(50, 80);
        // The target is converted into this object's local space to match the drop's
        // localPosition, with z cleared.
        var targetLocalPosition = transform.InverseTransformPoint(targetTransformMaterial.position);
        targetLocalPosition.z = 0.0f;

        var dropPresent = GameObjectUtil.CreateGameObject(this.materialPrefab.gameObject, this.gameObject).GetComponent<QuestDropMaterial>();
        dropPresent.transform.localPosition = characterPosition;
        dropPresent.Count = count;
        dropPresent.Day = day;
        dropPresent.UpdateSprite(materialGroupKey, materialTypeId);
        
        dropPresent.StartDrop(new Vector2(forceX * (isLeft ? -1 : 1), forceY), 0.0f, () =>
        {
            MoveItem(dropPresent, targetLocalPosition, moveToTargetPosition, completion);
        });
    }

    private void MoveItem(QuestDropMaterial present, Vector3 targetLocalPosition, bool moveToTargetLocalPosition, System.Action completion)
    {
        // Steps run in order. First the item floats up 60 over 0.5 seconds after a 0.5 second
        // delay, then 5 more over 0.2 seconds. If moving, it spins -360 while reaching the target
        // in 0.4 seconds. Finally the callback runs and the object is destroyed.
        var ac = GameKit.ActionChainManager.Create(present.gameObject);
        ac.Add(_completion =>
        {
            TweenY.Add(present.gameObject, floatTime, floatingHeight).Delay(floatDelayTime).By().Then(() =>
            {
                TweenY.Add(present.gameObject, floatStopTime, floatingHeight2).By().Then(() =>
                {
                    _completion();
                });
            });
        });
        if (moveToTargetLocalPosition)
        {
            ac.Add(_completion =>
            {
                TweenRZ.Add(present.gameObject, moveTime, moveRotation);
                TweenXYZ.Add(present.gameObject, moveTime, targetLocalPosition).Then(() =>
                {
                    _completion();
                });
            });
        }
        ac.Add(() =>
        {
            if (completion != null)
            {
                completion();
            }
            if (present != null)
            {
                Destroy(present.gameObject);
            }
        });
        ac.Execute();
    }
}
