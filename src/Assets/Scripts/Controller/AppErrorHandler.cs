using System;
using GameKit;

/// <summary>
/// Handles a failed response or controller transition: network errors go to OnNetworkError, other failures to OnFailure.
/// By default both show a dialog on the controller.
/// </summary>
public class AppErrorHandler
{
	private AppPrefabController controller;

	public AppErrorHandler(AppPrefabController controller)
	{
		this.controller = controller;
		this.SetDefaultMethods();
	}

	public Action<AppStatus.Code> OnNetworkError { get; set; }

	public Action<AppStatus.Code> OnFailure { get; set; }

	// the status being handled; Message is the server's app_message
	public IControllerTransitionStatus Status { get; private set; }

	// the response being handled; null when handling a transition status
	public ServerResponse Response { get; private set; }

	// true once an error has been passed to OnNetworkError or OnFailure
	public bool IsHandledError { get; private set; }

	public void Handle(ServerResponse response)
	{
		this.Response = response;
		this.Status = new ControllerTransitionStatus((int)response.AppStatusCode, response.AppMessage);
		this.Dispatch(response.AppStatusCode);
	}

	public void Handle(IControllerTransitionStatus status)
	{
		this.Response = null;
		this.Status = status;

		// the controller has already moved elsewhere, or failed after showing why itself
		if (status.Code == (int)ControllerTransitionStatus.ErrorCode.Redirected || status == ControllerTransitionStatus.Failed)
		{
			return;
		}
		this.Dispatch((AppStatus.Code)status.Code);
	}

	protected virtual void SetDefaultMethods()
	{
		this.OnNetworkError = this.OnNetworkErrorDefault;
		this.OnFailure = this.OnFailureDefault;
	}

	protected void OnNetworkErrorDefault(AppStatus.Code code)
	{
		this.ShowDialog(GetErrorMessage(code), null);
	}

	protected void OnFailureDefault(AppStatus.Code code)
	{
		if (this.Status != null && !string.IsNullOrEmpty(this.Status.Message))
		{
			this.ShowDialog(this.Status.Message, AppLocalization.Dictionary.Info);
		}
		else
		{
			this.ShowDialog(AppLocalization.Dictionary.NetworkErrorMessage, null);
		}
	}

	public static string GetErrorMessage(AppStatus.Code code)
	{
		switch (code)
		{
		case AppStatus.Code.RequestTimeOut:
		case AppStatus.Code.AssetBundleTimeOut:
			return AppLocalization.Dictionary.RequestTimeoutErrorMessage;
		case AppStatus.Code.Error:
		case AppStatus.Code.NotFound:
		case AppStatus.Code.ServerError:
		case AppStatus.Code.UnknownError:
			return AppLocalization.Dictionary.ServerErrorMessage;
		default:
			return AppLocalization.Dictionary.NetworkErrorMessage;
		}
	}

	private void Dispatch(AppStatus.Code code)
	{
		switch (code)
		{
		case AppStatus.Code.OK:
		case AppStatus.Code.Canceled:
		case AppStatus.Code.ReplaceController:
			return;
		case AppStatus.Code.NetworkError:
		case AppStatus.Code.RequestTimeOut:
		case AppStatus.Code.AssetBundleTimeOut:
			this.IsHandledError = true;
			if (this.OnNetworkError != null)
			{
				this.OnNetworkError(code);
			}
			return;
		default:
			this.IsHandledError = true;
			if (this.OnFailure != null)
			{
				this.OnFailure(code);
			}
			return;
		}
	}

	private void ShowDialog(string message, string title)
	{
		if (this.controller == null)
		{
			LogUtil.DebugLog("Error without controller: " + message);
			return;
		}
		this.controller.ShowDialogView(message, title);
	}
}
