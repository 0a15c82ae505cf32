/*
 * Builds the player's prime-event bracket: it asks matchmaking for opponents at one division rank,
 * turns them into tournament entries, and stores them as the user's prime-event round data. If
 * matchmaking returns fewer than the group size, copies of that rank's configured playoff roster
 * fill the gap. The saved "PrimeEventData" attribute decides the caller's success flag.
 */
using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using UnityEngine.Events;

namespace GameActions
{
    public class PrimeEventActions
    {
        /// <summary>
        /// Group size: exactly this many opponents are placed in every prime-event group.
        /// </summary>
        static int iOpponentsInPrimeEventOpponentGroup = 4;

        public PrimeEventActions() { }

        public static void GetOpponentsForPrimeEventForDivisionRank(int iDivisionRank, Action<bool> callback)
        {
            // Sends the player's own division rank to matchmaking with no callback, so the
            // opponent request below does not wait for it.
            Persistence.MatchMaking.UpdateBonusGameScore(AppManager.Instance.UserData.UserProgressionData.DivisionRank, null);
            // The same rank is passed as both the lower and upper bound, so only opponents at that
            // one rank are asked for.
            Persistence.MatchMaking.GetBonusGameOpponents<UserData>(iDivisionRank, iDivisionRank, GameData.UserAttributesForGame,
                iOpponentsInPrimeEventOpponentGroup, (List<UserData> aOpponentData) =>
                {
                    if (aOpponentData == null)
                    {
                        // A failed or empty lookup is treated as zero opponents, so the roster
                        // fill below supplies the whole group.
                        aOpponentData = new List<UserData>();
                    }

                    List<UserDataForTournament> aTournamentOpponents = new List<UserDataForTournament>();
                    for (int i = 0; i < aOpponentData.Count; i++)
                    {
                        aTournamentOpponents.Add(new UserDataForTournament(aOpponentData[i].ID, aOpponentData[i].Name, aOpponentData[i].RosterData,
                            aOpponentData[i].UpgradesOwned, aOpponentData[i].ActiveUniformID, aOpponentData[i].Gameplan, aOpponentData[i].UserProgressionData,
                            aOpponentData[i].LastKnownClubName));
                    }

                    if (aTournamentOpponents.Count < iOpponentsInPrimeEventOpponentGroup)
                    {
                        // Indexes the playoff rosters directly by the rank, so every rank passed
                        // in must be a valid index into Items.
                        UserData userData = AppManager.Instance.Configuration.PlayoffRosters.Items[iDivisionRank];
                        // Pads with copies of that one roster: for example, 1 opponent found gives
                        // 3 copies, and 0 found gives 4.
                        while (aTournamentOpponents.Count < iOpponentsInPrimeEventOpponentGroup)
                        {
                            aTournamentOpponents.Add(new UserDataForTournament(userData.ID, userData.Name, userData.RosterData, userData.UpgradesOwned, userData.ActiveUniformID,
                                userData.Gameplan, userData.UserProgressionData, userData.LastKnownClubName));
                        }
                    }

                    AppManager.Instance.UserData.InitUserPrimeEventRoundsData(aTournamentOpponents);
                    List<string> attributeNames = new List<string>();
                    attributeNames.Add("PrimeEventData");

                    Persistence.User.SetAttributes(AppManager.Instance.UserData, attributeNames, (setAttributesResult) =>
                    {
                        if (callback != null)
                        {
                            // Reports success only when the save returns NO_ERROR; the rounds data
                            // has already been set locally either way.
                            callback(setAttributesResult == ResponseStatus.NO_ERROR);
                        }
                    });
                }
            );
        }
    }
}
