/*
 * Hosts a UniWebView inside the on-screen rectangle of the NGUI widget on the same object, and
 * tracks a small load state so that a close requested during a load waits for the load to finish.
 * Awake subscribes to the web view events, and LoadURL sizes the view and starts the load. Close
 * either tears down at once or leaves the teardown to OnLoadComplete or OnWebViewShouldClose. The
 * callback passed to Close runs after teardown, and a failed load also runs whatever callback is
 * already stored.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class BrowserViewModel : MonoBehaviour {

	/// <summary>
	/// Close here is a deferred-close marker, and it is only set when Close is called while
	/// Loading.
	/// </summary>
	private enum State {
		Init,
		Loading,
		Done,
		Close,
	}

	private UniWebView webView;
	private State state = State.Init;
	private Action completion;

	/////////////////////////////////
	// MonoBehaviour
	/////////////////////////////////
	private void Awake() {

		// The web view is fetched from this same game object, and every handler below is bound to
		// it before any load can start.
		webView = ComponentUtil.GetComponent<UniWebView>(gameObject);
		// Set callback functions
		webView.OnReceivedMessage += OnReceivedMessage;
		webView.OnLoadComplete += OnLoadComplete;
		webView.OnWebViewShouldClose += OnWebViewShouldClose;
		webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
	}

	/////////////////////////////////
	// Functions
	/////////////////////////////////
	public void LoadURL(string url) {

		// Insets are measured from each screen edge to the widget. NGUI's worldCorners index 0 is
		// bottom-left and index 2 is top-right, and both are mapped to screen pixels through the
		// widget's anchor camera.
		UIWidget widget = GetComponent<UIWidget>();
		Vector3[] corner = widget.worldCorners;
		Camera cam = widget.anchorCamera;
		Vector3 start = cam.WorldToScreenPoint(corner[0]);
		Vector3 end = cam.WorldToScreenPoint(corner[2]);

		Debug.Log(start);
		Debug.Log(end);


		// Screen y grows upward, so the first value, the gap above the widget, is the screen
		// height minus the top-right y: a height of 1080 and an end.y of 900 give 180. The last
		// value is the gap to the right edge.
		webView.insets = new UniWebViewEdgeInsets(
			(int)(Screen.height - end.y),
			(int)start.x,
			(int)start.y,
			(int)(Screen.width  - end.x)
		);
		// This is set before Load so that a Close arriving during the load is deferred rather than
		// run at once.
		state = State.Loading;

		webView.url = url;
		webView.Load();
	}

	public void Close(Action completion) {
		// The callback is stored even when the close is deferred, and a later Close replaces an
		// earlier callback.
		this.completion = completion;
		if(state == State.Loading) {
			// 読み込み中は、閉じるリクエストを予約する
			state = State.Close;
		}
		else {
			CloseCore();
		}
	}
	/// <summary>
	/// This does nothing once webView is null, so repeated calls neither hide twice nor fire the
	/// completion twice.
	/// </summary>
	private void CloseCore()
	{
		if (webView != null)
		{
			webView.Hide();
			// Handlers are removed before Destroy so that no late event reaches this object.
			webView.OnReceivedMessage -= OnReceivedMessage;
			webView.OnLoadComplete -= OnLoadComplete;
			webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;

			UnityEngine.Object.Destroy(webView);

			webView = null;
			InvokeCompletion();

		}
	}

	private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
	{
	}
	private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		// A close requested during loading is carried out here, so the loaded page is never shown.
		if(state == State.Close) {
			CloseCore();
		}
		else if(success) {
			state = State.Done;
			webView.Show();
		}
		else {
			// After a failed load the view stays alive and the state becomes Done, so a later
			// Close tears it down at once. The callback invoked here is whatever an earlier Close
			// stored, which may be none.
			Debug.Log("Something wrong in webview loading: " + errorMessage);
			state = State.Done;
			InvokeCompletion();
		}
	}
	private bool OnWebViewShouldClose(UniWebView webView)
	{
		// Returning true lets the web view close only when a close is pending; otherwise it stays
		// open.
		if(state == State.Close) {
			CloseCore();
			return true;
		}
		return false;
	}
	private void OnEvalJavaScriptFinished(UniWebView webView, string result)
	{
	}

	/// <summary>
	/// Recomputes the same insets as LoadURL from the widget's current screen rectangle.
	/// </summary>
	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation) {

		UIWidget widget = GetComponent<UIWidget>();
		Vector3[] corner = widget.worldCorners;
		Camera cam = widget.anchorCamera;
		Vector3 start = cam.WorldToScreenPoint(corner[0]);
		Vector3 end = cam.WorldToScreenPoint(corner[2]);

		return new UniWebViewEdgeInsets(
			(int)(Screen.height - end.y),
			(int)start.x,
			(int)start.y,
			(int)(Screen.width  - end.x)
		);


	}
	private void InvokeCompletion() {
		// The completion is optional, so a missing callback is skipped.
		if(completion != null) {
			completion();
		}
	}

}
