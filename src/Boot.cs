using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using GameServer;

/// <summary>
/// The Boot scene's start-up: runs AppManager's init coroutines, logs in with a device session,
/// loads the user, the configuration and the players, then loads the Shell scene (main menu).
/// </summary>
public class Boot : MonoBehaviour
{
    /// <summary>
    /// Set when the app reboots itself (AppManager.Reboot) rather than starting cold.
    /// </summary>
    public static bool softReboot;

    IEnumerator Start()
    {
        AppManager app = AppManager.Instance;

        yield return StartCoroutine(app.CheckGameStatus(null));
        if (app.GameStatus.ErrorCode != 0)
        {
            Debug.LogError("Boot: no game status: " + app.GameStatus.ErrorDescription);
            NetworkPopupsManager.ShowNetworkRestart();
            yield break;
        }

        yield return StartCoroutine(app.InitializeIAP());
        yield return StartCoroutine(app.InitPushNotifications());
        yield return StartCoroutine(app.InitOutfitManager());
        yield return StartCoroutine(app.InitSoundManager());
        yield return StartCoroutine(app.InitLocalization());
        yield return StartCoroutine(app.LoadConfigs.Load());
        if (app.MoPub == null)
        {
            // The interstitial SDK prefetches by the configuration's ad timings.
            app.MoPub = new Zenmetor.MoPub.MoPubAndroid(app);
        }

        ResponseStatus status = ResponseStatus.NETWORK_ERROR;
        User serverUser = null;
        bool answered = false;
        Session.CreateDeviceSession(SystemInfo.deviceUniqueIdentifier, NewNickname(app), (sessionStatus, user) =>
        {
            status = sessionStatus;
            serverUser = user;
            answered = true;
        });
        while (!answered)
        {
            yield return null;
        }

        UserData userData = new UserData();
        if (status == ResponseStatus.NO_ERROR)
        {
            userData.FromServer(serverUser);
            answered = false;
            Persistence.User.Authenticate(userData, new List<string>(), authenticateStatus =>
            {
                status = authenticateStatus;
                answered = true;
            });
            while (!answered)
            {
                yield return null;
            }
        }
        if (status != ResponseStatus.NO_ERROR)
        {
            Debug.LogError("Boot: login failed: " + status);
            NetworkPopupsManager.ShowNetworkRestart();
            yield break;
        }

        app.UserData = userData;
        List<string> changed = new List<string> { "MiscUserData" };
        if (userData.MiscUserData.OverallLogins == 0)
        {
            // A new user starts in the entry division, the greatest rank (rank 0 is the top), with
            // a copy of that division's computer team.
            int entryRank = app.Configuration.ProgressionDivisions.Items.Max(division => division.Rank);
            UserData team = UserData.FromXML(app.Configuration.PlayoffRosters.Items[entryRank].ToXML());
            userData.RosterData = team.RosterData;
            userData.UpgradesOwned = team.UpgradesOwned;
            userData.Gameplan = team.Gameplan;
            userData.ActiveUniform = team.ActiveUniform;
            userData.UserProgressionData.DivisionRank = entryRank;
            changed.AddRange(new[] { "UserProgressionData", "RosterData", "UpgradesOwned", "Gameplan", "ActiveUniformID" });
        }
        userData.MiscUserData.OverallLogins++;
        Persistence.User.SetAttributes(userData, changed, null);

        app.InitClubs();
        yield return StartCoroutine(app.InitSDKs());
        app.InitVideoAds();
        app.CheatDetection();
        yield return StartCoroutine(app.PreloadTutorialPhotos());

        app.AllowRestart = true;
        softReboot = false;
        Application.LoadLevel("Shell");
    }

    /// <summary>
    /// A first word and a second word from the shipped lists, leaving out the bad words; the
    /// server makes it unique.
    /// </summary>
    static string NewNickname(AppManager app)
    {
        List<string> first = new List<string>(app.NicknameFirstWords);
        List<string> second = new List<string>(app.NicknameSecondWords);
        first.RemoveAll(word => System.Array.IndexOf(app.BadWords, word) >= 0);
        second.RemoveAll(word => System.Array.IndexOf(app.BadWords, word) >= 0);
        return first[Random.Range(0, first.Count)] + second[Random.Range(0, second.Count)];
    }
}
