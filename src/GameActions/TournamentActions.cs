/*
 * Sets up and replays single-player bracket tournaments paid for with the user's currency.
 * StartSinglePlayerTournament checks the entry fee and pushes the user's score. It then fetches
 * opponents from matchmaking, pads the list with configured playoff rosters through
 * SetRemainingDefaultOpponents, and stores the bracket in the user data. Only after that does it
 * request the fee spend, saving the bracket data in the same call. StartBracketTournamentGame
 * builds an opponent from one stored round and creates a simulated match.
 * RestartTournamentGameForCurrency charges a replay fee and cancels the round's last loss.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Persistence;

namespace GameActions
{
	public class TournamentActions
	{
	    /// <summary>
	    /// Number of opponents a bracket needs; used both as the matchmaking request size and as
	    /// the target count when padding with default rosters.
	    /// </summary>
	    private static int iOpponentsInBracketTournament = 4;

	    public static void StartSinglePlayerTournament(BracketTournament bracketTournament, Action callback)
	    {
            ECurrencyType entryFeeCurrency = bracketTournament.EntryFeeCurrencyType;

            // The balance is only checked here; the spend is requested after opponents arrive, so
            // nothing is charged if the flow stops before that.
            if (AppManager.Instance.UserData.IsEnoughCurrency(entryFeeCurrency, bracketTournament.EntryFeeAmount))
            {
                // The progress popup stays up across both network calls and is hidden only in the
                // spend callback.
                NetworkPopupsManager.ShowNetworkProgress();

		        //Update score before sending it to server
		        MatchMaking.UpdateBonusGameScore(AppManager.Instance.UserData.UserProgressionData.DivisionRank, null);
		        
                // Get opponent data
                MatchMaking.GetBonusGameOpponents(bracketTournament.DivisionRankIDOpponents, bracketTournament.DivisionRankIDOpponents, GameData.UserAttributesForGame, iOpponentsInBracketTournament, 
                    delegate(List<UserData> aOpponentData)
                    {
                        // A null result counts as zero opponents, so the whole bracket is then
                        // filled with default rosters.
                        if (aOpponentData == null)
                            aOpponentData = new List<UserData>();
                
                        // Copies each server opponent into the per-tournament record that the
                        // bracket data stores.
                        List<UserDataForTournament> userData = new List<UserDataForTournament>();
                        for (int k = 0; k < aOpponentData.Count; k++)
                        {
                            userData.Add(new UserDataForTournament(aOpponentData[k].ID, aOpponentData[k].Name, aOpponentData[k].RosterData, aOpponentData[k].UpgradesOwned, aOpponentData[k].ActiveUniformID, aOpponentData[k].Gameplan, aOpponentData[k].UserProgressionData, aOpponentData[k].LastKnownClubName));
                        }
                
                        // Set up default opponents if not enough returned from server
                        if (aOpponentData.Count < iOpponentsInBracketTournament)
                            SetRemainingDefaultOpponents(bracketTournament, userData);
                
                        // Must run before SpendCurrency, because the "BracketTournamentData"
                        // attribute saved there is the data initialised here.
                        AppManager.Instance.UserData.InitBracketTournamentData(bracketTournament.ID, userData);
                        
                        List<string> dataToSave = new List<string>() { "BracketTournamentData" };
                        // On NO_ERROR the caller's callback runs; any other status shows the
                        // restart popup and the callback is never invoked.
                        Persistence.Currency.SpendCurrency(AppManager.Instance.UserData, entryFeeCurrency.ToString(), bracketTournament.EntryFeeAmount, dataToSave, delegate(ResponseStatus response)
                        {
                            NetworkPopupsManager.HideNetworkProgress();
                
                            if (response == GameServer.ResponseStatus.NO_ERROR)
                            {
                                if (callback != null)
                                    callback();
                            }
                            else
                            {
                                NetworkPopupsManager.ShowNetworkRestart();
                            }
                        });
                    }
                );
            }
            else
            {
                IAPPopupsManager.ShowNotEnoughCurrencyDialog(entryFeeCurrency);
            }
	    }

	    /// <summary>
	    /// Rebuilds the opponent from the fields cached in the round record, so no server lookup is
	    /// needed. It then creates a TournamentSimulation game with the default expiration and
	    /// hands the resulting GameData to the callback.
	    /// </summary>
	    public static void StartBracketTournamentGame(BracketTournamentRoundData btrData,  Action<GameData> callback)
	    {
	        var userData = AppManager.Instance.UserData;

	        //Init opponent on the fly
	        UserData opponentData = new UserData();
	        opponentData.ID = btrData.OpponentId;
            opponentData.Name = btrData.OpponentName;
            opponentData.RosterData = btrData.RosterData;
            opponentData.UpgradesOwned = btrData.OpponentUpgradesOwned;
            opponentData.Gameplan = btrData.OpponentGameplan;
            opponentData.ActiveUniform = btrData.OpponentUniform;
            opponentData.UserProgressionData = btrData.OpponentUserProgressionData;
            opponentData.LastKnownClubName = btrData.OpponentClubName;

            // Start game
            GameActions.CreateGameForUsers(MatchType.TournamentSimulation, userData, opponentData, null
	            , GameData.DefaultAutoExpirationSeconds, delegate(GameData gameData)
            {
                if (callback != null) callback(gameData);
            });
        }

        /// <summary>
        /// Fills userData up to iOpponentsInBracketTournament with configured playoff rosters. It
        /// starts at one rank and steps down one rank per roster until it reaches 0, then keeps
        /// reusing rank 0. With a tournament, the start is the tournament's opponent rank. Without
        /// one, it is one below the user's rank, or 0.
        /// </summary>
        private static void SetRemainingDefaultOpponents(BracketTournament bracketTournament, List<UserDataForTournament> userData)
	    {
            int divisionRankID;
            if (bracketTournament != null)
            {
                divisionRankID = bracketTournament.DivisionRankIDOpponents;
                
                // Raises the start so the missing slots get distinct ranks down to 0: with rank 1
                // and no server opponents, countToGet is 3, so ranks 3, 2, 1 and 0 are added.
                var countToGet = 3 - userData.Count;
                if (divisionRankID < countToGet)
                    divisionRankID = countToGet;
                
            }
            else if (AppManager.Instance.UserData.UserProgressionData.DivisionRank > 0)
            {
                divisionRankID = AppManager.Instance.UserData.UserProgressionData.DivisionRank - 1;
            }
            else
            {
                divisionRankID = 0;
            }

            while (userData.Count < iOpponentsInBracketTournament)
            {
                // A roster must exist for every rank reached, since its fields are read straight
                // away.
                UserData data = AppManager.Instance.Configuration.PlayoffRosters.getByRank(divisionRankID);
                UserDataForTournament userDataForTournament = new UserDataForTournament(data.ID, data.Name, data.RosterData, data.UpgradesOwned, data.ActiveUniformID, data.Gameplan, data.UserProgressionData, data.LastKnownClubName);
                userData.Add(userDataForTournament);

                if (divisionRankID > 0)
                	divisionRankID--;
            }
        }

        /// <summary>
        /// Replays the current round for a fee priced by round index. A hard-currency fee also
        /// feeds a spending event, and the touched attributes are saved together with the bracket
        /// data in one spend call.
        /// </summary>
        public static void RestartTournamentGameForCurrency(BracketTournamentData btData, Action callback)
        {
            BracketTournament tournament = AppManager.Instance.Configuration.BracketTournaments.GetByID(btData.BracketTournamentId);
            int fee;
            ECurrencyType currency = tournament.GetReplayCostAndWhetherItsHardCurrency(btData.RoundIndex, out fee);
            
            if (AppManager.Instance.UserData.IsEnoughCurrency(currency, fee))
            {
                NetworkPopupsManager.ShowNetworkProgress();

	            List<string> dataToSave = new List<string>();
	            
	            //update the active tiered spending event
				if (currency == ECurrencyType.HARD)
				{
		            // Else-if: the money tree stadium is only updated when no tiered spending
		            // event took the spend, so at most one of the two attributes is saved.
		            if (AppManager.Instance.UserData.UserTieredSpendingData.UpdateActiveEventForHardCurrencySpent(fee))
		            {
			            dataToSave.Add("UserTieredSpendingData");
		            }
		            else if (AppManager.Instance.UserData.UserMoneyTreeData.UserMoneyTreeStadiumData.UpdateStadiumForHardCurrencySpent(fee))
		            {
			            dataToSave.Add("UserMoneyTreeData");
		            }
				}
	            
	            // reset previous data
                BracketTournamentRoundData roundData = btData.GetRoundDataFromIndex(btData.RoundIndex);
                // Clears the last game's scores and removes one loss so the round can be played
                // again; these edits are made before the spend request so they go out in the saved
                // BracketTournamentData.
                roundData.FinalScoreUserMostRecentGame = 0;
                roundData.FinalScoreOpponentMostRecentGame = 0;
                roundData.Losses -= 1; //cancel last loss;
                // Reopens the tournament whatever its previous state.
                btData.Complete = false;
                dataToSave.Add("BracketTournamentData");

                Persistence.Currency.SpendCurrency(AppManager.Instance.UserData, currency.ToString(), fee, dataToSave, delegate(ResponseStatus status)
                {
                    NetworkPopupsManager.HideNetworkProgress();

                    if (status == ResponseStatus.NO_ERROR)
                    {
                        if (callback != null) callback();
                    }
                    else
                    {
                        NetworkPopupsManager.ShowNetworkRestart();
                    }
                });
            }
            else
            {
                IAPPopupsManager.ShowNotEnoughCurrencyDialog(currency);
            }            
        }
    }
}
