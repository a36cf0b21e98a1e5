/*
 * Schedules and cancels local notifications for AP and LP reaching their maximum and for
 * management activities finishing, each under its own key. The AP and LP updates cancel the old
 * notice first, then register a new one only when the user reports a real recovery time.
 * OnReceiveUser runs those updates according to the user's settings.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public static class LocalPushConductor
{
	private static class ValueKey
	{
		public const string ApMaxRecoveryPushKey = "ap_max_recovery";
		public const string LpMaxRecoveryPushKey = "lp_max_recovery";

		public const string ManagementFinishPushKeyFormat = "management_finish_{0}";
	}

	public static void UpdateApNotice(User user)
	{
		DateTime apMaxRecoveryAt = user.ComputeApMaxRecoveryAt();
		CancelApNotice();

		// DateTime.MinValue means there is no recovery time, so the cancelled notice stays
		// unregistered.
		if (apMaxRecoveryAt != DateTime.MinValue)
		{
			PushUtil.Register(ValueKey.ApMaxRecoveryPushKey, AppLocalization.Dictionary.APMaxNotificationMessage, apMaxRecoveryAt);
		}
	}

	public static void CancelApNotice()
	{
		PushUtil.Cancel(ValueKey.ApMaxRecoveryPushKey);
	}

	public static void UpdateLpNotice(User user)
	{
		DateTime lpMaxRecoveryAt = user.ComputeLpMaxRecoveryAt();
		CancelLpNotice();

		if (lpMaxRecoveryAt != DateTime.MinValue)
		{
			PushUtil.Register(ValueKey.LpMaxRecoveryPushKey, AppLocalization.Dictionary.LPMaxNotificationMessage, lpMaxRecoveryAt);
		}
	}

	public static void CancelLpNotice()
	{
		PushUtil.Cancel(ValueKey.LpMaxRecoveryPushKey);
	}
    
    public static void UpdateManagementFinishNotice(int managementId, ManagementActivity activity)
	{
		// 設定がオフの場合は、通知を行わないように。
		AppSetting appSetting = new AppSetting();
		if (!appSetting.ManagementFinishPush) return;
		
		// Each management id gets its own key, so activities in different slots do not replace
		// each other. For example, id 3 gives "management_finish_3".
		string notificationKey = string.Format(ValueKey.ManagementFinishPushKeyFormat, managementId);

		// The notice time is TimeService's current time plus the activity's Minute value.
		DateTime managementFinishNotificationDateTime = TimeService.SharedInstance.CurrentTime.AddMinutes(activity.Minute);

		if (managementFinishNotificationDateTime != DateTime.MinValue)
		{
			PushUtil.Register(notificationKey, AppLocalization.Dictionary.ManagementFinishNotificationMessage, managementFinishNotificationDateTime);
		}
	}

	
	public static void OnReceiveUser(User user)
	{
		AppSetting appSetting = new AppSetting();
		if (appSetting.ApMaxPush)
		{
			UpdateApNotice(user);
		}

		if (appSetting.LpMaxPush)
		{
			UpdateLpNotice(user);
		}
	}
}
