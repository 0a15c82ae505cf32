using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The user's prime event: the points scored, the winning streak (which sets the points of the
/// next win) and the group of opponents played in turn, one round each.
/// </summary>
[Serializable]
[XmlType("UserPrimeEventData")]
public class UserPrimeEventData
{
    [XmlAttribute("Score")]
    public int Score { get; set; }

    /// <summary>
    /// The length of the current winning streak.
    /// </summary>
    [XmlAttribute("OverallWinStreakIndex")]
    public int OverallWinStreakIndex { get; set; }

    [XmlAttribute("RoundIndex")]
    public int RoundIndex { get; set; }

    [XmlElement("Round")]
    public List<BracketTournamentRoundData> Rounds { get; set; } = new List<BracketTournamentRoundData>();

    /// <summary>
    /// A new group of opponents, played from the first; the score and streak stay.
    /// </summary>
    public void InitRounds(List<UserDataForTournament> opponents)
    {
        Rounds = BracketTournamentRoundData.ForOpponents(opponents);
        RoundIndex = 0;
    }

    public void SetGameIDForCurrentRound(string gameID)
    {
        if (RoundIndex >= 0 && RoundIndex < Rounds.Count)
        {
            Rounds[RoundIndex].GameID = gameID;
        }
    }
}
