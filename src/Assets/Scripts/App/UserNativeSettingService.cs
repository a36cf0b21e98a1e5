using System;
using GameKit;

/// <summary>
/// ユーザーの端末ネイティブ設定情報を提供するサービス.
/// </summary>
/// <remarks>
/// This class is singleton service.
/// </remarks>
public class UserNativeSettingService : Service<UserNativeSettingService>
{
	#region Properties

	/// <summary>
	/// Gets the advertising id.
	/// </summary>
	/// <value>The advertising identifier.</value>
	public string AdvertisingID { get; private set; }

	/// <summary>
	/// Gets the platform id.
	/// </summary>
	/// <value>The platform identifier.</value>
	public string PlatformID { get; private set; }

	#endregion

	#region Public Methods

	/// <summary>
	/// Cached after the first non-null result; a null result is fetched again on the next call.
	/// </summary>
	public void LoadPlatformID()
	{
		// java/kotlin標準のAndroidIDをPlatformIDとして使用
		if (PlatformID != null) return;

		PlatformID = GetAndroidID();
	}

	#endregion

	string GetAndroidID()
	{
		// Each Java proxy is disposed when its using block ends, releasing the JNI reference.
		using (var cls = new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (var obj = cls.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity"))
		using (var resolver = obj.Call<UnityEngine.AndroidJavaObject>("getContentResolver"))
		using (var clsSecure = new UnityEngine.AndroidJavaClass("android.provider.Settings$Secure"))
		{
			// Calls Settings.Secure.getString with the "android_id" key through the current
			// activity's content resolver.
			return clsSecure.CallStatic<string>("getString", resolver, "android_id");
		}

	}

}
