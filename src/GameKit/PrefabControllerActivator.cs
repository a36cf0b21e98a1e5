/*
 * Instantiates controller prefabs under the application root and keeps one root controller plus a
 * list of sub controllers. Replace and AddSub both go through Activate, which finds the prefab
 * from the type's static PrefabDirPath and PrefabName, disables the component and waits for
 * OnWillAppear; only then is the controller registered, enabled and sent OnAppear. Each transition
 * captures the generation counter when it starts, so Cancel, by bumping the counter and destroying
 * pending objects, makes late completions discard themselves. A replace destroys the old root and
 * all sub controllers only after the new root has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// ControllerのPrefabを読み込み、GKApplicationのルート上で表示を切り替える
	/// </summary>
	public class PrefabControllerActivator : SingletonGameObject<PrefabControllerActivator>
	{
		[SerializeField]
		[Header("first controller : class name")]
		private string firstControllerName;

		private readonly List<IController> subControllers = new List<IController>();
		private readonly List<GameObject> pendingGameObjects = new List<GameObject>();
		/// <summary>
		/// Incremented only by Cancel; a completion whose captured value differs from this is
		/// treated as cancelled.
		/// </summary>
		private int transitionGeneration;
		private int updateCount;
		private bool isFirstControllerStarted;

		public IController CurrentRootController { get; private set; }

		public event Action OnReplaceCompleted;

		private void Update()
		{
			// AppApplication.Start(Cancelを呼ぶ)が済んでから最初のControllerを開始する
			if (isFirstControllerStarted || ++updateCount < 2)
			{
				return;
			}
			// Set before starting so the first controller is launched once at most; with
			// updateCount the earliest start is the second Update call (first call makes it 1,
			// second makes it 2).
			isFirstControllerStarted = true;
			StartFirstController();
		}

		protected virtual void StartFirstController()
		{
			if (string.IsNullOrEmpty(firstControllerName))
			{
				return;
			}

			// Only failures are reported here; a name that Type.GetType cannot resolve gives null,
			// which LoadPrefab returns as no prefab, so onFailure runs with Failed.
			Replace(Type.GetType(firstControllerName), CreateControllerParameter(), null, (_status, _controller) =>
			{
				Debug.Log("first controller failed: " + firstControllerName + " code=" + (_status != null ? _status.Code : 0));
			});
		}

		public virtual ControllerParameter CreateControllerParameter()
		{
			// Returns null unless a subclass overrides it, so the first controller gets no
			// parameter by default.
			return null;
		}

		public void Replace<T>(ControllerParameter controllerParameter, Action<IControllerTransitionStatus, IController> completion) where T : IController
		{
			// The same callback serves success and failure, so the caller tells them apart by the
			// status code.
			Replace(typeof(T), controllerParameter, completion, completion);
		}

		public void Replace(Type controllerType, ControllerParameter controllerParameter, Action<IControllerTransitionStatus, IController> onSuccess, Action<IControllerTransitionStatus, IController> onFailure)
		{
			Activate(controllerType, controllerParameter, true, onSuccess, onFailure);
		}

		public void AddSub(Type controllerType, ControllerParameter controllerParameter, Action<IControllerTransitionStatus, IController> onSuccess, Action<IControllerTransitionStatus, IController> onFailure)
		{
			Activate(controllerType, controllerParameter, false, onSuccess, onFailure);
		}

		public void Remove(IController controller)
		{
			if (controller == null)
			{
				return;
			}

			// Works for either a sub controller or the root; DestroyController then sends
			// OnDisappear and destroys its GameObject.
			subControllers.Remove(controller);
			if (controller == CurrentRootController)
			{
				CurrentRootController = null;
			}
			DestroyController(controller);
		}

		/// <summary>
		/// 遷移中のControllerを破棄し、その完了通知を無視する
		/// </summary>
		public void Cancel()
		{
			// Only transitions still waiting for OnWillAppear are affected; controllers already
			// registered stay.
			transitionGeneration++;
			foreach (var pending in pendingGameObjects)
			{
				if (pending != null)
				{
					Destroy(pending);
				}
			}
			pendingGameObjects.Clear();
		}

		private void Activate(Type controllerType, ControllerParameter controllerParameter, bool isRoot, Action<IControllerTransitionStatus, IController> onSuccess, Action<IControllerTransitionStatus, IController> onFailure)
		{
			var prefab = LoadPrefab(controllerType);
			if (prefab == null)
			{
				Debug.Log("controller prefab not found: " + controllerType);
				if (onFailure != null)
				{
					onFailure(ControllerTransitionStatus.Failed, null);
				}
				return;
			}

			var instance = (GameObject)Instantiate(prefab);
			instance.name = prefab.name;
			// SharedInstance finds or creates the GKApplication object; local position and scale
			// are reset so the prefab sits at the root origin at unit scale.
			instance.transform.parent = SingletonGameObject<GKApplication>.SharedInstance.RootGameObject.transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;

			// The controller component must be on the prefab's top object, since GetComponent does
			// not search children.
			var controller = instance.GetComponent(controllerType) as IController;
			if (controller == null)
			{
				Destroy(instance);
				if (onFailure != null)
				{
					onFailure(ControllerTransitionStatus.Failed, null);
				}
				return;
			}

			// 表示までStartを呼ばない(バトル画面はStartでOnWillAppearの結果を使う)
			var behaviour = controller as Behaviour;
			behaviour.enabled = false;

			// Tracked so Cancel can destroy the object while OnWillAppear is still in progress.
			pendingGameObjects.Add(instance);
			var generation = transitionGeneration;
			// Guards against the completion being invoked more than once; only the first call does
			// anything.
			var isCompleted = false;

			controller.OnWillAppear(controllerParameter, (_status) =>
			{
				if (isCompleted)
				{
					return;
				}
				isCompleted = true;

				// instance == null also covers a GameObject destroyed elsewhere, through Unity's
				// overloaded null check.
				if (generation != transitionGeneration || instance == null)
				{
					// キャンセル済み
					if (instance != null)
					{
						Destroy(instance);
					}
					return;
				}
				pendingGameObjects.Remove(instance);

				// A null status counts as success; any code other than OK destroys the instance
				// and reports failure.
				if (_status != null && _status.Code != (int)AppStatus.Code.OK)
				{
					Destroy(instance);
					if (onFailure != null)
					{
						onFailure(_status, controller);
					}
					return;
				}

				if (isRoot)
				{
					// The old root is put in front of the copied sub list, so it gets OnDisappear
					// first and the subs follow in the order they were added.
					var oldControllers = new List<IController>(subControllers);
					subControllers.Clear();
					if (CurrentRootController != null)
					{
						oldControllers.Insert(0, CurrentRootController);
					}
					foreach (var oldController in oldControllers)
					{
						DestroyController(oldController);
					}
					CurrentRootController = controller;
				}
				else
				{
					subControllers.Add(controller);
				}

				// 子コントローラは呼び出し側が受け取ってから現れる (OnReadyToPlayStory などを現れる前に渡せる)
				if (!isRoot && onSuccess != null)
				{
					onSuccess(_status ?? ControllerTransitionStatus.Completed, controller);
				}

				behaviour.enabled = true;
				controller.OnAppear();

				// The root reports success only after OnAppear, the reverse of the sub controller
				// order above.
				if (isRoot && onSuccess != null)
				{
					onSuccess(_status ?? ControllerTransitionStatus.Completed, controller);
				}

				// Raised for root replacements only, after onSuccess.
				if (isRoot && OnReplaceCompleted != null)
				{
					OnReplaceCompleted();
				}
			});
		}

		private static void DestroyController(IController controller)
		{
			// A controller that is not a Component is skipped entirely and gets no OnDisappear.
			var component = controller as Component;
			if (component == null)
			{
				return;
			}

			controller.OnDisappear();
			Destroy(component.gameObject);
		}

		private static GameObject LoadPrefab(Type controllerType)
		{
			if (controllerType == null)
			{
				return null;
			}

			var dirPath = ReadStaticString(controllerType, "PrefabDirPath");
			// Example: PrefabDirPath "UI/Home/" and no PrefabName on HomeController gives
			// "UI/Home/HomeController"; an empty directory gives just the name, relative to a
			// Resources folder.
			var prefabName = ReadStaticString(controllerType, "PrefabName") ?? controllerType.Name;
			var path = string.IsNullOrEmpty(dirPath) ? prefabName : dirPath.TrimEnd('/') + "/" + prefabName;

			return Resources.Load<GameObject>(path);
		}

		private static string ReadStaticString(Type type, string propertyName)
		{
			// static new で再宣言されている場合は派生側を優先する
			for (var current = type; current != null; current = current.BaseType)
			{
				// DeclaredOnly with the BaseType walk makes the nearest class that declares the
				// property win; a non-string value reads as null.
				var property = current.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
				if (property != null)
				{
					return property.GetValue(null, null) as string;
				}
			}
			return null;
		}
	}
}
