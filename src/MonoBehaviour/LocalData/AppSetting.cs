/*
 * Keeps user settings (three volumes, a power saving level, screen orientation and five on/off
 * flags) in memory and persists them through GameKit.PrefUtil under fixed string keys. The
 * constructor loads stored values via Restore, with defaults for missing keys; each property
 * setter updates its field and fires the static OnChange delegate, but nothing is written until
 * Store is called. Store writes every field back and then schedules or cancels the AP and LP local
 * notices to match the two push flags, so callers change properties first and call Store
 * afterwards.
 */
using UnityEngine;
using GameKit;

public class AppSetting : ILocalEntity
{
  public delegate void AppSettingDelegate(AppSetting appSetting);

  /// <summary>
  /// Restore and Store use the same key for each field, so renaming a key means earlier saved
  /// values are no longer found and the default is used instead.
  /// </summary>
  private static class ValueKey
  {
    public static readonly string BgmVolume = "bgm_volume";
    public static readonly string SEVolume = "se_volume";
    public static readonly string VoiceVolume = "voice_volume";
    public static readonly string PowerSaving = "power_saving";
    public static readonly string ScreenOrientation = "screen_orientation";
    public static readonly string ApMaxPush = "ap_max_push";
    public static readonly string LpMaxPush = "lp_max_push";
    public static readonly string ManagementFinishPush = "management_finish_push";
    public static readonly string NoCardEventIfCompleted = "no_card_event_if_completed";
    public static readonly string CharaEventAvailableInEventQuest = "chara_event_available_in_event_quest";
  }

  /// <summary>
  /// Stored as its int value under power_saving, so these numbers must stay 0, 1 and 2 for saved
  /// settings to map back to the same level.
  /// </summary>
  public enum PowerSavingState
  {
    Low    = 0,
    Middle = 1,
    High   = 2,
  }

  /// <summary>
  /// Static, so it fires for changes on any AppSetting instance; subscribers receive the instance
  /// that changed.
  /// </summary>
  public static AppSettingDelegate OnChange; //設定が変更された際に呼ばれるdelegate

  float bgmVolume;
  float seVolume;
  float voiceVolume;
  PowerSavingState powerSaving;
  bool apMaxPush;
  bool lpMaxPush;
  bool managementFinishPush;
  /// <summary>
  /// Backs the NoCardEventIfCompleted property and is stored under the no_card_event_if_completed
  /// key despite its different name.
  /// </summary>
  bool questEventOnce;
  bool charaEventAvailableInEventQuest;
  ScreenOrientation screenOrientation;

  public AppSetting()
  {
    Restore();
  }

  /// <summary>
  /// BGMのボリューム
  /// </summary>
  public float BgmVolume
  {
    get { return bgmVolume; }

    set
    {
      bgmVolume = value;
      NotifyChange();
    }
  }

  /// <summary>
  /// SEのボリューム
  /// </summary>
  public float SEVolume
  {
    get { return seVolume; }

    set
    {
      seVolume = value;
      NotifyChange();
    }
  }

  /// <summary>
  /// ボイスのボリューム
  /// </summary>
  public float VoiceVolume
  {
    get { return voiceVolume; }

    set
    {
      voiceVolume = value;
      NotifyChange();
    }
  }

  /// <summary>
  /// 省電力モード
  /// </summary>
  public PowerSavingState PowerSaving
  {
    get { return powerSaving; }

    set
    {
      powerSaving = value;
      NotifyChange();
    }
  }

  /// <summary>
  /// ACTの自然回復の上限に達したときのPushの設定
  /// </summary>
  public bool ApMaxPush
  {
    get { return apMaxPush; }

    set
    {
      apMaxPush = value;
      NotifyChange();
    }
  }

  /// <summary>
  /// LPの自然回復の上限に達したときのPushの設定
  /// </summary>
  public bool LpMaxPush
  {
    get { return lpMaxPush; }

    set
    {
      lpMaxPush = value;
      NotifyChange();
    }
  }

  /// <summary>
  /// プロデュース完了Push通知の設定
  /// </summary>
  public bool ManagementFinishPush
  {
    get { return managementFinishPush; }

    set
    {
      managementFinishPush = value;
      NotifyChange();
    }
  }

  /// <summary>
  /// カード獲得クエストは一度のみ
  /// </summary>
  public bool NoCardEventIfCompleted
  {
    get { return questEventOnce; }

    set
    {
      questEventOnce = value;
      NotifyChange();
    }
  }

  /// <summary>
  /// イベント中の出撃でキャラクターイベントエピソードを出す
  /// </summary>
  public bool CharaEventAvailableInEventQuest
  {
    get { return charaEventAvailableInEventQuest; }

    set
    {
      charaEventAvailableInEventQuest = value;
      NotifyChange();
    }
  }

  public int FrameRate
  {
    // High gives 60, Low gives 20, and anything else, including Middle or an unnamed stored int,
    // gives 40.
    get { return PowerSaving == PowerSavingState.High ? 60 : (PowerSaving == PowerSavingState.Low ? 20 : 40); }
  }

  /// <summary>
  /// 画面の向き
  /// </summary>
  public ScreenOrientation ScreenOrientation
  {
    get { return screenOrientation; }

    set
    {
      screenOrientation = value;
      NotifyChange();
    }
  }

  public bool IsRotation
  {
    get { return ScreenOrientation == ScreenOrientation.AutoRotation; }
  }

  /// <summary>
  /// ローカルストレージから保存されているデータを読み込む
  /// </summary>
  public void Restore()
  {
    // Defaults apply only when a key is missing: volumes 0.5, orientation AutoRotation, power
    // saving Middle, AP, LP and management pushes on, both event flags off.
    bgmVolume = GameKit.PrefUtil.GetFloat(AppSetting.ValueKey.BgmVolume, 0.5f);
    seVolume = GameKit.PrefUtil.GetFloat(AppSetting.ValueKey.SEVolume, 0.5f);
    voiceVolume = GameKit.PrefUtil.GetFloat(AppSetting.ValueKey.VoiceVolume, 0.5f);
    var orientation = GameKit.PrefUtil.GetInt(AppSetting.ValueKey.ScreenOrientation, (int)ScreenOrientation.AutoRotation);
    screenOrientation = EnumUtil<ScreenOrientation>.Parse(orientation);
    var defaultPowerSaving = PowerSavingState.Middle;
    // A plain cast, so any int stored under this key becomes a PowerSavingState even if no member
    // has that value.
    powerSaving = (PowerSavingState)GameKit.PrefUtil.GetInt(AppSetting.ValueKey.PowerSaving, (int)defaultPowerSaving);
    apMaxPush = GameKit.PrefUtil.GetBool(AppSetting.ValueKey.ApMaxPush, true);
    lpMaxPush = GameKit.PrefUtil.GetBool(AppSetting.ValueKey.LpMaxPush, true);
    managementFinishPush = GameKit.PrefUtil.GetBool(AppSetting.ValueKey.ManagementFinishPush, true);
    questEventOnce = GameKit.PrefUtil.GetBool(AppSetting.ValueKey.NoCardEventIfCompleted, false);
    charaEventAvailableInEventQuest = GameKit.PrefUtil.GetBool(AppSetting.ValueKey.CharaEventAvailableInEventQuest, false);
  }

  /// <summary>
  /// ローカルストレージに書きこむ
  /// </summary>
  public void Store()
  {
    // Writes the fields directly rather than through the properties, so Store fires no OnChange.
    GameKit.PrefUtil.SetFloat(AppSetting.ValueKey.BgmVolume, bgmVolume);
    GameKit.PrefUtil.SetFloat(AppSetting.ValueKey.SEVolume, seVolume);
    GameKit.PrefUtil.SetFloat(AppSetting.ValueKey.VoiceVolume, voiceVolume);
    GameKit.PrefUtil.SetInt(AppSetting.ValueKey.ScreenOrientation, (int)screenOrientation);
    GameKit.PrefUtil.SetInt(AppSetting.ValueKey.PowerSaving, (int)powerSaving);
    GameKit.PrefUtil.SetBool(AppSetting.ValueKey.ApMaxPush, apMaxPush);
    GameKit.PrefUtil.SetBool(AppSetting.ValueKey.LpMaxPush, lpMaxPush);
    GameKit.PrefUtil.SetBool(AppSetting.ValueKey.ManagementFinishPush, managementFinishPush);
    GameKit.PrefUtil.SetBool(AppSetting.ValueKey.NoCardEventIfCompleted, questEventOnce);
    GameKit.PrefUtil.SetBool(AppSetting.ValueKey.CharaEventAvailableInEventQuest, charaEventAvailableInEventQuest);

    // Refreshing a notice reads the current user from UserService's shared instance, so Store
    // expects that service to be set up whenever a push flag is on.
    if (apMaxPush == true)
    {
      LocalPushConductor.UpdateApNotice(GameKit.Service<UserService>.SharedInstance.User);
    }
    else
    {
      LocalPushConductor.CancelApNotice();
    }

    if (lpMaxPush == true)
    {
      LocalPushConductor.UpdateLpNotice(GameKit.Service<UserService>.SharedInstance.User);
    }
    else
    {
      LocalPushConductor.CancelLpNotice();
    }
  }

  /// <summary>
  /// Setters call this even when the new value equals the old one, so subscribers may see repeated
  /// calls with no actual change.
  /// </summary>
  private void NotifyChange()
  {
    if (OnChange != null) OnChange(this);
  }
}
