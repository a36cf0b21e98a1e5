/*
 * Wraps Google Play Games sign-in, achievements and a single saved-game slot behind static
 * callback methods. Sign-in, achievement and saved-game operations first go through
 * AuthenticateAndroid. That method configures and activates the Play Games platform with saved
 * games enabled, then signs in only when the local user is not already authenticated. Achievement
 * calls are also gated on a connected flag kept in preferences, which defaults to true. Saved-game
 * reads and writes run through the nested SavedGameTask, which opens the named slot and then reads
 * or commits Unicode-encoded text, reporting the status through one completion callback.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GameKit;
using System.Text;
using UnityEngine.SocialPlatforms;

public static class SocialGameServerCommunicator
{
    /// <summary>
    /// Preference key for the connected flag; an unset value reads as true.
    /// </summary>
    static readonly string IsGameCenterAccountConnectedKey = "IsGameCenterAccountConnectedKey";

    /// <summary>
    /// Cast to int for the take-over request.
    /// </summary>
    public enum GameCenterType
    {
        None = 0,
        GameCenter = 1,
        SavedGame = 2,
    }
        
    static Dictionary<string, bool> callbackStatusDictionary = new Dictionary<string, bool> ();

    public static TakeOverByGlobalIdRequest CreateTakeOverByGlobalIdRequest (string globalID)
    {
        // The type is passed as its number, so with SavedGame the request gets 2.
        return new TakeOverByGlobalIdRequest ((int)GetGameCenterType (), globalID);
    }

    public static bool IsGameCenterAccountConnected ()
    {
        return PrefUtil.GetBool (IsGameCenterAccountConnectedKey, true);
    }

    public static void SetGameCenterAccountConnected (bool connected)
    {
        PrefUtil.SetBool (IsGameCenterAccountConnectedKey, connected);
    }

    public static void GetGlobalId (Action<string> completion)
    {
        Authenticate(delegate(bool _success) {
            if (_success) {
                // On success the platform's local user id is passed on; on failure the callback
                // gets null, which callers must handle.
                completion.Invoke(UnityEngine.Social.localUser.id);
            } else {
                completion.Invoke(null);
            }
        });
    }

    public static bool IsAuthenticated ()
    {
        return UnityEngine.Social.localUser.authenticated;
    }

    public static void Authenticate (Action<bool> completion)
    {
        // Delegates to the Play Games path, so the platform is reinitialized on every call.
        AuthenticateAndroid (completion);
    }

    public static void SignOut ()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut ();
    }

    public static GameCenterType GetGameCenterType ()
    {
        // Fixed to SavedGame regardless of device state.
        return GameCenterType.SavedGame;
    }

    public static void ShowAchievementsUI (Action<bool> completion)
    {
        // When the account is marked disconnected, no sign-in is attempted and the callback gets
        // false at once.
        if (IsGameCenterAccountConnected ()) {
            Authenticate ((_result) => {
                if (_result) {
                    UnityEngine.Social.ShowAchievementsUI ();
                    // True means the UI was requested, not that the user saw it.
                    completion.Invoke (true);
                } else {
                    completion.Invoke (false);
                }
            });
        } else {
            completion.Invoke (false);
        }
    }

    public static void SendRevealAchievementToGoole (string achievementID, Action<bool> completion)
    {
        // Progress 0 reveals the achievement without unlocking it; the send helper handles sign-in
        // and the connected flag.
        SendAchievementToGoogle(achievementID, 0f, completion);
    }

    public static void SendUnlockAchievementToGoole (string achievementID, Action<bool> completion)
    {
        // Progress 100 unlocks the achievement.
        SendAchievementToGoogle(achievementID, 100f, completion);
    }

    public static void SendAchievementToGoogle (string achievementID, float value, Action<bool> completion)
    {
        if (IsGameCenterAccountConnected ()) {
            Authenticate ((_result) => {
                if (_result) {
                    // The final result comes from ReportProgress's own callback, so completion
                    // fires once, after the report finishes.
                    UnityEngine.Social.ReportProgress (achievementID, value, (bool _result2) => {
                        completion.Invoke (_result2);
                    });
                } else {
                    completion.Invoke (false);
                }
            });
        } else {
            completion.Invoke (false);
        }
    }

    public static void GetClientIdFromSavedGame (Action<string> completion)
    {
        AuthenticateAndroid (_result => {
            if (_result) {
                var task = new SavedGameTask ();
                task.Read (_readTask =>  {
                    var clientId = _readTask.ReadedValue;
                    // A failed read and an empty stored value both give null, so a cleared slot
                    // reads as having no client id.
                    if (_readTask.IsSuccess && !string.IsNullOrEmpty(clientId)) {
                        completion.Invoke (clientId);
                    } else {
                        completion.Invoke (null);
                    }
                });
            }
            else {
                completion.Invoke (null);
            }
        });
    }

    // Android専用。GooglePlayGamesのSavedGameに対して保存したり取得したりするのでAuthenticateが必要
    static void AuthenticateAndroid (Action<bool> completion)
    {
        // This runs on every call, so the configuration is rebuilt and the platform reactivated
        // before each sign-in check.
        var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
        GooglePlayGames.PlayGamesPlatform.InitializeInstance (config);
        GooglePlayGames.PlayGamesPlatform.Activate ();

        // If the user is already signed in, the sign-in flow is skipped and the callback fires
        // synchronously with true.
        if (UnityEngine.Social.localUser.authenticated) {
            completion.Invoke (true);
        } else {
            UnityEngine.Social.localUser.Authenticate (completion);
        }
    }

    public static void ClearSavedGame (Action<SavedGameRequestStatus> completion)
    {
        AuthenticateAndroid (_result => {
            if (_result) {
                var task = new SavedGameTask ();
                // Clearing writes an empty string, which GetClientIdFromSavedGame then treats as
                // no value.
                task.Write (string.Empty, _writeTask =>  {
                    completion.Invoke(_writeTask.Status);
                });
            }
            else {
                // Sign-in failure is reported as an AuthenticationError status instead of a bool.
                completion.Invoke (SavedGameRequestStatus.AuthenticationError);
            }
        });
    }

    public static void WriteToSavedGame (string clientId, Action<bool> completion)
    {
        AuthenticateAndroid (_result =>  {
            if (_result) {
                var task = new SavedGameTask ();
                task.Write (clientId, _writeTask => {
                    completion.Invoke(_writeTask.IsSuccess);
                });
            }
            else {
                completion.Invoke (false);
            }
        });
    }

    /// <summary>
    /// Holds one operation's outcome. Read and Write store the callback before calling Open,
    /// because Open's failure branch invokes it directly.
    /// </summary>
    class SavedGameTask
    {
        /// <summary>
        /// Set by Open and again by the read or commit callback, so it holds the status of the
        /// latest stage reached.
        /// </summary>
        public SavedGameRequestStatus Status;
        /// <summary>
        /// Decoded text of the slot, or null when no data came back.
        /// </summary>
        public string ReadedValue;
        Action<SavedGameTask> taskCompletion;

        /// <summary>
        /// Name of the single saved-game slot that every task opens.
        /// </summary>
        static readonly string fileName = "Account_v_1_1_10";

        public SavedGameTask ()
        {
        }

        public bool IsSuccess {
            get {
                return Status == SavedGameRequestStatus.Success;
            }
        }

        public void Read (Action<SavedGameTask> completion)
        {
            // Stored first so that Open can report a failed open through the same callback.
            taskCompletion = completion;
            Open (_metaData =>  {
                var savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                savedGameClient.ReadBinaryData (_metaData, (_status, _data) =>  {
                    Status = _status;
                    // Decodes with Encoding.Unicode (UTF-16), the same encoding Write uses; any
                    // other encoding would misread the bytes.
                    ReadedValue = _data != null ? Encoding.Unicode.GetString(_data) : null;
                    LogUtil.DebugLog ("SavedGame Read : " + ReadedValue);
                    taskCompletion.Invoke (this);
                });
            });
        }

        public void Write (string value, Action<SavedGameTask> completion)
        {
            taskCompletion = completion;
            Open (_metaData => {
                var savedGameClient = PlayGamesPlatform.Instance.SavedGame;
                // The description becomes the local time as twelve digits, from year down to
                // minute.
                var updatedMetadata = new SavedGameMetadataUpdate.Builder()
                    .WithUpdatedDescription(DateTime.Now.ToString("yyyyMMddHHmm"))
                    .Build();
                // The whole slot is replaced with the UTF-16 bytes of the value.
                savedGameClient.CommitUpdate(_metaData, updatedMetadata, Encoding.Unicode.GetBytes(value), (_status, _metaData2) => {
                    Status = _status;
                    LogUtil.DebugLog ("SavedGame Write : " + value);
                    taskCompletion.Invoke (this);
                });
            });
        }
            
        void Open (Action<ISavedGameMetadata> completion)
        {
            var savedGameClient = GooglePlayGames.PlayGamesPlatform.Instance.SavedGame;
            // Reads cached data if present, otherwise from the network; on a conflict, the copy
            // with the longest playtime wins.
            savedGameClient.OpenWithAutomaticConflictResolution (fileName, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, (_status, _metaData) => {
                Status = _status;
                if (_status == SavedGameRequestStatus.Success) {
                    completion.Invoke (_metaData);
                } else {
                    // On open failure the data step is skipped and the task completes with the
                    // open status, so IsSuccess is false.
                    taskCompletion.Invoke (this);
                }
            });
        }
    }
}
