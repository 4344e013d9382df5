// Stand-in for Google Play Games' saved games: kept in memory by file name for the run, and
// each callback is answered before the call returns.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.SavedGame
{
	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source,
			ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
			byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
	}

	public enum SavedGameRequestStatus
	{
		Success
	}

	public enum ConflictResolutionStrategy
	{
		UseLongestPlaytime
	}

	public struct SavedGameMetadataUpdate
	{
		public TimeSpan UpdatedPlayedTime { get; private set; }
		public string UpdatedDescription { get; private set; }

		public struct Builder
		{
			private TimeSpan playedTime;
			private string description;

			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
			{
				playedTime = newPlayedTime;
				return this;
			}

			public Builder WithUpdatedDescription(string newDescription)
			{
				description = newDescription;
				return this;
			}

			public SavedGameMetadataUpdate Build()
			{
				return new SavedGameMetadataUpdate { UpdatedPlayedTime = playedTime, UpdatedDescription = description };
			}
		}
	}

	public class SavedGameClient : ISavedGameClient
	{
		private readonly Dictionary<string, Game> games = new Dictionary<string, Game>();

		/// <summary>
		/// The source and the conflict strategy are ignored, since one copy is kept per name.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source,
			ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			Game game;
			if(!games.TryGetValue(filename, out game))
			{
				game = new Game { Filename = filename, Data = new byte[0] };
				games.Add(filename, game);
			}
			callback(SavedGameRequestStatus.Success, game);
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata,
			byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			Game game = (Game)metadata;
			game.Data = updatedBinaryData;
			// Play Games keeps any field an update leaves unset, but this stub always writes both:
			// an update built without a played time sets zero, and one without a description sets
			// null.
			game.TotalTimePlayed = updateForMetadata.UpdatedPlayedTime;
			game.Description = updateForMetadata.UpdatedDescription;
			callback(SavedGameRequestStatus.Success, game);
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			completedCallback(SavedGameRequestStatus.Success, ((Game)metadata).Data);
		}

		private class Game : ISavedGameMetadata
		{
			public string Filename { get; set; }
			public string Description { get; set; }
			public TimeSpan TotalTimePlayed { get; set; }
			public byte[] Data;
		}
	}
}
