using System;
using System.Collections.Generic;

/// <summary>
/// Creates games and applies a finished game to the local user's stats, progression and
/// competitions. The bodies come with the gameplay issue.
/// </summary>
public static class GameManager
{
    /// <summary>
    /// Set when a prime event loss may be forgiven by the club's accolade; cleared once the
    /// dialog about it is shown.
    /// </summary>
    public static bool ShowLossForgiveness = false;

    public static GameData CreateGame(MatchType matchType, UserData user1, UserData user2, string competitionID, double secondsAfterCreatedAtToAutoExpire)
    {
        throw new NotImplementedException();
    }

    public static GameData CreateGameTutorial(TutorialUserData tutorialUserData)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The user IDs that are members of a new game of this match type.
    /// </summary>
    public static List<string> GetGameUsers(MatchType matchType, UserData user1, UserData user2)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns whether the local user is the one who resigned.
    /// </summary>
    public static bool MarkGameAsResigned(GameData game)
    {
        throw new NotImplementedException();
    }

    public static void UpdateAllUserTeamAndPlayerStatsForLocalUser(GameData game)
    {
        throw new NotImplementedException();
    }

    public static void UpdateProgressionInfoForLocalUser(GameData game)
    {
        throw new NotImplementedException();
    }

    public static void UpdateBracketTournamentInfoForLocalUser(GameData game)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns whether the league record needs a server write.
    /// </summary>
    public static bool UpdateLeagueInfoAfterHomeGameCompletedByLocalUser(GameData game, bool bResigned)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns whether the prime event data changed and needs saving.
    /// </summary>
    public static bool UpdatePrimeEventInfoAfterGameCompleted(GameData game, bool bResigned)
    {
        throw new NotImplementedException();
    }

    public static void UpdateBonusGameInfoAfterGameCompleted(GameData game)
    {
        throw new NotImplementedException();
    }
}
