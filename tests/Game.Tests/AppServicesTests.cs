extern alias server;

using System;
using System.Collections.Generic;
using System.Reflection;
using server::ServerStandIn;
using UnityEngine;
using Xunit;
using SoundManager = Zenmetor.SoundManager.SoundManager;

public class AppServicesTests : IDisposable
{
    readonly GameServerStandIn gameServer = GameServerStandIn.Start(0);

    public void Dispose()
    {
        gameServer.Dispose();
    }

    void Boot()
    {
        // Boot must succeed against the status file served by this test's server; calling it a
        // second time, as the division test does, boots again against the same server and its
        // stored data.
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
    }

    /// <summary>
    /// The app goes to the background and comes back after 31 minutes by the clock.
    /// </summary>
    static void LongPause()
    {
        PlayerLoop.Pause(true);
        // The private field is found by name; if it is renamed, GetField returns null and SetValue
        // throws. It is written between the two Pause calls, so the resume sees a pause that began
        // 31 minutes before now.
        FieldInfo pausedAt = typeof(AppManager).GetField("backgroundDateTime", BindingFlags.NonPublic | BindingFlags.Instance);
        pausedAt.SetValue(AppManager.Instance, DateTime.UtcNow.AddMinutes(-31));
        PlayerLoop.Pause(false);
        PlayerLoop.Frame();
    }

    static void OpenOfferwall()
    {
        // Opens the Get Free Stuff dialog from the header's video button and waits until it is the
        // open dialog. It then clicks the first UIButton found under that dialog.
        UnityEngine.Object.FindObjectOfType<CommonHeader>().videoButton.GetComponent<UIButton>().Click();
        GameSetup.Run(() => GameSetup.OpenDialog() == "GetFreeStuff");
        UnityEngine.Object.FindObjectOfType<ShellDialog>().GetComponentInChildren<UIButton>().Click();
    }

    [Fact]
    public void OfferwallFromTheFreeStuffDialogMutesUntilItsCloseRewardsOnceThenALongPauseReboots()
    {
        GameSetup.NewDevice();
        PlayerPrefs.SetInt("sound", 1);
        Boot();

        OpenOfferwall();
        gameServer.SetCurrency(AppManager.Instance.UserData.ID, "HARD", 5);
        GameSetup.Tap("GeneralRewardsAcquired");
        // The condition is never true, so all 180 frames (60 times 3) run; no dialog being open
        // afterwards shows the reward dialog came up once and did not come back.
        PlayerLoop.RunUntil(() => false, 60 * 3);
        Assert.Null(GameSetup.OpenDialog());

        // Until the plugin's close arrives on the next frame, the game is muted and a pause does not reboot.
        OpenOfferwall();
        // The second offerwall mutes the game: music is 0 while it is open, even though the sound
        // pref was set to 1 before boot.
        Assert.Equal(0f, SoundManager.Instance.VolumeMusic);
        LongPause();
        // After the 31-minute pause the scene is still Shell, so there was no reboot. The close
        // arrived in that frame: it restored both volumes to 1, cleared the wrapper's OfferWall
        // flag and allowed restarts again.
        Assert.Equal("Shell", Application.loadedLevelName);
        Assert.Equal(1f, SoundManager.Instance.VolumeSounds);
        Assert.Equal(1f, SoundManager.Instance.VolumeMusic);
        Assert.True(AppManager.Instance.AllowRestart);
        Assert.False(AAds_Wrapper.Instance.OfferWall);

        LongPause();
        // A second long pause, now with the offerwall closed, goes back to the Boot scene, and the
        // game must reach the main menu again.
        Assert.Equal("Boot", Application.loadedLevelName);
        Assert.True(GameSetup.RunUntilMenuUp());
    }

    [Fact]
    public void NotificationsShowOneAtATimeOnTheirOwnCopiesAndLeaveTheQueueAfterTheirTime()
    {
        GameSetup.NewDevice();
        Boot();
        NotificationsManager manager = NotificationsManager.Instance;
        MoneyTreeStadium stadium = new MoneyTreeStadium { Name = "Ballpark" };

        // Both notifications are queued before any frame runs; after one frame only the first is
        // shown.
        manager.ShowTieredSpenderNotification(100, 250, 2);
        manager.ShowStadiumUpdateNotification(stadium, 250, 400, 3);
        PlayerLoop.Frame();

        TieredSpenderNotification tier = manager.GetActiveNotification().GetComponent<TieredSpenderNotification>();
        Assert.True(tier.gameObject.activeSelf);
        // The label proxies are children of the shown notification, so each notification writes
        // into its own copy of the labels.
        Assert.Same(tier.transform, tier.MoneyPrevLabelProxy.transform.parent);
        Assert.Equal("100", tier.MoneyPrevLabelProxy.text);
        Assert.Equal("250", tier.MoneyNewLabelProxy.text);
        Assert.Equal("Tier 2", tier.LevelLabelProxy.text);
        // The stadium notification is the newest child and also carries a
        // TieredSpenderNotification component; it waits inactive while the first is shown.
        TieredSpenderNotification stadiumUpdate = manager.transform.GetChild(manager.transform.childCount - 1).GetComponent<TieredSpenderNotification>();
        Assert.False(stadiumUpdate.gameObject.activeSelf);

        GameSetup.Run(() => manager.GetActiveNotification() != null && manager.GetActiveNotification().gameObject == stadiumUpdate.gameObject);
        // The first notification stays up for at least 3 seconds of game time and is then
        // destroyed: tier compares equal to null through Unity's overloaded == for destroyed
        // objects.
        Assert.True(Time.time >= 3f);
        Assert.True(tier == null);
        Assert.Equal("Ballpark", stadiumUpdate.TitleLabelProxy.text);
        Assert.Equal("Level 3", stadiumUpdate.LevelLabelProxy.text);
        // The queue empties once the second notification has had its time too.
        GameSetup.Run(() => manager.IsEmpty());
    }

    [Fact]
    public void ANewUserStartsInTheEntryDivisionWithItsTeamAndKeepsItsOwnAfterwards()
    {
        GameSetup.NewDevice();
        Boot();
        UserData user = AppManager.Instance.UserData;
        // Items[3] of the playoff rosters is the team whose roster and uniform a new user is
        // checked against.
        UserData entryTeam = AppManager.Instance.Configuration.PlayoffRosters.Items[3];

        Assert.Equal(3, user.UserProgressionData.DivisionRank);
        Assert.Equal("rank_icon_3", UnityEngine.Object.FindObjectOfType<CommonFooter>().RankIconSprite.spriteName);
        // Waits until the server holds a Gameplan attribute, taken as the sign that the new user's
        // first save has arrived, before the other attributes are checked.
        GameSetup.Run(() => gameServer.FindUserById(user.ID).Attributes.ContainsKey("Gameplan"));
        Assert.Contains("DivisionRank=\"3\"", gameServer.FindUserById(user.ID).Attributes["UserProgressionData"]);
        Assert.Equal(entryTeam.RosterData.ToXML(), gameServer.FindUserById(user.ID).Attributes["RosterData"]);
        Assert.Equal(entryTeam.ActiveUniformID, gameServer.FindUserById(user.ID).Attributes["ActiveUniformID"]);
        // The user's roster equals the entry team's as XML but is a separate object.
        Assert.NotSame(entryTeam.RosterData, user.RosterData);

        user.UserProgressionData.DivisionRank = 2;
        bool saved = false;
        // Only UserProgressionData is saved. The second Boot then shows rank 2, so a returning
        // user keeps the saved rank rather than being placed in the entry division again.
        GameActions.StoreActions.SaveAttributes(new List<string> { "UserProgressionData" }, () => saved = true);
        GameSetup.Run(() => saved);
        Boot();

        Assert.Equal(2, AppManager.Instance.UserData.UserProgressionData.DivisionRank);
        Assert.Equal("rank_icon_2", UnityEngine.Object.FindObjectOfType<CommonFooter>().RankIconSprite.spriteName);
    }
}
