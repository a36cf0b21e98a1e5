/*
 * Plays the birthday present drop effect. For each present type with a positive count it spawns
 * one present object at a random character position and drops it with a random launch. It then
 * floats the present up, spins it and moves it to the target transform. The completion callback
 * runs once per spawned present as it arrives, and that present is destroyed afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Uween;

public class QuestBirthdayPresentAnimation : MonoBehaviour
{
	#region Fields

	[SerializeField]
	Transform targetTransform;
	[SerializeField]
	QuestDropJewel birthdayPresentTypeBoxSPrefab;
	[SerializeField]
	QuestDropJewel birthdayPresentTypeBoxLPrefab;

	private float floatDelayTime = 0.5f;
	private float floatTime = 0.5f;
	private float floatStopTime = 0.2f;
	private float moveTime = 0.4f;
	private float moveRotation = -360f;
	private float floatingHeight = 60f;
	private float floatingHeight2 = 5f;

	#endregion

	#region Methods

	void Awake()
	{
		// Sets the global 2D gravity, so it affects all 2D physics, not just these presents.
		Physics2D.gravity = new Vector2(0f, -8f);
	}

	public void PlayDropMotion(int day, List<Vector3> characterPositions, BirthdayPresentsCountMap birthdayPresentsCountMap, Action completion)
	{
		var presentTypes = new List<CharacterBirthday.PresentType>();
		// Types are collected in enum order and only when the map holds a count above zero; with
		// none, nothing plays and completion is never called.
		foreach (var type in (CharacterBirthday.PresentType[])Enum.GetValues(typeof(CharacterBirthday.PresentType)))
		{
			if (birthdayPresentsCountMap.ContainsKey(type) && birthdayPresentsCountMap[type] > 0)
			{
				presentTypes.Add(type);
			}
		}
		if (presentTypes.Count > 0)
		{
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Twinkle);

			// プレゼントの種類の順番はランダム
			ListUtil.Shuffle(presentTypes);

			foreach (var presentType in presentTypes)
			{
				var count = birthdayPresentsCountMap[presentType];
				// One object carries the whole count for its type, so completion runs once per
				// type.
				DropBirthdayPresent(day, characterPositions, presentType, count, completion);
			}
		}
	}

	void DropBirthdayPresent(int day, List<Vector3> characterPositions, CharacterBirthday.PresentType presentType, int count, Action completion)
	{
		// characterPositions must hold at least one entry; the int overload excludes the upper
		// bound, so the index is always in range.
		var startPositionIndex = UnityEngine.Random.Range(0, characterPositions.Count);
		var startPosition = characterPositions[startPositionIndex];
		DropBirthdayPresent(day, startPosition, presentType, count, completion);
	}

	void DropBirthdayPresent(int day, Vector3 characterPosition, CharacterBirthday.PresentType presentType, int count, Action completion)
	{
		var sign = UnityEngine.Random.value < 0.5f;
		// Integer ranges exclude the maximum: x speed is 20 to 39 with a random sign, y speed 50
		// to 79.
		var vectorX = UnityEngine.Random.Range(20, 40);
		var vectorY = UnityEngine.Random.Range(50, 80);

		var prefab = birthdayPresentTypeBoxSPrefab;
		if (presentType == CharacterBirthday.PresentType.BOX_L)
		{
			prefab = birthdayPresentTypeBoxLPrefab;
		}
		var dropPresent = GameKit.GameObjectUtil.CreateGameObject(prefab.gameObject, gameObject).GetComponent<QuestDropJewel>();
		dropPresent.transform.localPosition = characterPosition;
		dropPresent.JewelType = Jewel.Type.RedM;
		dropPresent.Count = count;
		dropPresent.Day = day;

		// The target is converted into this object's local space and flattened to z 0 to match the
		// present's local position.
		var targetPosition = transform.InverseTransformPoint(targetTransform.position);
		targetPosition.z = 0;
		dropPresent.StartDrop(new Vector2(vectorX * (sign ? -1 : 1), vectorY), 0f, delegate
		{
			MoveItem(dropPresent, targetPosition, completion);
		});
	}

	void MoveItem(QuestDropJewel birthdayPresent, Vector3 targetLocalPosition, Action completion)
	{
		// Timeline per present: wait 0.5 s, rise 60 relative over 0.5 s, rise 5 more over 0.2 s,
		// then spin -360 degrees over 0.4 s while moving to the target.
		TweenY.Add(birthdayPresent.gameObject, floatTime, floatingHeight).Delay(floatDelayTime).By().Then(delegate
		{
			TweenY.Add(birthdayPresent.gameObject, floatStopTime, floatingHeight2).By().Then(delegate
			{
				TweenRZ.Add(birthdayPresent.gameObject, moveTime, moveRotation);
				TweenXYZ.Add(birthdayPresent.gameObject, moveTime, targetLocalPosition).Then(delegate
						{
							if (completion != null)
							{
								completion();
							}
							if (birthdayPresent != null)
							{
								// ここはDestroyを呼んでも即座には消えない
								Destroy(birthdayPresent.gameObject);
							}
						});
			});
		});
	}

	#endregion
}
