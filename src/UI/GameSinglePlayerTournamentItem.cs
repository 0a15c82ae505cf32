using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// The game item of a single-player tournament: the opponent of a bracket round, with the
/// opponent's logo and the score of the latest game.
/// </summary>
public class GameSinglePlayerTournamentItem : MonoBehaviour
{
    public LocalizedLabelProxy OpponentNameLabelProxy;
    public LocalizedLabelProxy ScoreLabelProxy;
    public TeamLogoItem OpponentLogo;

    /// <summary>
    /// A null round shows the round the user is on in the current tournament.
    /// </summary>
    public void Set(BracketTournamentRoundData round)
    {
        if (round == null)
        {
            BracketTournamentData tournament = AppManager.Instance.UserData.BracketTournamentData;
            round = tournament == null ? null : tournament.GetRoundDataFromIndex(tournament.RoundIndex);
        }
        if (round == null)
        {
            return;
        }

        ScreenUtil.SafeSetText(OpponentNameLabelProxy, string.Format(Strings.GetString("vs. {0}"), round.OpponentName));
        if (round.FinalScoreUserMostRecentGame != 0 || round.FinalScoreOpponentMostRecentGame != 0)
        {
            ScreenUtil.SafeSetText(ScoreLabelProxy, string.Format(Strings.GetString("{0} - {1}"), round.FinalScoreUserMostRecentGame, round.FinalScoreOpponentMostRecentGame));
        }
        else
        {
            ScreenUtil.SafeSetText(ScoreLabelProxy, string.Empty);
        }

        if (OpponentLogo != null && round.OpponentUniform != null)
        {
            OpponentLogo.Set(round.OpponentUniform, round.OpponentName);
        }
    }
}
