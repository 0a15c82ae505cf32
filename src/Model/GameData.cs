using System;
using System.Collections.Generic;
using System.Globalization;

using Persistence;

namespace Model
{
    /// <summary>
    /// One game: both teams, the scoreboard, the current half inning's log and whose turn it is.
    /// It is saved on the server as named attributes (AllSavableGameAttributes), each the XML or the
    /// text of one part, and listed in the user's game list through its GameMetaData.
    /// </summary>
    public class GameData : IGameData
    {
        public const int REGULATION_INNINGS = 9;

        /// <summary>
        /// A game ends by itself this long after its creation: one week.
        /// </summary>
        public const double DefaultAutoExpirationSeconds = 7 * 24 * 60 * 60;

        public static readonly List<string> AllSavableGameAttributes = new List<string>()
        {
            "HomeTeam", "VisitingTeam", "Scoreboard", "CurrentInningLog", "Matchup", "CompetitionID",
            "NextTurnUserID", "Complete", "ResignedBy", "AutoExpirationSeconds",
            "DataSavedWhenHitResultDetermined", "SavedHitResult"
        };

        /// <summary>
        /// The user attributes that a team in a game is made from.
        /// </summary>
        public static readonly List<string> UserAttributesForGame = new List<string>()
        {
            "RosterData", "UpgradesOwned", "Gameplan", "ActiveUniformID", "UserProgressionData", "LastKnownClubName"
        };

        private string nextTurnUserID;

        public GameData()
        {
            Scoreboard = new ScoreboardData();
            CurrentInningLog = new InningLogEntry();
            AutoExpirationSeconds = DefaultAutoExpirationSeconds;
        }

        public GameData(string id) : this()
        {
            ID = id;
        }

        public string ID { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public TeamData HomeTeam { get; set; }

        public TeamData VisitingTeam { get; set; }

        public ScoreboardData Scoreboard { get; set; }

        public InningLogEntry CurrentInningLog { get; set; }

        public MatchType Matchup { get; set; }

        /// <summary>
        /// The league, tournament or event the game belongs to; empty for other games.
        /// </summary>
        public string CompetitionID { get; set; }

        public bool Complete { get; set; }

        /// <summary>
        /// The user ID of the player who resigned; that team loses whatever the score.
        /// </summary>
        public string ResignedBy { get; set; }

        public double AutoExpirationSeconds { get; set; }

        /// <summary>
        /// Set with SavedHitResult when a play's outcome is saved before the play is shown, so a
        /// reloaded game plays it out instead of rolling it again.
        /// </summary>
        public bool DataSavedWhenHitResultDetermined { get; set; }

        public BaseballSim.EHitResult SavedHitResult { get; set; }

        // The tutorial game is built locally and never saved.
        public bool IsTutorial { get; set; }

        public int TutorialStep { get; set; }

        public PlayerData PlayerOnFirstData
        {
            get { return AppManager.Instance.PlayerDataList.getByID(Scoreboard.PlayerOnFirst); }
        }

        public PlayerData PlayerOnSecondData
        {
            get { return AppManager.Instance.PlayerDataList.getByID(Scoreboard.PlayerOnSecond); }
        }

        /// <summary>
        /// The signed-in user's team.
        /// </summary>
        public TeamData UserTeam
        {
            get { return IsCurrentUserVisitingTeam() ? VisitingTeam : HomeTeam; }
        }

        public TeamData OpponentTeam
        {
            get { return IsCurrentUserVisitingTeam() ? HomeTeam : VisitingTeam; }
        }

        /// <summary>
        /// The visitors bat in the top half, the home team from the middle of the inning on.
        /// </summary>
        public TeamData BattingTeam
        {
            get { return Scoreboard.InningHalf == EInningHalf.Top ? VisitingTeam : HomeTeam; }
        }

        public TeamData FieldingTeam
        {
            get { return Scoreboard.InningHalf == EInningHalf.Top ? HomeTeam : VisitingTeam; }
        }

        public string NextTurnUserID()
        {
            return nextTurnUserID;
        }

        /// <summary>
        /// A turn that names neither team's user is given to the user whose team bats next: the
        /// visitors in the top half, the home team otherwise.
        /// </summary>
        public string GetValidNextTurnID()
        {
            if (nextTurnUserID == null || (nextTurnUserID != HomeTeam.UserID && nextTurnUserID != VisitingTeam.UserID))
            {
                bool bHomeBatsNext = Scoreboard.InningHalf == EInningHalf.Middle || Scoreboard.InningHalf == EInningHalf.Bottom;
                nextTurnUserID = bHomeBatsNext ? HomeTeam.UserID : VisitingTeam.UserID;
            }
            return nextTurnUserID;
        }

        /// <summary>
        /// Gives the turn to the user whose team bats next.
        /// </summary>
        public void GiveTurnToNextBattingTeam()
        {
            nextTurnUserID = null;
            GetValidNextTurnID();
        }

        public bool IsYourTurn()
        {
            return !Complete && GetValidNextTurnID() == AppManager.Instance.UserData.ID;
        }

        public bool IsCurrentUserVisitingTeam()
        {
            return VisitingTeam.UserID == AppManager.Instance.UserData.ID;
        }

        public bool DidCurrentUserWon()
        {
            TeamData winner = GetWinningTeam();
            return winner != null && winner.UserID == AppManager.Instance.UserData.ID;
        }

        /// <summary>
        /// Over when a team resigned, or from the ninth inning on when the home team leads after a
        /// top half or at any time in a bottom half, or when the visitors lead after a bottom half.
        /// A half is over at three outs, or once the scoreboard has moved on to Middle.
        /// </summary>
        public bool IsGameNowOver()
        {
            if (Complete || !string.IsNullOrEmpty(ResignedBy))
            {
                return true;
            }
            if (Scoreboard.Inning < REGULATION_INNINGS)
            {
                return false;
            }

            bool bHalfOver = Scoreboard.Outs >= 3;
            switch (Scoreboard.InningHalf)
            {
                case EInningHalf.Top:
                    return bHalfOver && Scoreboard.HomeTeamScore > Scoreboard.VisitingTeamScore;
                case EInningHalf.Middle:
                    return Scoreboard.HomeTeamScore > Scoreboard.VisitingTeamScore;
                default:
                    return Scoreboard.HomeTeamScore > Scoreboard.VisitingTeamScore ||
                        (bHalfOver && Scoreboard.VisitingTeamScore > Scoreboard.HomeTeamScore);
            }
        }

        /// <summary>
        /// iBase is 1, 2 or 3.
        /// </summary>
        public bool ManOnBase(int iBase)
        {
            string id;
            switch (iBase)
            {
                case 1: id = Scoreboard.PlayerOnFirst; break;
                case 2: id = Scoreboard.PlayerOnSecond; break;
                case 3: id = Scoreboard.PlayerOnThird; break;
                default: throw new ArgumentOutOfRangeException("iBase", iBase, "A base is 1, 2 or 3.");
            }
            return !string.IsNullOrEmpty(id) && id != ScoreboardData.EMPTY_BASE;
        }

        /// <summary>
        /// The localisation key that describes the runners on base.
        /// </summary>
        public string MenOnBaseStringID()
        {
            bool bFirst = ManOnBase(1);
            bool bSecond = ManOnBase(2);
            bool bThird = ManOnBase(3);

            if (bFirst && bSecond && bThird)
            {
                return "Bases Loaded";
            }
            else if (bFirst && bSecond)
            {
                return "Men on 1st and 2nd";
            }
            else if (bFirst && bThird)
            {
                return "Men on 1st and 3rd";
            }
            else if (bSecond && bThird)
            {
                return "Men on 2nd and 3rd";
            }
            else if (bFirst)
            {
                return "Man on 1st";
            }
            else if (bSecond)
            {
                return "Man on 2nd";
            }
            else if (bThird)
            {
                return "Man on 3rd";
            }
            return "Bases Empty";
        }

        // The start-of-game choices below are offered only on the user's first turn of a game,
        // that is until the user's team has FirstTurnUpdate set, and never in the tutorial.

        /// <summary>
        /// An ice wrap may swap the user's starting pitcher only before he has pitched.
        /// </summary>
        public bool IsStartingPitcherSwapAllowed()
        {
            TeamData team = UserTeam;
            return IsUsersFirstTurn() && team.CurrentPitcherInningsPitched == 0 &&
                (team.UsedPitchers == null || team.UsedPitchers.Length <= 1);
        }

        /// <summary>
        /// A handicap is offered against another person when the user's team rates lower overall.
        /// </summary>
        public bool IsHandicapChoiceAllowed()
        {
            if (!IsUsersFirstTurn() || (Matchup != MatchType.Friend && Matchup != MatchType.Rematch && Matchup != MatchType.RandomOpponent))
            {
                return false;
            }
            if (HomeTeam.BoxScoreOrderPitchers == null || HomeTeam.BoxScoreOrderPitchers.Length == 0 ||
                VisitingTeam.BoxScoreOrderPitchers == null || VisitingTeam.BoxScoreOrderPitchers.Length == 0)
            {
                return false;
            }
            return UserTeam.HowManyOverallCheckmarksInComparison(OpponentTeam) < 0;
        }

        /// <summary>
        /// A batting boost is offered while the user's team has none.
        /// </summary>
        public bool IsBattingBoostChoiceAllowed()
        {
            return IsUsersFirstTurn() && string.IsNullOrEmpty(UserTeam.BattingBoostID);
        }

        /// <summary>
        /// The team comparison is shown by itself at the start of the user's first turn.
        /// </summary>
        public bool IsAutoMatchupScreenAppropriate()
        {
            return IsUsersFirstTurn();
        }

        private bool IsUsersFirstTurn()
        {
            return !IsTutorial && !Complete && !UserTeam.FirstTurnUpdate;
        }

        /// <summary>
        /// Counts the finished game in both teams' stats: a game played for the team and for every
        /// player in its box score, a win or a loss for the team, and the pitchers' decisions.
        /// </summary>
        public void UpdateEndOfGamePlayerStatsForGivenGame()
        {
            TeamData winner = GetWinningTeam();

            foreach (TeamData team in new TeamData[] { HomeTeam, VisitingTeam })
            {
                team.TeamStats.Add(EStats.GamesPlayed, 1);
                if (winner != null)
                {
                    team.TeamStats.Add(team == winner ? EStats.Wins : EStats.Losses, 1);
                }

                HashSet<string> players = new HashSet<string>();
                if (team.BoxScoreOrderBatters != null)
                {
                    players.UnionWith(team.BoxScoreOrderBatters);
                }
                if (team.BoxScoreOrderPitchers != null)
                {
                    players.UnionWith(team.BoxScoreOrderPitchers);
                }
                foreach (string id in players)
                {
                    team.PlayerStats.Add(id, EStats.GamesPlayed, 1);
                }
            }

            if (winner != null)
            {
                TeamData loser = winner == HomeTeam ? VisitingTeam : HomeTeam;
                AddPitcherDecision(winner, winner.PotentialWinningPitcher, EStats.Wins);
                AddPitcherDecision(winner, winner.PotentialSavePitcher, EStats.Saves);
                AddPitcherDecision(loser, loser.PotentialLosingPitcher, EStats.Losses);
            }
        }

        public GameMetaData ToMetaData()
        {
            GameMetaData meta = new GameMetaData();
            meta.ID = ID;
            meta.Matchup = Matchup;
            meta.CompetitionID = CompetitionID;

            meta.HomeTeamUserID = HomeTeam.UserID;
            meta.HomeTeamName = HomeTeam.Name;
            meta.HomeTeamScore = Scoreboard.HomeTeamScore;
            if (HomeTeam.Uniform != null && HomeTeam.Uniform.HomeUniform != null)
            {
                meta.HomeTeamPrimaryLightColor = HomeTeam.Uniform.HomeUniform.PrimaryLightColor;
                meta.HomeTeamPrimaryDarkColor = HomeTeam.Uniform.HomeUniform.PrimaryDarkColor;
            }

            meta.VisitingTeamUserID = VisitingTeam.UserID;
            meta.VisitingTeamName = VisitingTeam.Name;
            meta.VisitingTeamScore = Scoreboard.VisitingTeamScore;
            if (VisitingTeam.Uniform != null && VisitingTeam.Uniform.HomeUniform != null)
            {
                meta.VisitingTeamPrimaryLightColor = VisitingTeam.Uniform.HomeUniform.PrimaryLightColor;
                meta.VisitingTeamPrimaryDarkColor = VisitingTeam.Uniform.HomeUniform.PrimaryDarkColor;
            }

            meta.Inning = Scoreboard.Inning;
            meta.InningHalf = Scoreboard.InningHalf;
            meta.NextTurnUserID = nextTurnUserID;
            meta.Complete = Complete;
            meta.ResignedBy = ResignedBy;
            return meta;
        }

        public string ToMetaDataXML()
        {
            return ToMetaData().ToXML();
        }

        public Dictionary<string, string> ToAttributes(List<string> attributeNames)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            foreach (string name in attributeNames)
            {
                string value = GetAttributeValue(name);
                if (value != null)
                {
                    attributes[name] = value;
                }
            }
            return attributes;
        }

        /// <summary>
        /// Names it does not know are left alone.
        /// </summary>
        public void FromAttributes(Dictionary<string, string> gameAttributes)
        {
            foreach (KeyValuePair<string, string> attribute in gameAttributes)
            {
                string value = attribute.Value;
                switch (attribute.Key)
                {
                    case "HomeTeam": HomeTeam = TeamData.FromXML(value); break;
                    case "VisitingTeam": VisitingTeam = TeamData.FromXML(value); break;
                    case "Scoreboard": Scoreboard = ScoreboardData.FromXML(value); break;
                    case "CurrentInningLog": CurrentInningLog = InningLogEntry.FromXML(value); break;
                    case "Matchup": Matchup = (MatchType)Enum.Parse(typeof(MatchType), value); break;
                    case "CompetitionID": CompetitionID = value; break;
                    case "NextTurnUserID": nextTurnUserID = value; break;
                    case "Complete": Complete = bool.Parse(value); break;
                    case "ResignedBy": ResignedBy = value; break;
                    case "AutoExpirationSeconds": AutoExpirationSeconds = double.Parse(value, CultureInfo.InvariantCulture); break;
                    case "DataSavedWhenHitResultDetermined": DataSavedWhenHitResultDetermined = bool.Parse(value); break;
                    case "SavedHitResult": SavedHitResult = (BaseballSim.EHitResult)Enum.Parse(typeof(BaseballSim.EHitResult), value); break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Null for a part the game does not have, and for an unknown name.
        /// </summary>
        private string GetAttributeValue(string name)
        {
            switch (name)
            {
                case "HomeTeam": return HomeTeam == null ? null : HomeTeam.ToXML();
                case "VisitingTeam": return VisitingTeam == null ? null : VisitingTeam.ToXML();
                case "Scoreboard": return Scoreboard == null ? null : Scoreboard.ToXML();
                case "CurrentInningLog": return CurrentInningLog == null ? null : CurrentInningLog.ToXML();
                case "Matchup": return Matchup.ToString();
                case "CompetitionID": return CompetitionID;
                case "NextTurnUserID": return nextTurnUserID;
                case "Complete": return Complete.ToString();
                case "ResignedBy": return ResignedBy;
                case "AutoExpirationSeconds": return AutoExpirationSeconds.ToString(CultureInfo.InvariantCulture);
                case "DataSavedWhenHitResultDetermined": return DataSavedWhenHitResultDetermined.ToString();
                case "SavedHitResult": return SavedHitResult.ToString();
                default: return null;
            }
        }

        /// <summary>
        /// The team that did not resign, else the team with more runs; null for a tie.
        /// </summary>
        private TeamData GetWinningTeam()
        {
            if (!string.IsNullOrEmpty(ResignedBy))
            {
                return ResignedBy == HomeTeam.UserID ? VisitingTeam : HomeTeam;
            }
            if (Scoreboard.HomeTeamScore > Scoreboard.VisitingTeamScore)
            {
                return HomeTeam;
            }
            if (Scoreboard.VisitingTeamScore > Scoreboard.HomeTeamScore)
            {
                return VisitingTeam;
            }
            return null;
        }

        private static void AddPitcherDecision(TeamData team, string pitcherID, EStats decision)
        {
            if (!string.IsNullOrEmpty(pitcherID))
            {
                team.PlayerStats.Add(pitcherID, decision, 1);
            }
        }
    }
}
