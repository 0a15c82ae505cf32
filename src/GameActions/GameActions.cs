/*
 * Static entry points that load, create, save and resign games by calling the Persistence layer
 * and then passing the result to a callback supplied by the caller. Most network calls share one
 * pattern: a local Action that refers to itself runs once. On a failed status it increments a
 * counter held by the closure and offers that same Action to NetworkPopupsManager.ShowNetworkRetry
 * until the counter passes RETRY_COUNT, after which ShowNetworkRestart is shown instead. The Start
 * methods find or build an opponent UserData and all lead into CreateGameForUsers. ResignFromGame
 * chains its saves in order: user fields first, then league user data when needed, then the game
 * through SaveGame.
 */
using GameServer;
using Model;
using Persistence;
using Persistence.Utils;
using System;
using System.Collections.Generic;

namespace GameActions
{
    public class GameActions
    {
        /// <summary>
        /// Number of retries offered after the first failed attempt. With 3, failures one to three
        /// each raise retryCount to 1, 2 and 3 and offer a retry; a fourth failure makes it 4,
        /// which is greater than 3, so the restart popup appears instead.
        /// </summary>
        static public int RETRY_COUNT = 3;

        /// <summary>
        /// Fetches every savable attribute for the game with metaData.ID into a new GameData and
        /// passes that game to the callback on success. A null metaData does nothing at all, so the
        /// callback is not invoked.
        /// </summary>
        static public void LoadGame(GameMetaData metaData, Action<GameData> callback)
        {
            if (metaData != null)
            {
                int retryCount = 0;
                // Assigned null first so the lambda below can refer to itself when it is handed to
                // the retry popup; retryCount lives outside the lambda so the count carries over
                // from one attempt to the next.
                Action doLoad = null;
                doLoad = () =>
                {
                    NetworkPopupsManager.ShowNetworkProgress();

                    // A new GameData is built on each attempt, so a retry starts from a fresh
                    // object rather than one filled in by a failed fetch.
                    GameData game = new GameData(metaData.ID);
                    Persistence.Game.GetGameAndAttributes(game, GameData.AllSavableGameAttributes,
                        (status) =>
                        {
                            // Progress is hidden before the status is checked, so it is already
                            // off when the callback runs or when a retry or restart popup appears.
                            NetworkPopupsManager.HideNetworkProgress();
                            if (status == ResponseStatus.NO_ERROR)
                            {
                                if (callback != null)
                                {
                                    callback(game);
                                }
                            }
                            else
                            {
                                retryCount++;
                                if (retryCount <= RETRY_COUNT)
                                {
                                    NetworkPopupsManager.ShowNetworkRetry(doLoad);
                                }
                                else
                                {
                                    NetworkPopupsManager.ShowNetworkRestart();
                                }
                            }
                        }
                    );
                };

                doLoad();
            }
        }

        /// <summary>
        /// Writes every savable attribute of the game. The callback also turns the UI handling on:
        /// with a null callback no progress popup is shown and the result, success or failure, is
        /// ignored, so no retry or restart popup appears.
        /// </summary>
        static public void SaveGame(GameData game, Action callback)
        {
            int retryCount = 0;
            Action doUpdate = null;

            doUpdate = () =>
            {
                if (callback != null)
                {
                    NetworkPopupsManager.ShowNetworkProgress();
                }
                Persistence.Game.SaveGameAttributes(game, GameData.AllSavableGameAttributes,
                    (status) =>
                    {
                        if (callback != null)
                        {
                            // Progress is hidden only on success; on failure this code shows the
                            // retry or restart popup without hiding it first.
                            if (status == ResponseStatus.NO_ERROR)
                            {
                                NetworkPopupsManager.HideNetworkProgress();
                                callback();
                            }
                            else
                            {
                                retryCount++;

                                if (retryCount <= RETRY_COUNT)
                                {
                                    NetworkPopupsManager.ShowNetworkRetry(doUpdate);
                                }
                                else
                                {
                                    NetworkPopupsManager.ShowNetworkRestart();
                                }
                            }
                        }
                    }
                );
            };

            doUpdate();
        }

        /// <summary>
        /// Same flow as SaveGame, but only the two attributes listed below are sent instead of
        /// AllSavableGameAttributes.
        /// </summary>
        static public void SaveHitResult(GameData game, Action callback)
        {
            int retryCount = 0;
            Action doUpdate = null;

            doUpdate = () =>
            {
                if (callback != null)
                {
                    NetworkPopupsManager.ShowNetworkProgress();
                }

                // Rebuilt on each attempt, retries included, with the same two attribute names.
                List<string> AttributesThatMustBeSaved = new List<string>() { "DataSavedWhenHitResultDetermined", "SavedHitResult" };

                Persistence.Game.SaveGameAttributes(game, AttributesThatMustBeSaved,
                    (status) =>
                    {
                        if (callback != null)
                        {
                            if (status == ResponseStatus.NO_ERROR)
                            {
                                NetworkPopupsManager.HideNetworkProgress();
                                callback();
                            }
                            else
                            {
                                retryCount++;

                                if (retryCount <= RETRY_COUNT)
                                {
                                    NetworkPopupsManager.ShowNetworkRetry(doUpdate);
                                }
                                else
                                {
                                    NetworkPopupsManager.ShowNetworkRestart();
                                }
                            }
                        }
                    }
                );
            };

            doUpdate();
        }


        /// <summary>
        /// Marks the game resigned, updates local stats and competition progress, saves the changed
        /// user fields and then saves the game. resignCallback runs after the game save, either
        /// directly or through the win-streak protection dialog.
        /// </summary>
        static public void ResignFromGame(
         GameData activeGame,
         Action resignCallback)
        {
            // Kept apart from resignCallback so the prime event branch can swap in a wrapper while
            // the wrapper still calls, or passes on, the original.
            System.Action callback = resignCallback;

            // The returned flag decides whether end-of-game stats and achievements are
            // recalculated and saved. When it is false, only fields specific to a competition can
            // be added below.
            bool LocalUserResigned =
             GameManager.MarkGameAsResigned(
              activeGame);

            // Can stay empty, for example when the flag is false and the matchup is neither a
            // tournament nor a prime event. SaveManagedUserData is still called, and its
            // completion drives the game save.
            List<string> userFieldsToSave = new List<string>();

            if (LocalUserResigned)
            {
                activeGame.UpdateEndOfGamePlayerStatsForGivenGame();

                GameManager.UpdateAllUserTeamAndPlayerStatsForLocalUser(
                 activeGame);

                userFieldsToSave.Add("UserStatData");
                userFieldsToSave.Add("AgainstTeamStats");
                userFieldsToSave.Add("ForTeamStats");
                userFieldsToSave.Add("PlayerStats");

                // The achievement field joins the save list only when this call returns true.
                if (GameplayManager.Instance.UpdateUserAchievementsAsAppropriate(true))
                {
                    userFieldsToSave.Add("UserAchievementData");
                }
            }

            // League games save their league user data after the user fields. Only this flag is
            // set here; the league save happens in the completion below.
            bool bNeedLeagueSave = false;
            if (activeGame.Matchup == MatchType.TournamentSimulation)
            {
                GameManager.UpdateBracketTournamentInfoForLocalUser(
                 activeGame);
                userFieldsToSave.Add("BracketTournamentData");
            }
            else if (activeGame.Matchup == MatchType.LeagueSimulation)
            {
                bNeedLeagueSave = GameManager.UpdateLeagueInfoAfterHomeGameCompletedByLocalUser(activeGame, true);
            }
            else if (activeGame.Matchup == MatchType.PrimeEventSimulation)
            {
                if (GameManager.UpdatePrimeEventInfoAfterGameCompleted(activeGame, true))
                {
                    userFieldsToSave.Add("PrimeEventData");
                }
                // positive streaks data are not updated after a game, thus, no achievements should be check at this point
                if (GameManager.ShowLossForgiveness == true)
                {
                    // Replaces the completion with a wrapper. When an event is active, the wrapper
                    // shows the post-game protection dialog with the remaining forgives and the
                    // accolade value, and hands resignCallback to the dialog. ShowLossForgiveness
                    // is cleared only on that path; with no active event it stays set and
                    // resignCallback runs directly.
                    callback = () =>
                    {
                        UserClubEventData eventData = AppManager.Instance.UserData.ActiveClubEventData;
                        EventDefinition ev = AppManager.Instance.Configuration.EventsList.GetActiveEvent();
                        if (ev != null)
                        {
                            int nNumRemainingForgiveLosses = eventData.NumberOfRemainingStreakLossForgives;
                            int nForgiveValue = AppManager.Instance.UserData.userClubData.club.ClubAccolades.GetForgiveAccoladeValueForEvent(ev.GetEventID());
                            HUDController.Instance.ShowDialogPostGameWinstreakProtection(nNumRemainingForgiveLosses, nForgiveValue, resignCallback);
                            GameManager.ShowLossForgiveness = false;
                        }
                        else
                        {
                            resignCallback();
                        }
                    };
                }
            }
            else
            {
                // Every other matchup updates progression info but adds no user field to the save.
                GameManager.UpdateProgressionInfoForLocalUser(
                 activeGame);
            }

            // Each branch of this completion ends in SaveGame with callback, so the game save is
            // started only from here, after the user field save has completed.
            AppManager.Instance.UserData.SaveManagedUserData(
             userFieldsToSave,
             () =>
             {
                 // When the league is no longer in the local list, the game is saved without it.
                 if (bNeedLeagueSave)
                 {
                     LeagueData league = AppManager.Instance.UserData.LeagueList.Get(activeGame.CompetitionID);
                     if (league != null)
                     {
                         // The game save waits for the league user data update. Because a callback
                         // is supplied, UpdateLeagueUserData calls it only on success and offers
                         // retries on failure.
                         LeagueActions.UpdateLeagueUserData(league,
                             () =>
                             {
                                 GameActions.SaveGame(
                                  activeGame,
                                  callback);
                             }
                         );
                     }
                     else
                     {
                         GameActions.SaveGame(
                          activeGame,
                          callback);
                     }
                 }
                 else
                 {
                     GameActions.SaveGame(
                      activeGame,
                      callback);
                 }
             });

        }

        /// <summary>
        /// Builds a tutorial game and returns it through the callback in the same call. This method
        /// makes no Persistence call.
        /// </summary>
        static public void CreateTutorialGame(TutorialUserData tutorialUserData, System.Action<GameData> callback)
        {
            GameData game = GameManager.CreateGameTutorial(
              tutorialUserData);

            game.IsTutorial = true;
            game.TutorialStep = 0;

            game.CurrentInningLog = new InningLogEntry();

            if (callback != null)
            {
                callback(game);
            }
        }

        /// <summary>
        /// Creates a game between two users and stores it with all savable attributes and the
        /// member list from GetGameUsers. On success it records the game ID in the current
        /// tournament or prime event round, then passes the game to the callback. If the last
        /// allowed retry also fails, the callback is not invoked.
        /// </summary>
        static public void CreateGameForUsers(
         MatchType matchType,
         UserData user1,
         UserData user2,
         string competitionID,
         double secondsAfterCreatedAtToAutoExpire,
         Action<GameData> callback)
        {
            // Built once, outside the retry action, so every retry sends the same GameData
            // instance and member list.
            GameData game = GameManager.CreateGame(
              matchType,
              user1,
              user2,
              competitionID,
              secondsAfterCreatedAtToAutoExpire);

            List<string> memberIds =
        GameManager.GetGameUsers(matchType, user1, user2);

            int retryCount = 0;
            Action doCreate = null;
            doCreate = () =>
            {
                NetworkPopupsManager.ShowNetworkProgress();
                Persistence.Game.Create(
                    game,
                    memberIds,
                    GameData.AllSavableGameAttributes,
                    (createStatus) =>
                    {
                        NetworkPopupsManager.HideNetworkProgress();

                        if (createStatus == ResponseStatus.NO_ERROR)
                        {
                            // The round's game ID is saved through StoreActions with no callback,
                            // so nothing here reacts to the result of that save before the game
                            // callback runs.
                            if (matchType == MatchType.TournamentSimulation)
                            {
                                AppManager.Instance.UserData.BracketTournamentData.SetGameIDForCurrentRound(game.ID);

                                List<string> userFieldsToSave = new List<string>();
                                userFieldsToSave.Add("BracketTournamentData");

                                StoreActions.SaveAttributes(userFieldsToSave, null);
                            }
                            else if (matchType == MatchType.PrimeEventSimulation)
                            {
                                AppManager.Instance.UserData.PrimeEventData.SetGameIDForCurrentRound(game.ID);

                                List<string> userFieldsToSave = new List<string>();
                                userFieldsToSave.Add("PrimeEventData");

                                StoreActions.SaveAttributes(userFieldsToSave, null);
                            }

                            if (callback != null)
                            {
                                callback(game);
                            }
                        }
                        else
                        {
                            retryCount++;
                            if (retryCount <= RETRY_COUNT)
                            {
                                NetworkPopupsManager.ShowNetworkRetry(doCreate);
                            }
                            else
                            {
                                NetworkPopupsManager.ShowNetworkRestart();
                            }
                        }
                    }
                );
            };

            doCreate();

            // Runs once per call, right after the first attempt starts, whatever the outcome and
            // however many retries follow.
            GameAnalytics.PlayerStartsGame(matchType);
        }

        /// <summary>
        /// Looks up an opponent by nickname. If a user with valid game attributes is found, it
        /// starts a Friend game with the default expiry.
        /// </summary>
        static public void StartNicknameGame(string nickname, Action<GameData> callback)
        {
            NetworkPopupsManager.ShowNetworkProgress();

            UserData opponentUserData = new UserData();
            Persistence.User.FindByNickname(opponentUserData, nickname, Model.GameData.UserAttributesForGame,
              (success) =>
              {
                  // A failed lookup, or a user missing required game attributes, shows the
                  // not-found popup and stops here without invoking the callback. On success the
                  // progress popup is left up, and CreateGameForUsers hides it in its own
                  // completion.
                  if (!success ||
                      (opponentUserData == null) ||
                      !opponentUserData.IsValid(Model.GameData.UserAttributesForGame))
                  {
                      NetworkPopupsManager.ShowNicknameNotFound(nickname);
                      NetworkPopupsManager.HideNetworkProgress();
                  }
                  else
                  {
                      CreateGameForUsers(
                         MatchType.Friend,
                         AppManager.Instance.UserData,
                         opponentUserData,
                         String.Empty,
                         Model.GameData.DefaultAutoExpirationSeconds,
                         callback);
                  }
              }
            );
        }

        /// <summary>
        /// Sends a localized reminder that names the local user. The status is ignored, so the
        /// callback runs after success and failure alike and nothing is retried.
        /// </summary>
        static public void NudgeOpponent(GameMetaData gameMetaData, Action callback)
        {
            NetworkPopupsManager.ShowNetworkProgress();

            // The template is passed to GetString before formatting, so the name is placed into
            // {0} of the text that GetString returns.
            string message = String.Format(Zenmetor.Localization.Strings.GetString("{0} reminds you to take your turn"), AppManager.Instance.UserData.Name);
            Persistence.Game.Nudge(gameMetaData.ID, message,
                (status) =>
                {
                    NetworkPopupsManager.HideNetworkProgress();
                    if (callback != null)
                    {
                        callback();
                    }
                }
            );
        }

        /// <summary>
        /// Same flow as StartNicknameGame, but the lookup is by email, and name is used only in the
        /// error dialog shown when no valid user is found.
        /// </summary>
        static public void StartEmailGame(string email, Action<GameData> callback, string name = "abc")
        {
            NetworkPopupsManager.ShowNetworkProgress();

            UserData opponentUserData = new UserData();
            Persistence.User.FindByEmail(opponentUserData, email, Model.GameData.UserAttributesForGame,
             (success) =>
             {
                 if (!success ||
                     (opponentUserData == null) ||
                     !opponentUserData.IsValid(Model.GameData.UserAttributesForGame))
                 {
                     ShellManager.Instance.ShowErrorMessageDialog(String.Format(Zenmetor.Localization.Strings.GetString("Could not find {0}"), name), null);
                     NetworkPopupsManager.HideNetworkProgress();
                 }
                 else
                 {
                     CreateGameForUsers(
                        MatchType.Friend,
                        AppManager.Instance.UserData,
                        opponentUserData,
                        String.Empty,
                        Model.GameData.DefaultAutoExpirationSeconds,
                        callback);
                 }
             }
           );
        }

        /// <summary>
        /// Starts a ShortSimulation game. Unlike the nickname, email and random paths, a failed or
        /// invalid opponent lookup does not stop it. The opponent falls back to the configured
        /// playoff roster at the user's division rank, so CreateGameForUsers is always called.
        /// </summary>
        static public void StartShortSimGame(Action<GameData> callback)
        {
            NetworkPopupsManager.ShowNetworkProgress();

            // Sent with a null callback, so the result of the score update is not observed here.
            Persistence.MatchMaking.UpdateBonusGameScore(AppManager.Instance.UserData.UserProgressionData.DivisionRank, null);	// Update this verion's score

            UserData opponentData = new UserData();
            // The user's division rank is passed for both rank arguments.
            Persistence.MatchMaking.GetBonusGameOpponent(opponentData, AppManager.Instance.UserData.UserProgressionData.DivisionRank,
                AppManager.Instance.UserData.UserProgressionData.DivisionRank, Model.GameData.UserAttributesForGame,
                (bool success) =>
                {
                    if (!success ||
                        (opponentData == null) ||
                        !opponentData.IsValid(Model.GameData.UserAttributesForGame))
                    {
                        // DivisionRank is used directly as an index into PlayoffRosters.Items, so
                        // it must lie within that list's range. StartPlayoffGame uses getByRank
                        // instead.
                        opponentData = AppManager.Instance.Configuration.PlayoffRosters.Items[AppManager.Instance.UserData.UserProgressionData.DivisionRank];
                    }

                    CreateGameForUsers(
                    MatchType.ShortSimulation,
                      AppManager.Instance.UserData,
                      opponentData,
                      String.Empty,
                      Model.GameData.DefaultAutoExpirationSeconds,
                      callback);
                }
            );
        }

        /// <summary>
        /// Same as StartShortSimGame, except that the game is created as MatchType.Simulation.
        /// </summary>
        static public void StartFullSimGame(Action<GameData> callback)
        {

            NetworkPopupsManager.ShowNetworkProgress();

            Persistence.MatchMaking.UpdateBonusGameScore(AppManager.Instance.UserData.UserProgressionData.DivisionRank, null);	// Update this verion's score

            UserData opponentData = new UserData();
            Persistence.MatchMaking.GetBonusGameOpponent(opponentData, AppManager.Instance.UserData.UserProgressionData.DivisionRank,
                AppManager.Instance.UserData.UserProgressionData.DivisionRank, Model.GameData.UserAttributesForGame,
                (bool success) =>
                {
                    if (!success ||
                        (opponentData == null) ||
                        !opponentData.IsValid(Model.GameData.UserAttributesForGame))
                    {
                        opponentData = AppManager.Instance.Configuration.PlayoffRosters.Items[AppManager.Instance.UserData.UserProgressionData.DivisionRank];
                    }

                    CreateGameForUsers(
                    MatchType.Simulation,
                      AppManager.Instance.UserData,
                      opponentData,
                      String.Empty,
                      Model.GameData.DefaultAutoExpirationSeconds,
                      callback);
                }
            );
        }

        /// <summary>
        /// Searches for a waiting opponent at the user's division rank. On failure it shows the
        /// search-failed popup and does not invoke the callback; otherwise it starts a
        /// RandomOpponent game.
        /// </summary>
        static public void StartRandomGame(Action<GameData> callback)
        {
            Persistence.MatchMaking.UpdateBonusGameScore(AppManager.Instance.UserData.UserProgressionData.DivisionRank, null);	// Update this verion's score

            NetworkPopupsManager.ShowNetworkProgress();

            UserData opponent = new UserData();
            Persistence.MatchMaking.FindUserThatWantsToPlay(
              opponent,
              AppManager.Instance.UserData.UserProgressionData.DivisionRank,
              GameData.UserAttributesForGame,
              (success) =>
              {
                  if (!success ||
                      (opponent == null) ||
                      !opponent.IsValid(GameData.UserAttributesForGame))
                  {
                      NetworkPopupsManager.ShowRandomMatchSearchFailed(null);
                      NetworkPopupsManager.HideNetworkProgress();
                  }
                  else
                  {
                      CreateGameForUsers(
                         MatchType.RandomOpponent,
                         AppManager.Instance.UserData,
                         opponent,
                         String.Empty,
                         GameData.DefaultAutoExpirationSeconds,
                         callback);
                  }
              }
             );
        }

        /// <summary>
        /// Takes the opponent from the configured playoff rosters by division rank and creates the
        /// game at once with a null competition ID. No lookup or progress popup runs before
        /// CreateGameForUsers.
        /// </summary>
        static public void StartPlayoffGame(Action<GameData> callback)
        {
            UserData opponentUserData = AppManager.Instance.Configuration.PlayoffRosters.getByRank(AppManager.Instance.UserData.UserProgressionData.DivisionRank);
            UserData myUserData = AppManager.Instance.UserData;

            CreateGameForUsers(
               MatchType.PlayoffSimulation,
               myUserData,
               opponentUserData,
               null,
               GameData.DefaultAutoExpirationSeconds,
               callback);
        }

        /// <summary>
        /// Because the match type is TournamentSimulation, a successful create also writes the new
        /// game ID into the current bracket round and saves it.
        /// </summary>
        static public void RecreateTournamentGameForRestart(UserData userDataMe, UserData userDataOpponent, Action<GameData> callback)
        {
            CreateGameForUsers(MatchType.TournamentSimulation,
              userDataMe,
              userDataOpponent,
              null,
              GameData.DefaultAutoExpirationSeconds,
              callback);
        }

        /// <summary>
        /// Fetches the opponent's attributes by ID and starts a Friend game. The callback receives
        /// opponentId with a null game when the fetch fails or the user lacks required attributes,
        /// and with the created game once CreateGameForUsers succeeds.
        /// </summary>
        static public void CreateRematchGame(String opponentId, Action<string, GameData> callback)
        {
            UserData opponentUserDataForRematch = new UserData();
            opponentUserDataForRematch.ID = opponentId;
            NetworkPopupsManager.ShowNetworkProgress();
            Persistence.User.GetAttributes(opponentUserDataForRematch, GameData.UserAttributesForGame,
             (response) =>
             {
                 NetworkPopupsManager.HideNetworkProgress();
                 if ((response != ResponseStatus.NO_ERROR) ||
                     (opponentUserDataForRematch == null) ||
                     !opponentUserDataForRematch.IsValid(GameData.UserAttributesForGame))
                 {
                     NetworkPopupsManager.ShowRematchNotFound(opponentUserDataForRematch.Name);
                     if (callback != null)
                     {
                         callback(opponentId, null);
                     }
                 }
                 else
                 {
                     CreateGameForUsers(
                        MatchType.Friend,
                        AppManager.Instance.UserData,
                        opponentUserDataForRematch,
                        String.Empty,
                        GameData.DefaultAutoExpirationSeconds,
                        (game) =>
                        {
                            if (callback != null)
                            {
                                callback(opponentId, game);
                            }
                        }
                        );
                 }
             }
           );
        }
    }
}
