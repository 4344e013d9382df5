// Stand-in for Google Play Games' platform: a local player signs in on this machine, and the
// achievements reached are kept in memory. No Google server is reached.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get; private set; }

		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public ISavedGameClient SavedGame { get; private set; }

		public ILocalUser localUser
		{
			get { return user; }
		}

		/// <summary>
		/// The configuration is ignored here, so the saved-game client exists even without
		/// EnableSavedGames, which Play Games requires before saved games can be used.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			Instance = new PlayGamesPlatform { SavedGame = new SavedGameClient() };
		}

		public static void Activate()
		{
			Social.Active = Instance;
		}

		public void SignOut()
		{
			user.authenticated = false;
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if(user.authenticated)
			{
				achievements[achievementID] = progress;
			}
			callback(user.authenticated);
		}

		//There is no achievements screen here
		public void ShowAchievementsUI()
		{
			foreach(KeyValuePair<string, double> achievement in achievements)
			{
				if(achievement.Value >= 100)
				{
					Debug.Log("Achievement reached: " + achievement.Key);
				}
			}
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }
		public string userName { get; private set; }
		public Texture2D image { get; private set; }

		public void Authenticate(Action<bool, string> callback)
		{
			userName = Environment.UserName;
			image = new Texture2D(96, 96);
			authenticated = true;
			// Sign-in here never fails, and the callback runs before Authenticate returns.
			callback(true, string.Empty);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public Builder EnableSavedGames()
			{
				return this;
			}

			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public enum DataSource
	{
		ReadCacheOrNetwork
	}
}
