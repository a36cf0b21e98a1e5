// Stand-in for the Google Play Games plugin for Unity's saved-game API (GooglePlayGames.BasicApi.SavedGame).
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SavedGameRequestStatus
    {
        Success = 1,
        TimeoutError = -1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged,
        UseManual,
        UseLastKnownGood,
        UseMostRecentlySaved
    }

    /// <summary>A saved game's description as the service keeps it.</summary>
    public interface ISavedGameMetadata
    {
    }

    /// <summary>Changes to a saved game's description, applied with its data by CommitUpdate.</summary>
    public struct SavedGameMetadataUpdate
    {
        readonly bool descriptionUpdated;
        readonly string newDescription;

        SavedGameMetadataUpdate(Builder builder)
        {
            descriptionUpdated = builder.descriptionUpdated;
            newDescription = builder.newDescription;
        }

        public struct Builder
        {
            internal bool descriptionUpdated;
            internal string newDescription;

            public Builder WithUpdatedDescription(string description)
            {
                descriptionUpdated = true;
                newDescription = description;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate(this);
            }
        }
    }

    /// <summary>Opens, reads and writes saved games.</summary>
    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(
            string filename,
            DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(
            ISavedGameMetadata metadata,
            SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    // The client of a signed-out player: every request fails with AuthenticationError.
    internal sealed class SignedOutSavedGameClient : ISavedGameClient
    {
        public void OpenWithAutomaticConflictResolution(
            string filename,
            DataSource source,
            ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (callback != null)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
            }
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (completedCallback != null)
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, new byte[0]);
            }
        }

        public void CommitUpdate(
            ISavedGameMetadata metadata,
            SavedGameMetadataUpdate updateForMetadata,
            byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (callback != null)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
            }
        }
    }
}
