/*
 * Plays the stat-jewel reward effect and reports its progress through three callbacks.
 * StartJewelAnimation splits the jewel counts into two groups: large jewels and point jewels. For
 * each large jewel, a prefab instance is spawned at a character position. It is launched with
 * StartDrop, floats upward, then spins and flies to the target for its colour, where it is
 * destroyed and OnFinishDropJewel fires. Point jewels skip the flight: the matching "+N" label
 * slides up and then OnAddPoint fires. OnStartDropJewel fires as each drop or label begins, so a
 * listener can count what is still in flight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using Uween;

public class QuestJewelAnimation : MonoBehaviour {

	[SerializeField] private UILabel vocalPointLabel;
	[SerializeField] private UILabel dancePointLabel;
	[SerializeField] private UILabel perfPointLabel;

	[SerializeField] private Transform vocalTargetTransform;
	[SerializeField] private Transform danceTargetTransform;
	[SerializeField] private Transform perfTargetTransform;

	[SerializeField] private QuestDropJewel redSJewelPrefab;
	[SerializeField] private QuestDropJewel redMJewelPrefab;
	[SerializeField] private QuestDropJewel redLJewelPrefab;

	[SerializeField] private QuestDropJewel blueSJewelPrefab;
	[SerializeField] private QuestDropJewel blueMJewelPrefab;
	[SerializeField] private QuestDropJewel blueLJewelPrefab;

	[SerializeField] private QuestDropJewel yellowSJewelPrefab;
	[SerializeField] private QuestDropJewel yellowMJewelPrefab;
	[SerializeField] private QuestDropJewel yellowLJewelPrefab;

	/// <summary>
	/// These three callbacks are invoked without null checks, so all of them must be assigned
	/// before StartJewelAnimation runs.
	/// </summary>
	public System.Action<Jewel.Type, int> OnAddPoint { get; set; }
	public System.Action<Jewel.Type, int> OnStartDropJewel { get; set; }
	public System.Action<Jewel.Type, int, int> OnFinishDropJewel { get; set; }

	/// <summary>
	/// Each point label starts at minus this offset, 20 units below its local origin, and tweens by
	/// the same amount, so it ends exactly at the origin.
	/// </summary>
	private Vector3 pointLabelAnimationDiff = new Vector3(0f, 20f, 0f);
	private float pointLabelAnimationDuration = 0.2f;

	/// <summary>
	/// These are the phase lengths of MoveItem. After the drop finishes there is a 0.5 s wait, a
	/// 0.5 s rise and a 0.2 s settle, then a 0.4 s spin-and-fly, about 1.6 s in total.
	/// </summary>
	float floatDelayTime = 0.5f;
	float floatTime = 0.5f;
	float floatStopTime = 0.2f;
	float moveTime = 0.4f;
	float moveRotation = -360f;

	float floatingHeight = 60f;
	float floatingHeight2 = 5f;
	/// <summary>
	/// Physics2D.gravity is a global setting, so this changes gravity for every 2D rigidbody in the
	/// running game, not only for these jewels.
	/// </summary>
	void Awake() {
		Physics2D.gravity = new Vector2(0,-8);
	}

	public void Initialize() {

	}

	/// <summary>
	/// Both steps only start tweens and drops and then return immediately; completion is reported
	/// later through the callbacks.
	/// </summary>
	public void StartJewelAnimation(int day, List<Vector3> characterPositions, Dictionary<Jewel.Type, int> jewelCountMap) {
		DropLargeJewels(day, characterPositions, jewelCountMap);
		DropPointJewels(jewelCountMap);
	}

	private void DropLargeJewels(int day, List<Vector3> characterPositions, Dictionary<Jewel.Type, int> jewelCountMap) {

		List<Jewel.Type> jewelTypes = new List<Jewel.Type>();
		// Only types with a positive count in the map take part; missing keys and zero counts are
		// skipped.
		foreach(Jewel.Type type in Jewel.NonPartialJewelTypes) {
			if (jewelCountMap.ContainsKey(type) && jewelCountMap[type] > 0) {
				jewelTypes.Add(type);
			}
		}
		// The jewel sound plays once per call, and only if at least one large jewel type will
		// drop.
		if (jewelTypes.Count > 0) {

			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Jewel);

			// shuffle
			ListUtil.Shuffle(jewelTypes);

            AppSetting appSetting = new AppSetting();
            foreach (Jewel.Type type in jewelTypes) {
                int count = jewelCountMap[type];
                // Under high power saving, each type spawns a single object that carries its whole
                // count, instead of one object per jewel.
                if (appSetting.PowerSaving == AppSetting.PowerSavingState.High)
                {
                    DropLargeJewel(day, characterPositions, type, count);
                }
                else
                {
                    // With fewer jewels than characters, each jewel goes to a random character.
                    // Otherwise the first jewels go to characters in order and the rest go to
                    // random ones. Example: 5 jewels and 3 characters puts jewels 0–2 on
                    // characters 0, 1, 2 and jewels 3–4 on random characters.
                    if (count < characterPositions.Count)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            DropLargeJewel(day, characterPositions, type, 1);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < count; i++)
                        {
                            if(i<characterPositions.Count)
                            {
                                DropLargeJewel(day, characterPositions[i], type, 1);
                            }
                            else
                            {
                                DropLargeJewel(day, characterPositions, type, 1);
                            }
                        }
                    }
                }
			}
		}
	}

	private void DropLargeJewel(int day, List<Vector3> characterPositions, Jewel.Type jewelType, int count) {

        // The integer overload of Random.Range excludes the upper bound, so any index from 0 to
        // Count-1 can be picked. An empty list would make this throw.
        Vector3 characterPosition = characterPositions[UnityEngine.Random.Range(0, characterPositions.Count)];
        DropLargeJewel(day, characterPosition, jewelType, count);

	}

    private void DropLargeJewel(int day, Vector3 characterPosition, Jewel.Type jewelType, int count) {
        
        // Integer Range gives whole numbers, 20–39 sideways and 50–79 upward. The sideways sign is
        // a coin flip, so the launch vector is, for example, (-27, 63) or (27, 63).
        bool isRight = UnityEngine.Random.value < 0.5f;

        float x = UnityEngine.Random.Range(20, 40);
        float y = UnityEngine.Random.Range(50, 80);

        // The instance is parented to this object, so characterPosition and the target are both
        // treated as local coordinates of this transform.
        QuestDropJewel dropJewel = GameObjectUtil.CreateGameObject(GetJewelPrefab(jewelType), gameObject).GetComponent<QuestDropJewel>();
        dropJewel.transform.localPosition = characterPosition;
        dropJewel.JewelType = jewelType;
        dropJewel.Count = count;
        dropJewel.Day = day;

        // The target is looked up only when the drop completes, so it follows the target
        // transforms wherever they are at that moment.
        dropJewel.StartDrop(new Vector2(x * (isRight ? -1 : 1), y), 0f, () =>
        {
            MoveItem(dropJewel, GetTargetLocalPosition(jewelType));
        });

        // This fires at spawn time. The matching OnFinishDropJewel arrives only after the drop and
        // the MoveItem chain, so a listener sees the count as in flight in between.
        OnStartDropJewel(jewelType, count);

    }

    private void MoveItem(QuestDropJewel jewel, Vector3 targetLocalPosition)
    {

        // Each phase starts in the previous tween's completion callback. The two Y tweens use By,
        // which makes them relative rises of 60 and then 5 units. The rotation and the move run
        // together, and only the move's completion triggers FinishMoving.
        TweenY
            .Add(jewel.gameObject, floatTime, floatingHeight)
            .By()
            .Delay(floatDelayTime)
            .Then(() =>
            {
                TweenY
                .Add(jewel.gameObject, floatStopTime, floatingHeight2)
                .By()
                .Then(() =>
                {

                    TweenRZ
                    .Add(jewel.gameObject, moveTime, moveRotation);

                    TweenXYZ
                    .Add(jewel.gameObject, moveTime, targetLocalPosition)
                    .Then(() =>
                    {
                        FinishMoving(jewel);
                    });
                });
            });

    }

	private void FinishMoving(QuestDropJewel jewel) {
        
        // Unity's Destroy takes effect at the end of the frame, so JewelType, Count and Day can
        // still be read right after the call.
        if (jewel != null) {
            Destroy(jewel.gameObject);
            OnFinishDropJewel(jewel.JewelType, jewel.Count, jewel.Day);
        }
	}

    /// <summary>
    /// Each size and colour maps to its own prefab; any other type yields null.
    /// </summary>
    private GameObject GetJewelPrefab(Jewel.Type type) {
        switch (type) {
            case Jewel.Type.RedS:
                return redSJewelPrefab.gameObject;
            case Jewel.Type.RedM:
                return redMJewelPrefab.gameObject;
            case Jewel.Type.RedL:
                return redLJewelPrefab.gameObject;
            case Jewel.Type.BlueS:
                return blueSJewelPrefab.gameObject;
            case Jewel.Type.BlueM:
                return blueMJewelPrefab.gameObject;
            case Jewel.Type.BlueL:
                return blueLJewelPrefab.gameObject;
            case Jewel.Type.YellowS:
                return yellowSJewelPrefab.gameObject;
            case Jewel.Type.YellowM:
                return yellowMJewelPrefab.gameObject;
            case Jewel.Type.YellowL:
                return yellowLJewelPrefab.gameObject;
        }
        return null;
    }

	/// <summary>
	/// Red goes to the dance target, blue to vocal and yellow to performance. Any other type starts
	/// from the world origin.
	/// </summary>
	private Vector3 GetTargetLocalPosition(Jewel.Type type) {

		Vector3 position = Vector3.zero;

		switch (type) {
			case Jewel.Type.RedS:
			case Jewel.Type.RedM:
			case Jewel.Type.RedL:
				position = danceTargetTransform.position;
				break;

			case Jewel.Type.BlueS:
			case Jewel.Type.BlueM:
			case Jewel.Type.BlueL:
                    position = vocalTargetTransform.position;
				break;

			case Jewel.Type.YellowS:
			case Jewel.Type.YellowM:
			case Jewel.Type.YellowL:
                    position = perfTargetTransform.position;
				break;
		}

		// The world position is converted into this object's local space to match the dropped
		// jewels' localPosition. Z is zeroed so the flight stays in the UI plane.
		position = this.transform.InverseTransformPoint(position);
		position.z = 0f;

		return position;
	}
		
    private void DropPointJewels(Dictionary<Jewel.Type, int> jewelCountMap) {
		
		List<Jewel.Type> jewelTypes = new List<Jewel.Type>();
        // OnStartDropJewel fires for each point type as it is found, before any label is shown.
        foreach (Jewel.Type type in Jewel.PartialJewelTypes) {
            if (jewelCountMap.ContainsKey(type) && jewelCountMap[type] > 0) {
				jewelTypes.Add(type);
                OnStartDropJewel(type, jewelCountMap[type]);
            }
		}
		// Shuffling only changes the order in which the label tweens are started.
		ListUtil.Shuffle(jewelTypes);
        ShowPointLabels(jewelTypes, jewelCountMap);
	}

	public void HidePointLabels() {
		vocalPointLabel.gameObject.SetActive(false);
		dancePointLabel.gameObject.SetActive(false);
		perfPointLabel.gameObject.SetActive(false);
	}

    /// <summary>
    /// Each label shows "+count", for example "+12". It is placed 20 units low and slid up over 0.2
    /// s; when the slide ends, OnAddPoint reports the same count.
    /// </summary>
    private void ShowPointLabels(List<Jewel.Type> jewelTypes, Dictionary<Jewel.Type, int> jewelCountMap) {
        foreach (Jewel.Type type in jewelTypes) {
			UILabel label = GetPointLabel(type);
            label.text = string.Format("+{0}", jewelCountMap[type]);
			label.gameObject.SetActive(true);
			label.transform.localPosition = -pointLabelAnimationDiff;

			// A per-iteration copy keeps each completion callback tied to its own jewel type.
			Jewel.Type tmpJewelType = type;
			TweenXYZ
				.Add(label.gameObject, pointLabelAnimationDuration, pointLabelAnimationDiff)
				.By()
				.Then(() => {
					OnAddPoint(tmpJewelType, jewelCountMap[tmpJewelType]);
				});
        }
	}

	/// <summary>
	/// The SS types pick their colour's label; any other type falls back to the vocal label.
	/// </summary>
	private UILabel GetPointLabel(Jewel.Type jewelType) {
		switch (jewelType) {
			case Jewel.Type.BlueSS:
				return vocalPointLabel;

			case Jewel.Type.RedSS:
				return dancePointLabel;

			case Jewel.Type.YellowSS:
				return perfPointLabel;
		}
		return vocalPointLabel;
	}

}
