using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The club the user belongs to, as last read from the server; club is null when the user is in
/// no club.
/// </summary>
public class UserClubData
{
    public ClubData club;

    public bool UserHasValidClubData()
    {
        return club != null && !string.IsNullOrEmpty(club.ID);
    }
}

/// <summary>
/// A club: its items (consumables the members share, count by category) and its accolades.
/// </summary>
public class ClubData
{
    public string ID;

    public Dictionary<string, int> inventory = new Dictionary<string, int>();

    public ClubAccolades ClubAccolades = new ClubAccolades();
}

/// <summary>
/// The accolades a club earned in events. A "Forgive" accolade's value is how many losses may
/// break a member's winning streak in that event without ending it.
/// </summary>
[Serializable]
[XmlType("ClubAccolades")]
public class ClubAccolades
{
    public const string ForgiveType = "Forgive";

    [XmlElement("Accolade")]
    public List<ClubAccolade> Items { get; set; } = new List<ClubAccolade>();

    /// <summary>
    /// 0 when the club has no forgive accolade for the event.
    /// </summary>
    public int GetForgiveAccoladeValueForEvent(string eventID)
    {
        ClubAccolade accolade = Items.Find(item => item.EventID == eventID && item.Type == ForgiveType);
        return accolade == null ? 0 : accolade.Value;
    }
}

[Serializable]
[XmlType("Accolade")]
public class ClubAccolade
{
    [XmlAttribute("EventID")]
    public string EventID { get; set; }

    [XmlAttribute("Type")]
    public string Type { get; set; }

    [XmlAttribute("Value")]
    public int Value { get; set; }
}

/// <summary>
/// The user's part in the running club event: the games played for it and the streak losses
/// still forgiven (from the club's forgive accolade).
/// </summary>
[Serializable]
[XmlType("UserClubEventData")]
public class UserClubEventData
{
    [XmlAttribute("EventID")]
    public string EventID { get; set; }

    [XmlAttribute("TotalGamesPlayed")]
    public int TotalGamesPlayed { get; set; }

    [XmlAttribute("NumberOfRemainingStreakLossForgives")]
    public int NumberOfRemainingStreakLossForgives { get; set; }

    /// <summary>
    /// Whether the game counts for the event: it is of the kind of game the event is about.
    /// </summary>
    public bool ActiveGameIsForClubEvent(GameData game, EventDefinition eventDefinition)
    {
        if (game == null || eventDefinition == null)
        {
            return false;
        }
        switch (game.Matchup)
        {
            case MatchType.PrimeEventSimulation:
                return eventDefinition.IsType(EventConfig.EventType.PRIME);
            case MatchType.LeagueSimulation:
                return eventDefinition.IsType(EventConfig.EventType.LEAGUE);
            case MatchType.TournamentSimulation:
                return eventDefinition.IsType(EventConfig.EventType.TOURNAMENT);
            default:
                return false;
        }
    }

    /// <summary>
    /// Moving on to another event starts its count afresh, with the forgives of the user's club
    /// for it.
    /// </summary>
    public void UpdateEventID(string eventID)
    {
        if (EventID == eventID)
        {
            return;
        }
        EventID = eventID;
        TotalGamesPlayed = 0;
        UserClubData userClubData = AppManager.Instance.UserData.userClubData;
        NumberOfRemainingStreakLossForgives = userClubData != null && userClubData.UserHasValidClubData()
            ? userClubData.club.ClubAccolades.GetForgiveAccoladeValueForEvent(eventID)
            : 0;
    }
}
