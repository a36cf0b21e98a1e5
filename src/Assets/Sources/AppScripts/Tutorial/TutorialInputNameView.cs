/*
 * Tutorial step where the player enters a nickname and a story name. Initialize fills both inputs
 * from the current user. OnClickSubmit validates them and sends two requests one after another
 * through an action chain, with a spinner shown throughout. One ActionCancelErrorHandler is shared
 * by both steps, and each step points its failure action at its own chain completion, so an error
 * moves the chain on.
 */
using UnityEngine;
using System;
using GameKit;

public class TutorialInputNameView : TweenView
{
	public static GameObject Prefab
	{
		get { return (GameObject)Resources.Load("Prefabs/Tutorial/TutorialInputNameView"); }
	}

	[SerializeField]
	protected InputExtentionConsiderWebGL nickNameInput;

	[SerializeField]
	protected InputExtentionConsiderWebGL storyNameInput;

	private Action<TutorialInputNameView> completion;

	public void Initialize(Action<TutorialInputNameView> completion)
	{
		User user = Service<UserService>.SharedInstance.User;
		// A null name becomes an empty string; the story name is passed as it is.
		nickNameInput.Initialize(user.Name ?? string.Empty);
		storyNameInput.Initialize(user.StoryName);

		this.completion = completion;
	}

	public void OnClickSubmit()
	{
		string nickName = TextUtil.ValidateInputName(nickNameInput.InputValue);
		string storyName = TextUtil.ValidateInputName(storyNameInput.InputValue);

		// ネットワーク通信中
		SingletonGameObject<Loading>.SharedInstance.Show();

		var errorHandler = new ActionCancelErrorHandler(this.ParentController());

		var chain = ActionChainManager.Create(gameObject);
		chain.Add((completion) =>
		{
			var request = new UserNameSettingUpdateRequest(nickName);
			this.ParentController().CommunicateServer(request, Loading.LoadingViewType.Normal, (response) =>
			{
				completion();
			},
			errorHandler.SetFailure(completion));
		});

		chain.Add((completion) =>
		{
			// After a handled error the second request is skipped, but the chain still advances to
			// the last step.
			if (errorHandler.IsHandledError)
			{
				completion();
				return;
			}

			var request = new UserStorySettingUpdateRequest(storyName);
			this.ParentController().CommunicateServer(request, Loading.LoadingViewType.Normal, (response) =>
			{
				completion();
			},
			errorHandler.SetFailure(completion));
		});

		chain.Add(() =>
		{
			SingletonGameObject<Loading>.SharedInstance.Hide();
			// The caller's completion runs only when neither request hit a handled error; the
			// spinner is hidden either way.
			if (!errorHandler.IsHandledError)
			{
				this.completion(this);
			}
		});

		chain.Execute();
	}

	private class ActionCancelErrorHandler : AppErrorHandler
	{
		private Action onFailure;

		public ActionCancelErrorHandler(AppPrefabController controller)
			: base(controller)
		{
		}

		/// <summary>
		/// Returns itself so it can be passed inline as the error argument. Each call replaces the
		/// earlier action, so it points at the step now running.
		/// </summary>
		public ActionCancelErrorHandler SetFailure(Action onFailure)
		{
			this.onFailure = onFailure;
			return this;
		}

		protected override void SetDefaultMethods()
		{
			OnNetworkError = OnNetworkErrorCallback;
			OnFailure = OnFailureCallback;
		}

		/// <summary>
		/// Runs the base class's default handling first, then the failure action.
		/// </summary>
		private void OnNetworkErrorCallback(AppStatus.Code appStatusCode)
		{
			OnNetworkErrorDefault(appStatusCode);
			InvokeFailure();
		}

		private void OnFailureCallback(AppStatus.Code appStatusCode)
		{
			OnFailureDefault(appStatusCode);
			InvokeFailure();
		}

		private void InvokeFailure()
		{
			if (onFailure != null)
			{
				onFailure();
			}
		}
	}
}
