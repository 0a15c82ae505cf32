#define MINIMIZE_SPAM

using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using Persistence;
using Persistence.Utils;
using GameServer;
using Zenmetor.Plugins.AForge.AUIManager;

using GameActions;

using GameEvents; // DailyChallengeList

// analytics
using Zenmetor.ZenmetorAnalytic;
using Zenmetor.MoPub;

using PixelUnit = Zenmetor.Plugins.AMiscUtils.PixelUnit;
using ProductData = Zenmetor.IAP.ProductData;

using Frankenstein.Event;
using Frankenstein.Event.Arguments;
using Slot;

#if UNITY_IPHONE
using Zenmetor.Plugins.OpenUDID;
#endif // UNITY_IPHONE

using Zenmetor.SoundManager;
using Zenmetor.Localization;

using Zenmetor.Plugins.AStats;
using Zenmetor.AsyncOperations.Coroutines;

using ClubFramework;
using System.Xml;
using Frankenstein.Core;

using Zenmetor.Plugins.AAds.Fyber;
using Zenmetor.Plugins.AUi;
using System.Linq;
using Zenmetor.IAP;
using Zenmetor.Plugins.AMiscUtils.Json;

public class AppManager : MonoBehaviour, ICoroutineStarter
{
	const float BACKGROUND_DURATION_TO_RESTART = 30 * 60; // twice the moPub placement refresh time(15min)
	
    public static AppManager Instance;

    public StoreManager StoreManager { get; set; }
    public RewardsManager RewardsManager { get; set; }

    [NonSerializedAttribute] public GameData ActiveGame;
    [NonSerializedAttribute] public Configuration Configuration;
    [NonSerializedAttribute] public PlayerDataList PlayerDataList;

    [NonSerializedAttribute] public string[] BadWords;
    [NonSerializedAttribute] public string[] NicknameFirstWords;
    [NonSerializedAttribute] public string[] NicknameSecondWords;
	
    [NonSerializedAttribute] public UserData UserData;
    [NonSerializedAttribute] public GameStatus GameStatus;

    [NonSerializedAttribute] public DailyChallengeList DailyChallengeList;

    public bool AllowRestart { get; set; }
    public int GameplayBackgroundCounter { get; set; } // counter to restart de game.  Set to 1 every time an app is putted to background if the current level is gamplay.
    public IZenmetorAnalytic Analytics { get { return _analytics; } }
	// the AssetBundles per-build tag
	public string AssetBundlesTag { get { return AssetBundles.AssetBundleManager.buildTag; } }
	
    Zenmetor.Geolocation.Locator _locator;

    bool zenmetorAnalyticsInitialized = false;
    IZenmetorAnalytic _analytics;

    bool helpshiftInitialized = false;
    bool mopubInitialized = false;

    public IMoPub MoPub;

    public LoadConfigs LoadConfigs;
    public PlayerOutfitManager OutfitManager;

    public GameSoundManager GameSoundManager;
    bool soundManagerInitialized = false;
	private float startTime;
	private float backgroundTime = 0f;
	private DateTime backgroundDateTime;

    private static IIAP _iap;

    public UIFont RegularFont;
    public UIFont BoldFont;

    private int awardedCount;

    private IMoPubInterstitialPrefetch mopubInterstitial;
    private bool prefetchInProgress;
	
    void Awake()
    {
        if (Instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
			startTime = Time.realtimeSinceStartup;
            Instance = this;
            CustomAndroidUtils.Init();
            Input.multiTouchEnabled = false;
            StoreManager = new StoreManager();
            RewardsManager = new RewardsManager();
            Strings.Locale = "en";
            Application.targetFrameRate = 60;
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    public System.Collections.IEnumerator CheckGameStatus(System.Action callback)
    {
        string url = Config.GameStatusURL;
        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            using (MemoryStream stream = new MemoryStream(www.bytes, false))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(GameStatus));
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.XmlResolver = null;

                try
                {
                    using (XmlReader reader = XmlReader.Create(stream, readerSettings))
                    {
                        GameStatus = serializer.Deserialize(reader) as GameStatus;
                    }
                    GameServerManager.Instance.Initialize(GameStatus.EndpointUrl);
                }
                catch (Exception e)
                {
                    if (Debug.isDebugBuild)
                    {
                        Debug.Log(e.StackTrace);
                    }

                    GameStatus = new GameStatus();
                    GameStatus.ErrorCode = 2; // must be an error code that doesn't exist in server
                    GameStatus.ErrorDescription = "An error occured while trying to read Game Status.";
                }
                finally
                {
                    stream.Close();
                }
            }
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Debug.LogError("Failed to load game status from " + url + " : " + www.error);
            }
            GameStatus = new GameStatus();
            GameStatus.ErrorCode = 2; // must be an error code that doesn't exist in server
            GameStatus.ErrorDescription = www.error;
        }

        if (callback != null)
        {
            callback();
        }
    }
    IEnumerator Start()
    {
        yield return null;
        InvokeRepeating("ComputeAndSetNotifications", 15.0f, 5f);
    }

    void Update()
    {
		backgroundTime = Time.realtimeSinceStartup;
		
		if (GameSoundManager != null)
		{
			GameSoundManager.Update();
		}
		
        if (ShellManager.Instance != null)
        {
            IAPManager.StartProcessing();
        }
		
		if (IsItTimeToPrefetch() && !prefetchInProgress && ShellManager.Instance != null)
		{
  			PrefetchNext();
		}

        if (CustomAndroidUtils.Instance != null)
        {
            CustomAndroidUtils.Instance.HandleUpdates();
        }
    }

    public void Reboot()
    {
        //--this gets called on all server exceptions       
        if (GameplayManager.Instance != null)
            GameplayManager.Instance.Stop();

        GameplayBackgroundCounter = 0;
        startTime = Time.realtimeSinceStartup;
        lastInterstitialTime = -20000;
        lastPrefetchTime = -20000;

        AssetBundles.AssetBundleManager.AssetBundleManagerReset();

        Boot.softReboot = true;
        Application.LoadLevel("Boot");
    }

    //Init methods are called from Boot
    public IEnumerator InitializeIAP()
    {
        AIAP_Wrapper.Init();
        _iap = AIAP_Wrapper.Instance;
        IAPManager.Initialize();
        yield return null;
    }

    public IEnumerator InitPushNotifications()
    {
        PushNotifications.Register();
        yield return null;
    }

    /// <summary>
    /// Calculates the notification badge.  Gets called every 5 seconds.  We can't have it running any faster than that since it's an unregistered callback.
    /// There is no alternative mechanism to execute the function between ticks, so the initial wait should not be longer than the reprate time.
    /// </summary>
    public void ComputeAndSetNotifications()
    {
        if (UserData != null && UserData.GameList != null)
        {
            int yourTurnGamesCount = UserData.GameList.GetYourTurnGamesCount();
            if (yourTurnGamesCount > 0)
            {
                PushNotifications.SetBadge(yourTurnGamesCount);
            }
            else
            {
                PushNotifications.SetBadge();
            }
        }
        else
        {
            PushNotifications.SetBadge();
        }
    }

    public IEnumerator InitOutfitManager()
    {
        yield return StartCoroutine(OutfitManager.Init());
    }

    public void InitClubs()
    {
        Club.MinProgressionRankToAccessClubs = Instance.Configuration.ClubManagementConfig.minProgressionRankToAccessClubs;
        Club.OverallMemberLimit = Instance.Configuration.ClubManagementConfig.overallMemberLimit;
        Club.DefaultJoinMemberRole = Instance.Configuration.ClubManagementConfig.defaultJoinMemberRole;
        Club.GMActions = Instance.Configuration.ClubManagementConfig.GetRoleActions(MemberRole.GM);
        Club.AssistantGMActions = Instance.Configuration.ClubManagementConfig.GetRoleActions(MemberRole.AssistantGM);
        Club.MemberActions = Instance.Configuration.ClubManagementConfig.GetRoleActions(MemberRole.Member);
    }

    public IEnumerator InitSoundManager()
    {
        QualityManager.SetupQualityCategoryForCurrentDevice();
        if (Debug.isDebugBuild)
        {
            Debug.Log(QualityManager.DebugString());
        }

        if (!soundManagerInitialized)
        {
            Zenmetor.SoundManager.SoundManager.Init();
            soundManagerInitialized = true;
        }

        UpdateSoundStatus();

        yield return null;
    }

    public void UpdateFacebookName()
    {
        // on android there is no facebook
        if (Session.GetSessionType() == GameServer.SessionType.FACEBOOK)
        {
            GameActions.FacebookActions.UpdateGameWithMyFacebookName(this.UserData);
        }
    }


    bool sdkInitialized = false;
    bool videoAdsInitialized = false;

    public IEnumerator InitSDKs()
    {
        if (!sdkInitialized)
        {
            Zenmetor.Plugins.AStats.Adjust.Init();
            InitChartBoost();
            sdkInitialized = true;
            yield return null;
        }

        if (UserData != null && !helpshiftInitialized)
        {
            Zenmetor.HelpShift.Init("YOUR_HELPSHIFT_API_KEY", "support.example", "YOUR_HELPSHIFT_APP_ID");
			Zenmetor.HelpShift.SetUserIdentifier (UserData.ID);
            helpshiftInitialized = true;
            yield return null;
        }

        if (Configuration != null && !Configuration.MiscAppConfig.ZenmetorAnalyticsDisabled)
        {
            if (!zenmetorAnalyticsInitialized)
            {
				//Initializing Kontagent to be able to send Impressions Messages that have to be sent before authenticating
				KontagentProperties props = new KontagentProperties ();
				props.DeviceTier = AndroidQualitySettings.Quality.Tier;
				props.DeviceTierFallback = AndroidQualitySettings.Quality.Fallback;
				props.UserId = Instance.UserData == null ? null : Instance.UserData.ID;
				Kontagent.Init (props);

				_analytics = new ZenmetorAnalyticAndroid();

                zenmetorAnalyticsInitialized = true;
                yield return null;
            }
        }
		
		CustomAndroidUtils.Instance.InitWrappers();
    }


    private void OnAnalyticsInitialized(IZenmetorAnalytic analytics, System.Exception exception)
    {
        _analytics = analytics;

        // geolocation
        _locator = new Zenmetor.Geolocation.Locator("http://geo.example/geoservice/v1/location");
        _locator.Start();
        zenmetorAnalyticsInitialized = true;
    }

    #region Deep Linking
    public bool SetupDeepLinking(string uri)
    {
        if (uri != null)
        {
            Debug.Log("SetupDeepLinking Callback | result.Text: " + uri);
            string[] link = uri.Split(new string[]{"://"}, StringSplitOptions.None);

            if (link != null)
            {
                if (this.Configuration != null)
                {
                    if (link[0] == "fbYOUR_FACEBOOK_APP_ID")
                    {
                        string nextState = link[1];

                        ShellManager.Instance.CloseOpenedDialog(true);
                        IAPPopupsManager.Instance.CloseOpenedDialog(true);

                        if (nextState == this.Configuration.DeepLinkingData.DraftPicks)
                        {
                            ShellManager.Instance.DraftPicksPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.FreeAgents)
                        {
                            ShellManager.Instance.FreeAgentsPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.FranchisePlayers)
                        {
                            ShellManager.Instance.FranchisePressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.StoreUpgrades)
                        {
                            ShellManager.Instance.StoreUpgradesPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.StoreUniforms)
                        {
                            ShellManager.Instance.StoreUniformsPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Boosts)
                        {
                            ShellManager.Instance.ConsumablesPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.ThreePlayerPacks)
                        {
                            ShellManager.Instance.StoreThreePlayerPacksPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Events)
                        {
                            ShellManager.Instance.CompetePressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Leagues)
                        {
                            ShellManager.Instance.CompeteLeaguesPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Tournaments)
                        {
                            ShellManager.Instance.CompeteTournamentsPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Settings)
                        {
                            ShellManager.Instance.SettingsPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Gameplan)
                        {
                            ShellManager.Instance.TeamCustomizePressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Clubs)
                        {
                            ShellManager.Instance.ClubsPressed(true);
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.ClubEvent)
                        {
                            ShellManager.Instance.ClubEventsPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.TradingBlock)
                        {
                            ShellManager.Instance.TradesPressed(true);
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.MysteryBox)
                        {
                            ShellManager.Instance.MysteryBoxesPressed(true, true);
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Stadiums)
                        {
                            ShellManager.Instance.StadiumInvestmentPressed();
                        }
                        else if (nextState == this.Configuration.DeepLinkingData.Endorsements)
                        {
                            ShellManager.Instance.EndorsementInvestmentPressed();
                        }
                    }
                }
            }
        }
        else
        {
            ADebug.LogError("JAM - AAds_Wrapper:OnDeepLinkReceived() - URI is null!");
            return false;
        }

        return true;
    }
    #endregion Deep Linking

    public void InitVideoAds()
    {
        if (videoAdsInitialized)
        {
            return;
        }

        videoAdsInitialized = true;

        AdColony.OnVideoStarted += OnVideoAdStarted;
        AdColony.OnVideoFinished += OnAdColonyAdFinished;
        AdColony.OnV4VCResult += OnV4VCAdFinished;

        Zenmetor.Fyber.Init("YOUR_FYBER_APP_ID", UserData.ID, "YOUR_FYBER_SECURITY_TOKEN", true);
        Zenmetor.Fyber.onOfferwallClosed += OnFyberOfferwallClosed;
    }

    void InitChartBoost()
    {
    }

    public static void PlayHavenContentRequest(string non_spender, string spender)
    {
        string placement = (Instance.UserData.HasMonetizedCount != 0) ? spender : non_spender;
        if (!string.IsNullOrEmpty(placement))
        {
            AAds_Wrapper.Instance.ShowPlacementAd(placement);
        }
    }

    public void TryAgainLaterAction()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("Try Again Pressed");
        }
    }

    public void UpdateSoundStatus()
    {
        if (!PlayerPrefs.HasKey("sound")) // Init first time
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        if (PlayerPrefs.GetInt("sound") == 1)
        {
            SoundManager.Instance.VolumeSounds = 1.0f;
            SoundManager.Instance.VolumeMusic = 1.0f;
        }
        else
        {
            SoundManager.Instance.VolumeSounds = 0.0f;
            SoundManager.Instance.VolumeMusic = 0.0f;
        }
    }

	
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus == false) 
		{
			if (GameplayManager.Instance != null || (!string.IsNullOrEmpty(Loading.GetSceneToLoad())
			    && Loading.GetSceneToLoad().Equals("Gameplay")))
				GameplayBackgroundCounter += 1;
			
            float elapsedTime;
            float elapsedRealTime;
            DateTime dtNow = DateTime.UtcNow;
            TimeSpan elapsedDateTime = dtNow.Subtract(backgroundDateTime);
            elapsedTime = (float)elapsedDateTime.TotalSeconds;
			elapsedRealTime = Time.realtimeSinceStartup - backgroundTime;
			
			if (AllowRestart)
			{
                //NOTE: We want to reboot the game if our background time is invalid or doesn't match up with the system time.
                // Additionaly, reboot if the player is playing in gameplay by checking the gameplay background counter.
                // Rebooting the game will reset the app as if it just started, which is better at reseeding random and preventing user string by killing the game.
                if (GameplayBackgroundCounter >= 2 ||
                    elapsedRealTime > BACKGROUND_DURATION_TO_RESTART ||
                    elapsedTime > BACKGROUND_DURATION_TO_RESTART ||
                    Mathf.Abs(elapsedRealTime - elapsedTime) > (2 * 60.0f) //If time between datetime and boot is too large, then something is wrong.
                    )
				{
					this.Reboot();
					return;
				}
			}
			
			if (CustomAndroidUtils.Instance.HasReachedMainMenu)
			{
                if (CustomAndroidUtils.Instance != null)
                {
                    CustomAndroidUtils.Instance.SendQueries();
                }

                if (AAds_Wrapper.Instance != null && AAds_Wrapper.Instance.OfferWall)
                {
                    ADebug.Log("returned from offerwall, checking for rewards");

                    AAds_Wrapper.Instance.OfferWall = false;

                    PlayHavenContentRequest("offerwall_closed", "offerwall_closed");
                    AllowRestart = true;
                    StartCoroutine(CheckIfThereWasAReward());
                }
                else if (AIAP_Wrapper.Instance != null && AIAP_Wrapper.Instance.mProcessing)
                {
                    ADebug.Log("returned from iap, checking for rewards");
                    AIAP_Wrapper.Instance.mProcessing = false;
                }
                else
                {
                    ADebug.Log("app resume. checking for rewards");
                    StartCoroutine(CheckIfThereWasAReward());
                }
            }

            ANotificationManager.ClearScheduledNotifications();
            ANotificationManager.ClearActiveNotifications();
        }
		else
		{
			backgroundTime = Time.realtimeSinceStartup;
			backgroundDateTime = DateTime.UtcNow;
			
			if (Debug.isDebugBuild)
			{
				Debug.Log("PAUSE BACKGROUND TIME " + backgroundTime + " ALLOW RESTART " + AllowRestart);
			}
		}
	}

	public void IAPStartTransaction (string productID)
	{
		_iap.StartTransaction(productID, 1, Instance.UserData.ID);
	}

	private void PlayHavenPurchaseInitiated(string productId)
	{
		IAPManager.StartVGPTransaction (productId);
	}

    public void OnVideoReward(uint amount)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("OnVideoReward");
        }

        if (this.CurrentPlayingVideoCallback != null || this.CurrentPlayingVideoType != VideoRewardType.None)
        {
            return;
        }

        UserActions.RefreshCurrencies(() =>
                                          {
                                              GameAnalytics.ReportVideoAdEvent(ERewardedVideoAdEvent.FINISH);
                                              GameAnalytics.ReportVideoAdRewardEarned(Zenmetor.IAP.ECurrencyType.HARD, (int)amount);
                                              RewardData rewardData = new RewardData();
                                              rewardData.HardCurrency = (int)amount;
                                              List<RewardData> rewardDatas = new List<RewardData>();
                                              rewardDatas.Add(rewardData);
                                              IAPPopupsManager.ShowDialogGeneralRewardsAcquired(rewardDatas);
                                          });
    }

    public void OnClientSideVideoReward(uint amount)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("OnClientSideVideoReward");
        }

        RewardData newReward = new RewardData();
        newReward.HardCurrency = (int)amount;

        AwardActions.AwardRewardWithSave(newReward,
                                          () =>
                                          {
                                              GameAnalytics.ReportVideoAdEvent(ERewardedVideoAdEvent.FINISH);
                                              GameAnalytics.ReportVideoAdRewardEarned(Zenmetor.IAP.ECurrencyType.HARD, (int)amount);
                                              List<RewardData> rewardDatas = new List<RewardData>();
                                              rewardDatas.Add(newReward);
                                              IAPPopupsManager.ShowDialogGeneralRewardsAcquired(rewardDatas);
                                          },
                                          null);
    }

    IEnumerator CheckIfThereWasAReward()
    {
        long oldCurrency = UserData.HardCurrency;

        yield return new WaitForSeconds(2.0f);

        UserActions.RefreshCurrencies(() =>
                                          {
                                              int rewardAmount = (int)(UserData.HardCurrency - oldCurrency);
                                              if (rewardAmount > 0)
                                              {
                                                  GameAnalytics.ReportVideoAdEvent(ERewardedVideoAdEvent.FINISH);
                                                  GameAnalytics.ReportVideoAdRewardEarned(Zenmetor.IAP.ECurrencyType.HARD, rewardAmount);
                                                  RewardData rewardData = new RewardData();
                                                  rewardData.HardCurrency = rewardAmount;
                                                  List<RewardData> rewardDatas = new List<RewardData>();
                                                  rewardDatas.Add(rewardData);
                                                  IAPPopupsManager.ShowDialogGeneralRewardsAcquired(rewardDatas);
                                              }
                                          });
    }

    public void OpenOfferwall()
    {
        Instance.AllowRestart = false;
        SoundManager.Instance.VolumeSounds = 0.0f;
        SoundManager.Instance.VolumeMusic = 0.0f;
        Zenmetor.Plugins.AAds.Advertising.LaunchOfferWall();
    }

    private void OnOfferwallClosed()
    {
        AllowRestart = true;
        UpdateSoundStatus();
        PlayHavenContentRequest("offerwall_closed", null);
        StartCoroutine(CheckIfThereWasAReward());
    }

    public void OnVideoAdStarted()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("OnVideoAdStarted");
        }

        AllowRestart = false;
        SoundManager.Instance.VolumeSounds = 0.0f;
        SoundManager.Instance.VolumeMusic = 0.0f;

        // report that rewarded video ad view was shown
        GameAnalytics.ReportVideoAdEvent(ERewardedVideoAdEvent.SHOW);
    }

    public void OnVideoAdFinished(bool unused)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("OnVideoAdFinished");
        }

        AllowRestart = true;
        UpdateSoundStatus();

        // Need to refresh in case we want to show the big pop-up
        UserActions.RefreshCurrencies(null);
    }

    private void OnAdColonyAdFinished(bool ad_shown)
    {
        AllowRestart = true;
        UpdateSoundStatus();
    }

    private void OnV4VCAdFinished(bool success, string name, int amount)
    {
        AllowRestart = true;

        if (this.CurrentPlayingVideoCallback != null)
        {
            this.CurrentPlayingVideoCallback(success);
        }
        this.CurrentPlayingVideoCallback = null;
    }

    private void OnVideoAdFinished()
    {
        AllowRestart = true;
        UpdateSoundStatus();
    }

    private void PlayHavenContentDidDismiss(string placement)
    {
    }

    private void PlayHavenRequestFailedWithError(string placement, string error)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("PlayHavenRequestFailedWithError " + placement + " " + error);
        }
    }

    private void AwardSaved(bool success)
    {
        if (success)
        {
            RewardData rewardData = new RewardData();
            rewardData.HardCurrency = awardedCount;
            List<RewardData> rewardDatas = new List<RewardData>();
            rewardDatas.Add(rewardData);
            IAPPopupsManager.ShowDialogGeneralRewardsAcquired(rewardDatas);
        }
    }

    public IEnumerator InitLocalization()
    {
        if (Strings.Locale.Equals("en"))
        {
            yield break;
        }

        if (QualityManager.UseDynamicFont && !Strings.Locale.Equals("en") && !Strings.Locale.Equals("th"))
        {
            SetupDynamicFont(this.RegularFont);
            yield return null;
            SetupDynamicFont(this.BoldFont);
        }
        else
        {
            bool success = SetupBitmapFont(this.RegularFont);
            yield return null;
            if (success)
            {
                // if one fails, we don't want to load the other 
                success = SetupBitmapFont(this.BoldFont);
            }

            // bad
            if (!success)
            {
                Strings.Locale = "en";
            }
        }

        yield return null;
    }

    bool SetupBitmapFont(UIFont font)
    {
        GameObject prefab = Resources.Load<GameObject>("Fonts/" + Strings.Locale + "/" + font.name);
        UIFont fontPrefab = (prefab != null) ? prefab.GetComponent<UIFont>() : null;

        if (fontPrefab != null)
        {
            font.replacement = fontPrefab;
            return true;
        }
        return false;
    }

    void SetupDynamicFont(UIFont font)
    {
        string path = "Fonts/";

        if (QualityManager.UseHiResFont)
        {
            path += "Dynamic/";
        }
        else
        {
            path += "DynamicLow/";
        }

        path += font.name;

        GameObject prefab = Resources.Load<GameObject>(path);
        UIFont fontPrefab = (prefab != null) ? prefab.GetComponent<UIFont>() : null;
        if (fontPrefab != null)
        {
            font.replacement = fontPrefab;
        }
    }

    public static float OSVersion()
    {
        return AJavaTools.DeviceInfo.GetDeviceSDKVersion();
    }

    private string GetAdColonyZoneId(VideoRewardType videoType)
    {
        switch (videoType)
        {
            case VideoRewardType.Tournament:
                return "boost_tournament";

            case VideoRewardType.Prime:
                return "boost_prime";

            case VideoRewardType.Energy:
                return "boost_energy";

            default:
                break;
        }

        if (Debug.isDebugBuild)
        {
            Debug.LogError("GetAdColonyZoneId: the function does not cover all the video types!");
        }

        return null;
    }
	
    public bool IsVideoForItemAvailable(VideoRewardType videoType)
    {
        long lastCVAClaimedTime = UserData.MiscUserData.GetLastCVAClaimedTimeSec(videoType);
        long currentTime = DateUtils.ToUnixTimestamp(CurrentDateTime());
        long timeSinceLastCVA = currentTime - lastCVAClaimedTime;
        long intervalTime = Configuration.MiscAppConfig.GetCVAIntervalTimeMilliSeconds(videoType);

		bool hasMonetized = UserData.HasMonetizedCount > 0;
		
		if (videoType == VideoRewardType.Tournament)
		{
			var precond = Instance.Configuration.ABTests.FindByName("TournamentReBuyInCVAForPayers");
			if (precond != null && precond.Active == true)
			{
                var testGroup = Instance.UserData.UserABTestGroups.Get(precond.TestID);
                var isTestGroup = testGroup == EABTestGroup.Test;
				if (isTestGroup == true)
				{
					hasMonetized = false;
				}
			}
		}

        if (timeSinceLastCVA >= intervalTime && !hasMonetized)
        {
            return true;
        }

        return false;
    }

    public VideoRewardType CurrentPlayingVideoType { get; set; }

    public Action<bool> CurrentPlayingVideoCallback { get; set; }

    public void PlayVideoForItem(VideoRewardType videoType, Action<bool> callback)
    {
        string zoneId = GetAdColonyZoneId(videoType);

        long currentTime = DateUtils.ToUnixTimestamp(CurrentDateTime());
        this.UserData.MiscUserData.SetLastCVAClaimedTimeSec(videoType, currentTime);

        this.CurrentPlayingVideoType = videoType;
        this.CurrentPlayingVideoCallback = callback;

        AAds_Wrapper.Instance.LaunchVideo(zoneId); 
    }

    public System.DateTime CurrentDateTime()
    {
        return GameServerManager.Instance.getServerTime();
    }

    public System.DateTime CurrentDateTimeWithMinValue()
    {
        return System.DateTime.MinValue;
    }

    public bool PlayVideoForGold()
    {
        CurrentPlayingVideoType = VideoRewardType.Gold;
        AAds_Wrapper.Instance.LaunchVideo(string.Empty);
        return true;
    }

    public new object StartCoroutine(System.Collections.IEnumerator enumerator)
    {
        return base.StartCoroutine(enumerator);
    }
	
	float lastInterstitialTime = -20000f;
	float lastPrefetchTime = -20000f;
	
    public bool IsInterstitialsEnabled()
    {
        if (ADebug.IsBuildDebug())
        {
            return true;
        }

        MiscAppConfig cfg = Configuration.MiscAppConfig;
        if (cfg == null)
        {
            ADebug.Log("MOPUB blocker: config null");
            return false;
        }

        UserData user = UserData;
        if (user == null)
        {
            ADebug.Log("MOPUB blocker: UserData null");
            return false;
        }

        if (user.MiscUserData == null)
        {
            ADebug.Log("MOPUB blocker: UserData.MiscUserData null");
            return false;
        }

        if (user.HasMonetizedCount > 0)
        {
            ADebug.Log("MOPUB blocker: Paid user");
            return false;
        }

        if (user.FlaggedAsCheater)
        {
            ADebug.Log("MOPUB successful: cheater");
            return true;
        }

        if (user.UserStatData == null)
        {
            ADebug.Log("MOPUB blocker: UserData.UserStatData null");
            return false;
        }

        if (user.MiscUserData.OverallLogins < cfg.AdOverallLogins)
        {
            ADebug.Log("MOPUB blocker: OverallLogins " + user.MiscUserData.OverallLogins +
                    " config.AdOverallLogins " + cfg.AdOverallLogins);
            return false;
        }

        if (user.UserStatData.InningsPlayed < cfg.AdInningsPlayed)
        {
            ADebug.Log("MOPUB blocker: innings played " + user.UserStatData.InningsPlayed +
                " config.AdInningsPlayed " + cfg.AdInningsPlayed);
            return false;
        }

        ADebug.Log("MOPUB successful: All blocker failed");
        return true;
    }

    public System.Collections.IEnumerator PreloadTutorialPhotos()
    {
        if (AppManager.Instance.UserData.UserStatData != null)
        {
            if (!AppManager.Instance.UserData.UserStatData.HasTriedTutorial)
            {
                RosterData tutorialRoster = AppManager.Instance.Configuration.TutorialUserData.RosterData;
                for (ERosterPositionType position = ERosterPositionType.Catcher;
                            position <= ERosterPositionType.FD_RightFielder;
                            position++)

                {
                    string id = tutorialRoster.GetID(position);
                    PlayerData playerData = AppManager.Instance.PlayerDataList.getByID(id);
                    yield return StartCoroutine(ImageLoader.LoadPlayerImage(playerData, null));
                }
            }
            else
            {
                yield break;
            }
        }
        else
        {
            yield break;
        }
    }
    bool IsItTimeToPrefetch()
    {
        if (MoPub == null)
        {
            return false;
        }

        MiscAppConfig cfg = Configuration.MiscAppConfig;
        if (cfg == null)
        {
            return false;
        }

        UserData user = UserData;
        if (user == null)
        {
            return false;
        }

        if (user.MiscUserData == null)
        {
            return false;
        }

        if (user.HasMonetizedCount > 0)
        {
            return false;
        }

        if (Time.realtimeSinceStartup - lastInterstitialTime + 60.0f < cfg.AdBetweenTimeSec)
        {
            return false;
        }

        if (Time.realtimeSinceStartup - lastPrefetchTime < cfg.AdPrefetchTimeSec)
        {
            return false;
        }

        if (user.UserStatData == null)
        {
            return false;
        }

        if (user.MiscUserData.OverallLogins < cfg.AdOverallLogins)
        {
            return false;
        }

        if (user.UserStatData.InningsPlayed < cfg.AdInningsPlayed)
        {
            return false;
        }

        return true;
    }

    public void ShowInterstitial(string placement)
    {
        if (IsInterstitialsEnabled())
        {
            AAds_Wrapper.Instance.ShowPlacementAd(placement.ToLower());
        }
    }

    void PrefetchNext()
    {
        if (!prefetchInProgress)
        {
            mopubInterstitial = MoPub.RequestInterstitialAd(Config.MoPubZoneID, string.Empty, OnMoPubInterstitialPrefetched);
            prefetchInProgress = true;
        }
    }

    void OnMoPubInterstitialPrefetched(IMoPubInterstitialPrefetch prefetch)
    {
        prefetchInProgress = false;
        lastPrefetchTime = Time.realtimeSinceStartup;
    }

    void PlayIfPrefetched(string placement)
    {
        if (!prefetchInProgress &&
            mopubInterstitial != null &&
            mopubInterstitial.isFinished &&
            mopubInterstitial.result != null)
        {
            AllowRestart = false;
            SoundManager.Instance.VolumeSounds = 0.0f;
            SoundManager.Instance.VolumeMusic = 0.0f;
            mopubInterstitial.result.Show(OnMoPubInterstitialFinished);
            mopubInterstitial = null;
        }
        else
        {
            PrefetchNext();
        }
    }

    public void CheatDetection()
    {
        if (UserData.FlaggedAsCheater == true )
        {
            return;
        }

        bool isIAPAmountInCentsAreLow = UserData.IAPAmountSpentInCents < Configuration.MiscAppConfig.MaxIAPInCentsLowAmount;
        int hcMax = isIAPAmountInCentsAreLow == false ? Configuration.MiscAppConfig.GeneralHCMax : Configuration.MiscAppConfig.LowAmountHCMax;
        if (UserData.HardCurrency > hcMax)
        {
            Persistence.User.MarkAsCheater(
                UserData,
                string.Format("IAPAmountSpentInCents is {0}.  HardCurrency is {1}.",
                UserData.IAPAmountSpentInCents, UserData.HardCurrency),
                null);
            return;
        }
    }

    void OnMoPubInterstitialFinished(IMoPubInterstitialShow showFinished)
    {
        UpdateSoundStatus();
        AllowRestart = true;
        lastInterstitialTime = Time.realtimeSinceStartup;
    }

    public System.Collections.IEnumerator CoQuit()
    {
        yield return new WaitForSeconds(0.5f);
        Application.Quit();
    }

    public void onGWalletBalanceChanged()
    {
        AIAP_Wrapper.Instance.onGWalletBalanceChanged();
    }

    public void onGWalletSubscriptionRecommendationsChanged()
    {
    }

    public string TackleValue { get; set; }
    void OnPlayerTackle(string value)
    {
        Debug.Log("OnPlayerTackle: " + value);
        JsonResult res = AJson.ParseString(value);
        TackleValue = res["md5"]["APK"][1].AsString();
        Debug.Log("OnPlayerTackle end " + TackleValue);
        GameServerManager.Instance.Checksum = TackleValue;
    }

    private void OnFyberOfferwallClosed()
    {
        PlayHavenContentRequest("offerwall_closed", "offerwall_closed");
        StartCoroutine(CheckIfThereWasAReward());
    }
}
