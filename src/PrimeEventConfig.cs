using System;
using System.Xml.Serialization;

/// <summary>
/// Prime event scoring: the points a win earns by the length of the winning streak it makes.
/// </summary>
[Serializable]
[XmlType("PrimeEventConfig")]
public class PrimeEventConfig
{
    /// <summary>
    /// Points for a win that makes a streak of 1, 2, 3 ...; the last one serves longer streaks.
    /// </summary>
    [XmlElement("WinningStreakScore")]
    public int[] WinningStreakScores { get; set; }

    public int GetScoreForPrimeEventWinningStreakLen(int streakLength)
    {
        if (streakLength < 1 || WinningStreakScores == null || WinningStreakScores.Length == 0)
        {
            return 0;
        }
        return WinningStreakScores[Math.Min(streakLength, WinningStreakScores.Length) - 1];
    }
}
