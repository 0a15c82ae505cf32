/*
 * Drives the game's boot against a GameServerStandIn and checks what it leaves behind: the user
 * read or created on the server, the header and footer labels, saved attributes, cheater flagging,
 * a failed store purchase, the turn badge, the sound preference and refreshed data. xUnit builds a
 * new instance of the class for every test and disposes it afterwards, so each test gets its own
 * server, started in the field initializer and stopped in Dispose. Each test starts from
 * GameSetup.NewDevice and boots through StatusUrl. It then changes data on the server or in
 * AppManager.Instance, and boots again or steps frames to see the effect.
 */
extern alias server;

using System;
using System.Collections.Generic;
using server::ServerStandIn;
using UnityEngine;
using Xunit;

public class BootTests : IDisposable
{
    readonly GameServerStandIn gameServer = GameServerStandIn.Start(0);

    /// <summary>
    /// Boot is handed this status document on the test's own server; the first test checks that the
    /// game's endpoint comes back as the server's base Url.
    /// </summary>
    string StatusUrl
    {
        get { return gameServer.Url + "/gamestatus.xml"; }
    }

    public void Dispose()
    {
        gameServer.Dispose();
    }

    [Fact]
    public void BootReachesTheMainMenuWithTheServersCurrenciesAndTheFootersNameTapChangesTheNickname()
    {
        // A first device boots only to create another user, whose name is later tried as a
        // nickname that is already taken.
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(StatusUrl));
        string otherUsersName = AppManager.Instance.UserData.Name;
        // The second NewDevice gives the user under test; later Boots without a NewDevice reuse
        // this device and so this user.
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(StatusUrl));
        string userId = AppManager.Instance.UserData.ID;
        // Balances are set on the server after the boot, so the header can only show them if the
        // next boot reads them back.
        gameServer.SetCurrency(userId, "SOFT", 1250);
        gameServer.SetCurrency(userId, "HARD", 40);

        // A second start of the same device: same user, balances from the server.
        Assert.True(GameSetup.Boot(StatusUrl));

        CommonHeader header = UnityEngine.Object.FindObjectOfType<CommonHeader>();
        CommonFooter footer = UnityEngine.Object.FindObjectOfType<CommonFooter>();
        Assert.Equal(userId, AppManager.Instance.UserData.ID);
        Assert.Equal("1250", header.SoftCurrencyProxy.text);
        Assert.Equal("40", header.HardCurrencyProxy.text);
        // The footer shows the server's nickname in upper case.
        Assert.Equal(gameServer.FindUserById(userId).Nickname.ToUpper(), footer.UserNameLabelProxy.text);
        // A user who has not changed the given name is pointed at it, and only at it.
        Assert.Equal("OnNameTappedButton", footer.helpItemChangeName.transform.parent.name);
        // The help items under the footer are found as those whose grandparent is the footer, and
        // the change-name item must be the only one.
        Assert.Equal(new[] { footer.helpItemChangeName }, ShellManager.Instance.helpItemVisibilityList.FindAll(item => item.transform.parent.parent == footer.transform));
        Assert.Equal("Shell", Application.loadedLevelName);
        Assert.Equal(gameServer.Url, AppManager.Instance.GameStatus.EndpointUrl);

        // A nickname that another user holds is refused; a free one is the server's, saved as
        // changed, and the footer shows it with no marker.
        string given = AppManager.Instance.UserData.Name;
        // Opens the name dialog from the footer, types the nickname and saves. The wait for no
        // active requests lets the server's answer arrive before the frame that updates the
        // footer.
        void ChangeNickname(string nickname)
        {
            PlayTurnTests.FindButton(footer, "OnNameTappedButton").Click();
            ShellDialog dialog = UnityEngine.Object.FindObjectOfType<ShellDialog>();
            dialog.GetComponentInChildren<UIInput>().value = nickname;
            PlayTurnTests.FindButton(dialog, "SaveButton").Click();
            GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);
            // The footer shows the name on its next frame.
            PlayerLoop.Frame();
        }
        // Refused: both the server and the local data keep the given name.
        ChangeNickname(otherUsersName);
        Assert.Equal(given, gameServer.FindUserById(userId).Nickname);
        Assert.Equal(given, AppManager.Instance.UserData.Name);
        ChangeNickname("Slugger Supreme");
        Assert.Equal("Slugger Supreme", gameServer.FindUserById(userId).Nickname);
        // The change is recorded in the MiscUserData attribute as well as in the nickname, and
        // afterwards the help item is hidden.
        Assert.Contains("HasChangedName=\"true\"", gameServer.FindUserById(userId).Attributes["MiscUserData"]);
        Assert.Equal("SLUGGER SUPREME", footer.UserNameLabelProxy.text);
        Assert.False(footer.helpItemChangeName.activeSelf);
    }

    [Fact]
    public void BootWithNoServerAnsweringStopsWithTheError()
    {
        GameSetup.NewDevice();
        // The test relies on nothing answering at this address, so the status request fails.
        string deadUrl = "http://127.0.0.1:1/gamestatus.xml";

        Assert.False(GameSetup.Boot(deadUrl));

        // A failed boot leaves the error in GameStatus, no UserData, and the Boot scene still
        // loaded.
        Assert.Equal(2, AppManager.Instance.GameStatus.ErrorCode);
        Assert.False(string.IsNullOrEmpty(AppManager.Instance.GameStatus.ErrorDescription));
        Assert.Null(AppManager.Instance.UserData);
        Assert.Equal("Boot", Application.loadedLevelName);
    }

    [Fact]
    public void AttributeSavedIsReadAgainByTheNextBoot()
    {
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(StatusUrl));
        AppManager.Instance.UserData.UserStatData.OverallWins = 17;
        bool saved = false;
        // Only the UserStatData part is sent; saved turns true only on a NO_ERROR answer, and the
        // test waits for it before the next boot.
        Persistence.User.SetAttributes(AppManager.Instance.UserData, new List<string> { "UserStatData" }, status => saved = status == GameServer.ResponseStatus.NO_ERROR);
        PlayerLoop.RunUntil(() => saved, 100);

        Assert.True(GameSetup.Boot(StatusUrl));

        Assert.Equal(17, AppManager.Instance.UserData.UserStatData.OverallWins);
        // Two boots on this device give two logins.
        Assert.Equal(2, AppManager.Instance.UserData.MiscUserData.OverallLogins);
        Assert.Equal("17", UnityEngine.Object.FindObjectOfType<CommonFooter>().WinsNumberLabelProxy.text);
    }

    [Fact]
    public void HardCurrencyOverTheMaximumMarksTheUserAsCheater()
    {
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(StatusUrl));
        string userId = AppManager.Instance.UserData.ID;
        Assert.False(gameServer.FindUserById(userId).FlaggedAsCheater);
        // One over the configured LowAmountHCMax; the next boot must flag the user both on the
        // server and locally.
        gameServer.SetCurrency(userId, "HARD", AppManager.Instance.Configuration.MiscAppConfig.LowAmountHCMax + 1);

        Assert.True(GameSetup.Boot(StatusUrl));

        Assert.True(gameServer.FindUserById(userId).FlaggedAsCheater);
        Assert.True(AppManager.Instance.UserData.FlaggedAsCheater);
    }

    [Fact]
    public void PurchaseStartReachesTheStoreAndEndsUnpaid()
    {
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(StatusUrl));
        List<string> failed = new List<string>();
        // Collects the product IDs of failed transactions. Exactly one, for this product, must
        // arrive within a frame, and no hard currency is credited.
        AIAP_Wrapper.Instance.onTransactionFailed += (product, error, code) => failed.Add(product);

        AppManager.Instance.IAPStartTransaction("gold_pack_1");
        PlayerLoop.Frame();

        Assert.Equal(new[] { "gold_pack_1" }, failed);
        Assert.Equal(0, AppManager.Instance.UserData.HardCurrency);
    }

    [Fact]
    public void BadgeCountsTheGamesWhereItIsTheUsersTurnEveryFiveSeconds()
    {
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(StatusUrl));
        string userId = AppManager.Instance.UserData.ID;
        // Of the three games only g1 should count: g2 is the other player's turn, and g3 is the
        // user's turn but complete.
        gameServer.AddGame("<GameMetaData ID=\"g1\" NextTurnUserID=\"" + userId + "\" />", userId, "other");
        gameServer.AddGame("<GameMetaData ID=\"g2\" NextTurnUserID=\"other\" />", userId, "other");
        gameServer.AddGame("<GameMetaData ID=\"g3\" NextTurnUserID=\"" + userId + "\" Complete=\"true\" />", userId, "other");
        Assert.True(GameSetup.Boot(StatusUrl));

        // Runs past 21 seconds of game time, long enough for several five-second counts, and the
        // badge must still be 1.
        PlayerLoop.RunUntil(() => Time.time > 21f, 60 * 30);

        Assert.Equal(1, PushNotifications.Badge);
    }

    [Fact]
    public void SoundFollowsThePreferenceAndARebootGoesBackThroughBoot()
    {
        GameSetup.NewDevice();
        // The preference is set before the boot; 0 mutes sounds.
        PlayerPrefs.SetInt("sound", 0);
        Assert.True(GameSetup.Boot(StatusUrl));
        Assert.Equal(0f, Zenmetor.SoundManager.SoundManager.Instance.VolumeSounds);

        PlayerPrefs.SetInt("sound", 1);
        // The reboot must reach the Boot scene on the next frame and then go on to the menu. The
        // new preference of 1 gives full music volume, and softReboot is false afterwards.
        AppManager.Instance.Reboot();
        PlayerLoop.Frame();
        Assert.Equal("Boot", Application.loadedLevelName);
        Assert.True(GameSetup.RunUntilMenuUp());

        Assert.Equal(1f, Zenmetor.SoundManager.SoundManager.Instance.VolumeMusic);
        Assert.False(Boot.softReboot);
    }

    [Fact]
    public void RefreshedCurrenciesAndSavedDailyChallengesGoBothWays()
    {
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(StatusUrl));
        string userId = AppManager.Instance.UserData.ID;
        gameServer.SetCurrency(userId, "SOFT", 300);
        bool refreshed = false;

        // The server balance changes after the boot; RefreshCurrencies pulls it in, and an extra
        // frame is stepped before the header is read.
        GameActions.UserActions.RefreshCurrencies(() => refreshed = true);
        PlayerLoop.RunUntil(() => refreshed, 100);
        PlayerLoop.Frame();
        // Starts as a non-success value so that the wait below ends only on NO_ERROR.
        GameServer.ResponseStatus saved = GameServer.ResponseStatus.NETWORK_ERROR;
        GameActions.UserActions.UpdateDailyChallenges(status => saved = status);
        PlayerLoop.RunUntil(() => saved == GameServer.ResponseStatus.NO_ERROR, 100);

        Assert.Equal("300", UnityEngine.Object.FindObjectOfType<CommonHeader>().SoftCurrencyProxy.text);
        // The saved daily challenges arrive on the server as a UserDailyChallengeData attribute.
        Assert.True(gameServer.FindUserById(userId).Attributes.ContainsKey("UserDailyChallengeData"));
    }
}
