/*
 * Checks GPGSMng's sign-in, cloud save and load, and achievements against the Play Games stubs,
 * where sign-in succeeds at once and saved games stay in memory. Each test resets the scene and
 * runs DataBase's Start, which leaves the player signed in.
 */
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using Xunit;

public class GPGSMngTests
{
	[Fact]
	public void PlayerSignsInAndOut()
	{
		Scene.Reset();
		Scene.Start();
		GPGSMng gpgs = GPGSMng.GetInstance;

		Assert.True(gpgs.bLogin);
		Assert.True(gpgs.CheckLogin());
		Assert.Equal(Environment.UserName, gpgs.GetNameGPGS());
		Sprite avatar = gpgs.GetImageGPGS();
		Assert.Equal(new Rect(0, 0, 96, 96), avatar.rect);
		Assert.Equal(new Vector2(0.5f, 0.5f), avatar.pivot);
		//Right after sign-in the avatar may not have loaded yet
		typeof(PlayGamesLocalUser).GetProperty("image").SetValue(Social.localUser, null);
		Assert.Null(gpgs.GetImageGPGS());

		gpgs.LogoutGPGS();

		Assert.False(gpgs.bLogin);
		Assert.False(gpgs.CheckLogin());
		Assert.Null(gpgs.GetNameGPGS());
		Assert.Null(gpgs.GetImageGPGS());
	}

	[Fact]
	public void ProgressSavedToTheCloudLoadsBack()
	{
		Scene.Reset();
		DataBase dataBase = Scene.Start();
		GPGSMng gpgs = GPGSMng.GetInstance;
		PlayerPrefs.SetInt("2001_2", 1);
		PlayerPrefs.SetInt("FirstStart", 3);
		//An earlier save, from another session, with two hours played
		ISavedGameClient cloud = PlayGamesPlatform.Instance.SavedGame;
		ISavedGameMetadata saved = null;
		cloud.OpenWithAutomaticConflictResolution("GameDB", DataSource.ReadCacheOrNetwork,
			ConflictResolutionStrategy.UseLongestPlaytime, (status, game) => saved = game);
		cloud.CommitUpdate(saved, new SavedGameMetadataUpdate.Builder().WithUpdatedPlayedTime(TimeSpan.FromHours(2)).Build(),
			new byte[0], (status, game) => {});
		gpgs.SaveToCloud();
		// The time committed is expected to be no less than the two hours already saved and at
		// most a minute more.
		Assert.InRange(saved.TotalTimePlayed, TimeSpan.FromHours(2), TimeSpan.FromHours(2) + TimeSpan.FromMinutes(1));
		dataBase.DataReset();
		List<bool> answers = new List<bool>();
		// loadSuccess is a one-shot callback: it is expected to be called once with true and then
		// cleared to null.
		gpgs.loadSuccess = answers.Add;

		Assert.True(gpgs.LoadFromCloud());

		Assert.Equal(new[] { true }, answers);
		Assert.Null(gpgs.loadSuccess);
		Assert.Equal(1, PlayerPrefs.GetInt("2001_2"));
		Assert.Equal(3, PlayerPrefs.GetInt("FirstStart"));
	}

	[Fact]
	public void SignedOutTheCloudIsLeftAlone()
	{
		Scene.Reset();
		DataBase dataBase = Scene.Start();
		GPGSMng gpgs = GPGSMng.GetInstance;
		gpgs.LogoutGPGS();
		PlayerPrefs.SetInt("1001", 1);

		gpgs.SaveToCloud();
		// Signed out, SaveToCloud writes nothing and LoadFromCloud returns false. After signing in
		// again, the load succeeds yet brings back no 1001, so the earlier save never reached the
		// cloud.
		Assert.False(gpgs.LoadFromCloud());

		gpgs.LoginGPGS();
		dataBase.DataReset();
		Assert.True(gpgs.LoadFromCloud());
		Assert.False(PlayerPrefs.HasKey("1001"));
	}

	[Fact]
	public void AchievementIsKeptOnlyWhenSignedIn()
	{
		Scene.Reset();
		Scene.Start();
		GPGSMng gpgs = GPGSMng.GetInstance;

		gpgs.PostAchievement("first_clear");
		gpgs.LogoutGPGS();
		gpgs.PostAchievement("second_clear");

		// PostAchievement also marks the id in PlayerPrefs, and only while signed in.
		Assert.Equal(1, PlayerPrefs.GetInt("first_clear"));
		Assert.False(PlayerPrefs.HasKey("second_clear"));
	}
}
