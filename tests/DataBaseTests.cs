/*
 * Checks DataBase after a fresh scene has run its Start: the map catalogue read from Resources in
 * the device language, the device settings and sign-in, progress in PlayerPrefs turned into text
 * and back, and the back button closing one layer per press.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataBaseTests
{
	[Theory]
	[InlineData("en", "Forest", "The last map.")]
	[InlineData("fr", "Forêt", "La dernière carte.")]
	public void StartLoadsTheCatalogueInTheDeviceLanguage(string culture, string forest, string contents)
	{
		// The culture picks the stub's systemLanguage, "fr" giving French, so the same map ids
		// load with French names and contents.
		Scene.Reset(culture);
		PlayerPrefs.SetInt("ReturnMain", 1);
		DataBase dataBase = Scene.Start();

		Assert.Equal(4, dataBase.mapData.Count);
		Assert.False(dataBase.mapData["1001"].bigMap);
		Assert.Equal(forest, dataBase.mapData["2001"].name);
		Assert.Equal(new[] { 2, 4 }, dataBase.mapData["2001"].completeDivision);
		Assert.Empty(dataBase.mapData["2002"].completeDivision);
		Assert.Equal(contents, dataBase.mapData["3001"].content);
		Assert.Equal(new[] { 3, 6 }, dataBase.mapData["3001"].completeDivision);
		Assert.Equal(0, PlayerPrefs.GetInt("ReturnMain"));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.True(GPGSMng.GetInstance.bLogin);
	}

	[Fact]
	public void ProgressComesBackFromItsText()
	{
		Scene.Reset();
		DataBase dataBase = Scene.Start();
		PlayerPrefs.SetInt("1001", 1);
		PlayerPrefs.SetInt("2001_4", 1);
		PlayerPrefs.SetInt("2001_5", 1);
		PlayerPrefs.SetInt("3001_6", 1);
		PlayerPrefs.SetInt("WolfLevel_5", 1);
		PlayerPrefs.SetInt("FirstStart", 7);

		string text = dataBase.GameDataToString();
		dataBase.DataReset();
		Assert.False(PlayerPrefs.HasKey("1001"));
		dataBase.StringToGameData(text);

		Assert.Equal(text, dataBase.GameDataToString());
		Assert.Contains("2001_4,1|", text);
		Assert.Contains("3001_6,1|", text);
		Assert.Contains("FirstStart,7|", text);
		// The keys kept match the completeDivision lists checked in the first test: 2001 has 2 and
		// 4, so 2001_4 is written and 2001_5 is not, and 3001 has 3 and 6, so 3001_6 is written.
		Assert.DoesNotContain("2001_5", text);
		Assert.DoesNotContain("ReturnMain", text);
	}

	[Fact]
	public void NoTextChangesNothing()
	{
		Scene.Reset();
		DataBase dataBase = Scene.Start();
		PlayerPrefs.SetInt("1001", 1);
		string before = dataBase.GameDataToString();

		dataBase.StringToGameData(null);

		Assert.Equal(before, dataBase.GameDataToString());
	}

	[Fact]
	public void BackButtonClosesTheTopmostFirst()
	{
		Scene.Reset();
		DataBase dataBase = Scene.Start();
		List<string> ran = new List<string>();
		dataBase.backButtonClickDelegate = () => ran.Add("back");
		dataBase.popUpDelegate = () => ran.Add("popup");
		dataBase.doublePopUpDelegate = () => ran.Add("double");

		for(int i = 0; i < 4; i++)
		{
			dataBase.BackButtonClickEvent();
		}

		// Four presses give three calls, the topmost layer first, and the fourth press adds
		// nothing.
		Assert.Equal(new[] { "double", "popup", "back" }, ran);
	}
}
