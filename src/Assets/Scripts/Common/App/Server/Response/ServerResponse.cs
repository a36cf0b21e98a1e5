/*
 * Base for every parsed server reply. Initialize casts the decoded data to IDictionary and fills
 * the common fields in a fixed order: status and message, then the asset table, the current user
 * and the server time. It then passes the same dictionary to the subclass's AfterInitialize. The
 * user and time are written into shared services, so parsing any reply also updates app-wide
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;


public abstract class ServerResponse
{
	public AppStatus.Code AppStatusCode { get; set; }

	public int AppStatusCodeValue { get; protected set; }

	public string AppMessage { get; set; }

	public string AppControllerName { get; set; }

	public IDictionary<string, object> AppControllerParams { get; set; }

	public Dictionary<string, Asset> AssetDictionary { get; set; }

	public IEnumerable<string> LazyAssetCodes { get; set; }

	/// <summary>
	/// Compares the mapped enum, not the raw AppStatusCodeValue, so success depends on how
	/// ConvertFromAppStatusCodeValue maps the integer.
	/// </summary>
	public bool IsSuccess
	{
		get { return this.AppStatusCode == AppStatus.Code.OK; }
	}

	/// <summary>
	/// The data must be an IDictionary, or each cast throws InvalidCastException. AfterInitialize
	/// runs last, so subclasses can rely on the status fields and AssetDictionary already being
	/// set.
	/// </summary>
	public void Initialize(object data)
	{
		this.SetCommonInfos((IDictionary)data);
		this.SetAssetBundleInfos((IDictionary)data);
		this.SetUserInfo((IDictionary)data);
		this.SetCurrentTime((IDictionary)data);
		this.AfterInitialize((IDictionary)data);
	}

	private void SetCommonInfos(IDictionary dictionary)
	{
		this.AppStatusCodeValue = dictionary.Value<int>(ValueKey.AppStatusCode);
		this.AppStatusCode = AppStatus.ConvertFromAppStatusCodeValue(this.AppStatusCodeValue);
		this.AppMessage = dictionary.Value<string>(ValueKey.AppMessage);

		// The controller name and params are read only when the name key is present; otherwise
		// both keep their prior values, which are null on a new instance.
		if (dictionary.Contains(ValueKey.AppControllerName))
		{
			this.AppControllerName = dictionary.Value<string>(ValueKey.AppControllerName);
			this.AppControllerParams = dictionary.Dictionary<object>(ValueKey.AppControllerParams);
		}
	}

	/// <summary>
	/// The shared user is replaced only when the reply carries one, so a reply without a user
	/// leaves the previous value in place.
	/// </summary>
	private void SetUserInfo(IDictionary dictionary)
	{
		var user = dictionary.ConvertToEntity<User>(ValueKey.User);
		if (user != null)
		{
			Service<UserService>.SharedInstance.User = user;
		}
	}

	private void SetCurrentTime(IDictionary dictionary)
	{
		if (dictionary.Contains(ValueKey.CurrentTime))
		{
			var currentTime = dictionary.Value<System.DateTime>(ValueKey.CurrentTime);
			Service<TimeService>.SharedInstance.CurrentTime = currentTime;
		}
	}

	private void SetAssetBundleInfos(IDictionary dictionary)
	{
		var assets = dictionary.ConvertToEntityList<Asset>(ValueKey.Assets);
		this.AssetDictionary = new Dictionary<string, Asset>();

		// An asset whose code is already present is skipped, so the first asset listed for a code
		// is the one kept.
		foreach (var _asset in assets)
		{
			if (!this.AssetDictionary.IsContains(_asset.Code))
			{
				this.AssetDictionary.Add(_asset.Code, _asset);
			}
		}
	}

	/// <summary>
	/// Returns false both before Initialize has run, when the dictionary is null, and when the
	/// reply listed no assets.
	/// </summary>
	public bool HasAssets()
	{
		return this.AssetDictionary != null && this.AssetDictionary.Count > 0;
	}

	private class ValueKey {
		public static readonly string AppStatusCode = "app_status_code";
		public static readonly string AppMessage = "app_message";
		public static readonly string AppControllerName = "app_controller_name";
		public static readonly string AppControllerParams = "app_controller_params";
		public static readonly string Assets = "assets";
		public static readonly string User = "user";
		public static readonly string CurrentTime = "current_time";
	}

	protected abstract void AfterInitialize(System.Collections.IDictionary data);
}
