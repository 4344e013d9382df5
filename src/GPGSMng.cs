using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

//Admob관련 추가
using GoogleMobileAds;
using GoogleMobileAds.Api;


/// <summary>
/// Owns Play Games sign-in, cloud save/load of the text packed by DataBase, AdMob banner and
/// interstitial ads, and achievement posting.
/// </summary>
public class GPGSMng : Singleton<GPGSMng> 
{
	//Admob 관련 배너뷰 및 네이티브뷰
	private BannerView bannerView;
	private NativeExpressAdView nativeExpressAdView;

	//Admob 동영상 광고
	private RewardBasedVideoAd rewardBasedVideo;

	//Admob 전면 광고
	private InterstitialAd interstitialAd;

	//key value of Achievement
	public enum AchievementState
	{
		LOCK,
		UNLOCK
	}
	public delegate void LoadFunc(bool value);
	public LoadFunc loadSuccess;

	public string saveData;

	//When play began, or the last save to the cloud
	private System.DateTime playedSince = System.DateTime.UtcNow;

	public bool GetRewardBasedVideoReady()
	{
		if(this.rewardBasedVideo == null)
		{
			return false;
		}
		else
		{
			return this.rewardBasedVideo.IsLoaded();
		}
	}

	public bool bLogin{get; set;}
	
	//*** This call Start of Main Activity ***
	// GooglePlayGames Init Setting
	// must do GPGS's first function
	public void InitializeGPGS ()
	{
		// Reset here so bLogin is only true after a successful authenticate callback.
		bLogin = false;

		// Initialize the Google Play Game service
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder ().EnableSavedGames ().Build ();

		PlayGamesPlatform.InitializeInstance (config);
		
		PlayGamesPlatform.DebugLogEnabled = false;

		PlayGamesPlatform.Activate ();
	}
	
	//----->
	// this function will called on userInfo widget push
	public void LoginGPGS ()
	{
		// Authenticate user:
		if (!Social.localUser.authenticated)
		{
			// Skipped when already signed in, so the callback and bLogin update only run on a
			// fresh sign-in.
			Social.localUser.Authenticate(LoginCallBackGPGS);
		}
	}
	
	public void LoginCallBackGPGS (bool result, string resultString)
	{
		bLogin = result;
	}
	
	public void LogoutGPGS ()
	{
		if (Social.localUser.authenticated)
		{
			((PlayGamesPlatform)Social.Active).SignOut();
			// Cleared only if a user was signed in; otherwise bLogin is left as is.
			bLogin = false;
		}
	}
	
	//----->
	// display user image see UI test script
	
	public Sprite GetImageGPGS()
	{
		// Null also until the avatar has loaded after sign-in.
		if (Social.localUser.authenticated && Social.localUser.image != null)
		{
			Texture2D tempImg = Social.localUser.image;
			// The pivot at 0.5, 0.5 centres the sprite on the avatar texture.
			return Sprite.Create(tempImg,new Rect(0,0,tempImg.width,tempImg.height),new Vector2(0.5f,0.5f));
		}
		return null;
	}
	
	//--->
	// display user name
	public string GetNameGPGS()
	{
		if (Social.localUser.authenticated)
		{
			return Social.localUser.userName;
		}
		return null;
	}



	//배너뷰 로딩용 리스너
	public void BannerLoadSuccess(object sender, System.EventArgs args)
	{
		bannerView.Show();
	}

	//배너뷰 로딩 실패용 리스너
	public void FailBannerAd(object sender, AdFailedToLoadEventArgs args)
	{
		// Every failed banner load immediately requests again, with no delay or retry limit.
		AdRequest requestMain = new AdRequest.Builder().Build();
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//iOS
			bannerView.LoadAd(requestMain);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			//Android
			bannerView.LoadAd(requestMain);
		}
	}

	//시작시 Admob 광고 활성화
	//유니티에디터, 윈도우에서는 인식하지 않음
	//구매하지 않은 경우에만 광고를 인식토록 함
	public void AdmobStart()
	{
		// Ads are never created once AdOff exists, nor on platforms other than iOS and Android, so
		// bannerView and interstitialAd stay null and the show and hide methods must check for null.
		if(!PlayerPrefs.HasKey("AdOff"))
		{
			if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
			{
				return;
			}
			
			AdRequest request = new AdRequest.Builder().Build();

			//배너광고 출력 초기 세팅
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				bannerView = new BannerView("YOUR_IOS_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				bannerView = new BannerView("YOUR_ANDROID_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
			}
			else
			{
				return;
			}
			// Handlers are attached before LoadAd so the first load result is not missed.
			bannerView.OnAdLoaded  += BannerLoadSuccess;
			bannerView.OnAdFailedToLoad += FailBannerAd;
			bannerView.LoadAd(request);

			if(Application.platform == RuntimePlatform.WindowsPlayer)
			{
				return;
			}
			
			//전면광고 출력을 위한 세팅
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				//iOS
				interstitialAd = new InterstitialAd("YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
			}
			else if(Application.platform == RuntimePlatform.Android)
			{
				//Android
				interstitialAd = new InterstitialAd("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID");
			}

			// Closing an interstitial loads the next one, so one is ready for the following call.
			interstitialAd.OnAdClosed += EventAdClose;
			interstitialAd.OnAdFailedToLoad += FailAd;
			interstitialAd.OnAdLoaded += AdLoadSuccess;
			AdRequest interstitialAdRequest = new AdRequest.Builder().Build();
			interstitialAd.LoadAd(interstitialAdRequest);
		}
	}

	public void NativeAdOn()
	{
		//if article purchase
		bool bAdPurchase = false;

		// bAdPurchase is fixed false, so this only shows or does nothing depending on whether the
		// view exists.
		if(nativeExpressAdView != null && !bAdPurchase)
		{
			nativeExpressAdView.Show();
		}
		else if(bAdPurchase)
		{
			NativeAdOff();
		}
	}

	public void NativeAdOff()
	{
		if(nativeExpressAdView != null)
		{
			nativeExpressAdView.Hide();
		}
	}
	
	public void AdmobOn()
	{
		// Same AdOff presence check as AdmobStart; a purchase made after start hides an existing
		// banner here.
		bool bAdPurchase = PlayerPrefs.HasKey("AdOff");
		
		if(bannerView != null && !bAdPurchase)
		{
			bannerView.Show();
		}
		else if(bAdPurchase)
		{
			AdmobOff();
		}
	}
	
	public void AdmobOff()
	{
		if(bannerView != null)
		{
			bannerView.Hide();
		}
	}

	public void EventAdClose(object sender, System.EventArgs args)
	{
		AdRequest interstitialAdRequest = new AdRequest.Builder().Build();
		interstitialAd.LoadAd(interstitialAdRequest);
	}

	void InterstitialAdReloadStart()
	{
		AdRequest interstitialAdRequest = new AdRequest.Builder().Build();
		interstitialAd.LoadAd(interstitialAdRequest);
	}

	public void FailAd(object sender, AdFailedToLoadEventArgs args)
	{
	}

	public void AdLoadSuccess(object sender, System.EventArgs args)
	{
	}

	//전면광고 출력부분
	public void ShowInterstitialAd()
	{
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			return;
		}

		// Ad removal purchase is stored as the mere presence of the AdOff key; its value is never
		// read.
		if(PlayerPrefs.HasKey("AdOff"))
		{
			return;
		}

		if(interstitialAd == null)
		{
			return;
		}

		// Showing resets DataBase's clear and time counters to zero; when not loaded, a reload is
		// started and no ad shows this time.
		if(interstitialAd.IsLoaded())
		{
			DataBase.GetInstance.adClearCount = 0;
			DataBase.GetInstance.adTimeCount = 0;
			interstitialAd.Show();
		}
		else
		{
			InterstitialAdReloadStart();
		}
	}

	//동영상 광고 보여주기
	public void ShowRewardBasedVideo()
	{
		if(rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
	}

	#region 영상 광고 관련 함수들
	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		
	}

	public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
	{
		
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		
	}
	#endregion

    #region Native 관련 함수들
    public void HandleNativeExpressAdLoaded(object sender, System.EventArgs args)
	{
		
	}

	public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		
	}

	public void HandleNativeExpressAdOpened(object sender, System.EventArgs args)
	{

	}

	public void HandleNativeExpressAdClosed(object sender, System.EventArgs args)
	{
		
	}

	public void HandleNativeExpressAdLeftApplication(object sender, System.EventArgs args)
	{

	}
    #endregion

	#region GPGS서버 데이터 저장관련 함수들
	
	public bool CheckLogin()
	{
		return Social.localUser.authenticated;
	}

	public void SaveToCloud()
	{
		if(!CheckLogin()) return;

		//문자열로 인코딩되어있는 데이터를 클라우드에 저장
		saveData = null;
		saveData = DataBase.GetInstance.GameDataToString();

		// Open the file to which the save would be written.
		// file name must be "GameDB"
		OpenSavedGame("GameDB", true);
	}

	private void OpenSavedGame(string filename, bool bSave)
	{

		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		if(bSave)
		{
			// Both paths open the same file name with the same strategy, so a read and a later
			// write resolve conflicts the same way.
			savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, 
			                                                    ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedToSave);
		}
		else
		{
			savedGameClient.OpenWithAutomaticConflictResolution(filename, DataSource.ReadCacheOrNetwork, 
			                                                    ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedToRead);
		}
	}

	private void OnSavedGameOpenedToSave(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			// The opened save's playtime plus the time played since, so UseLongestPlaytime keeps
			// the newest progress.
			System.DateTime now = System.DateTime.UtcNow;
			SaveGame (game, ConvertStringToByteArray (saveData), game.TotalTimePlayed + (now - playedSince));
			playedSince = now;
		}
	}

	private void SaveGame (GooglePlayGames.BasicApi.SavedGame.ISavedGameMetadata game, byte[] savedData, System.TimeSpan totalPlaytime)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;

		GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate.Builder builder;
		builder = new GooglePlayGames.BasicApi.SavedGame.SavedGameMetadataUpdate.Builder ();
		builder = builder.WithUpdatedPlayedTime (totalPlaytime).WithUpdatedDescription ("Saved game at " + System.DateTime.Now);

		SavedGameMetadataUpdate metadataUpdate = builder.Build();

		savedGameClient.CommitUpdate(game, metadataUpdate, savedData, OnSavedGameWritten);
	}

	private void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
	}
	#endregion
	#region GPGS서버에서 데이터를 불러오는 함수들

	/// <summary>
	/// Loads from cloud.
	/// </summary>
	public bool LoadFromCloud()
	{
		if(!CheckLogin()) return false;

		// file name must be "GameDB"
		OpenSavedGame("GameDB", false);

		// True only means the request was sent; the result arrives later through loadSuccess.
		return true;
	}

	private void OnSavedGameOpenedToRead(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			LoadGameData(game);
		}
		else
		{
			if(loadSuccess != null)
			{
				loadSuccess(false);
			}

			// The callback is cleared after one use, so a caller must set loadSuccess again before
			// each LoadFromCloud.
			loadSuccess = null;
		}
	}

	private void LoadGameData(ISavedGameMetadata game)
	{
		ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
		savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
	}

	private void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] data)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			
			saveData = ConvertByteArrayToString(data);
			// StringToGameData writes every parsed key into PlayerPrefs and saves; keys missing
			// from the cloud text are left as they were locally.
			DataBase.GetInstance.StringToGameData(saveData);

			if(loadSuccess != null)
			{
				loadSuccess(true);
			}

			// Cleared on both outcomes so a stale handler never fires on a later load.
			loadSuccess = null;
		}
		else
		{
			if(loadSuccess != null)
			{
				loadSuccess(false);
			}
			
			loadSuccess = null;
		}
	}
	/// <summary>
	/// Converts the string to byte array.
	/// </summary>
	/// <returns>The string to byte array.</returns>
	/// <param name="str">String.</param>
public byte[] ConvertStringToByteArray(string str)
	{
		return System.Text.UTF8Encoding.UTF8.GetBytes(str);
	}

	/// <summary>
	/// Converts the byte array to string.
	/// </summary>
	/// <returns>The byte array to string.</returns>
	public string ConvertByteArrayToString(byte[] byteArray)
	{
		// Decodes with the platform default encoding while saving encodes UTF-8; the pair only
		// round-trips where both agree, and the packed keys and digits are ASCII.
		return System.Text.Encoding.Default.GetString(byteArray);
	}
	
	#endregion

	#region 구글 플레이 업적상에 업적을 띄우기 위한 함수들
	/// <summary>
	/// Posts the achievement.
	/// </summary>
	/// <param name="key">Key.</param>
	public void PostAchievement(string key)
	{
		if(Application.platform == RuntimePlatform.WindowsPlayer) return;
		if(Application.platform == RuntimePlatform.WindowsEditor) return;
		// A stored 1 marks the achievement as already reported, so it is posted at most once per
		// device after success.
		if(PlayerPrefs.GetInt(key) == 1) return;
		if(Social.localUser.authenticated)
		{	
			Social.ReportProgress(key, 100, (bool success) => {
				// 새로운 목표의 달성을 정상적으로 Post했다면..
				if(success)
				{
					// Set only on success, so a failed report is retried on the next call.
					PlayerPrefs.SetInt(key, 1);
				}
			});
		}
	}
	
	/// <summary>
	/// Shows the achievement panel.
	/// </summary>
	public void ShowAchievementPanel()
	{
		if(Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
	}
	
	
	#endregion

}
