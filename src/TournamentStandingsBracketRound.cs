/*
 * Fills one round cell of a tournament bracket view with each side's initial letter, helmet tint,
 * advance line and last-game score. Set draws the user, taken from the app's current user data,
 * against this round's opponent. SetOpponentHatInUserHatSlot instead puts an earlier round's
 * opponent in the user slot and clears the lines and score. Every inspector reference is optional
 * and checked before use, so a cell missing some widgets still fills the rest.
 */
using UnityEngine;

using Zenmetor.Localization;

public class TournamentStandingsBracketRound : MonoBehaviour
{
    /// <summary>
    /// Initial labels take the uniform's light colour and helmets its dark one, with a fallback hex
    /// string passed when that colour is null.
    /// </summary>
    public LocalizedLabelProxy UserInitialLabelProxy;
    public UISprite UserHelmetBase;
    public UISprite UserHelmetBill;
    public UISprite UserHelmetTop;
    public LocalizedLabelProxy OpponentInitialLabelProxy;
    public UISprite OpponentHelmetBase;
    public UISprite OpponentHelmetBill;
    public UISprite OpponentHelmetTop;

    public GameObject UserAdvanceToNextRoundLine;
    public GameObject OpponentAdvanceToNextRoundLine;

    public LocalizedLabelProxy RoundScoreLabelProxy;

    /// <summary>
    /// The user's name must hold at least one character, since its first letter is taken with
    /// Substring(0, 1); the opponent's name may be null and then shows "?".
    /// </summary>
    public void Set(BracketTournamentRoundData btrd)
    {
        if(UserInitialLabelProxy != null)
        {
            UserInitialLabelProxy.text = AppManager.Instance.UserData.Name.Substring(0, 1).ToUpper();
            Color32 color = UniformData.StringToColor(AppManager.Instance.UserData.ActiveUniform.HomeUniform.PrimaryLightColor ?? "0xffffff");
            UserInitialLabelProxy.color = color;
        }

        // The three helmet sprites are tinted together and only when all three are assigned, so a
        // partly wired helmet is left untouched.
        if(UserHelmetBase != null && UserHelmetBill != null && UserHelmetTop != null)
        {
            Color32 color = UniformData.StringToColor(AppManager.Instance.UserData.ActiveUniform.HomeUniform.PrimaryDarkColor ?? "0x000000");
            UserHelmetBase.color = color;
            UserHelmetBill.color = color;
            UserHelmetTop.color = color;
        }

        if (OpponentInitialLabelProxy != null)
        {
            OpponentInitialLabelProxy.text = btrd.OpponentName == null ? "?" : btrd.OpponentName.Substring(0, 1).ToUpper();
            Color32 color = UniformData.StringToColor(btrd.OpponentUniform.HomeUniform.PrimaryLightColor ?? "0xffffff");
            OpponentInitialLabelProxy.color = color;
        }

        if(OpponentHelmetBase != null && OpponentHelmetBill != null && OpponentHelmetTop != null)
        {
            Color32 color = UniformData.StringToColor(btrd.OpponentUniform.HomeUniform.PrimaryDarkColor ?? "0x000000");
            OpponentHelmetBase.color = color;
            OpponentHelmetBill.color = color;
            OpponentHelmetTop.color = color;
        }

        // The lines follow the round record: with Wins 1 and Losses 0 only the user's line shows,
        // and with both at zero both stay hidden.
        if (UserAdvanceToNextRoundLine != null)
        {
            UserAdvanceToNextRoundLine.SetActive(btrd.Wins > 0);
        }

        if (OpponentAdvanceToNextRoundLine != null)
        {
            OpponentAdvanceToNextRoundLine.SetActive(btrd.Losses > 0);
        }

        if (RoundScoreLabelProxy != null)
        {
            // A 0-0 pair counts as no game and clears the label; scores of 21 and 14 fill the
            // localized "{0} - {1}" pattern with 21, then 14.
            if (btrd.FinalScoreUserMostRecentGame != 0 || btrd.FinalScoreOpponentMostRecentGame != 0)
            {
                RoundScoreLabelProxy.text = string.Format(Strings.GetString("{0} - {1}"), btrd.FinalScoreUserMostRecentGame, btrd.FinalScoreOpponentMostRecentGame);
            }
            else
            {
                RoundScoreLabelProxy.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Puts the opponent from an earlier round into the user's slot; an undecided opponent shows
    /// "?", as in Set.
    /// </summary>
    public void SetOpponentHatInUserHatSlot(BracketTournamentRoundData btrdOpponentEarlierRound, BracketTournamentRoundData btrd)
    {
        // The user slot shows the earlier round's opponent, whose name is used directly with
        // Substring(0, 1), so it needs at least one character here.
        if (UserInitialLabelProxy != null)
        {
            UserInitialLabelProxy.text = btrdOpponentEarlierRound.OpponentName.Substring(0, 1).ToUpper();
            Color32 color = UniformData.StringToColor(btrdOpponentEarlierRound.OpponentUniform.HomeUniform.PrimaryLightColor ?? "0xffffff");
            UserInitialLabelProxy.color = color;
        }

        if (UserHelmetBase != null && UserHelmetBill != null && UserHelmetTop != null)
        {
            Color32 color = UniformData.StringToColor(btrdOpponentEarlierRound.OpponentUniform.HomeUniform.PrimaryDarkColor ?? "0x000000");
            UserHelmetBase.color = color;
            UserHelmetBill.color = color;
            UserHelmetTop.color = color;
        }

        if (OpponentInitialLabelProxy != null)
        {
            OpponentInitialLabelProxy.text = btrd.OpponentName == null ? "?" : btrd.OpponentName.Substring(0, 1).ToUpper();
            Color32 color = UniformData.StringToColor(btrd.OpponentUniform.HomeUniform.PrimaryLightColor ?? "0xffffff");
            OpponentInitialLabelProxy.color = color;
        }

        if (OpponentHelmetBase != null && OpponentHelmetBill != null && OpponentHelmetTop != null)
        {
            Color32 color = UniformData.StringToColor(btrd.OpponentUniform.HomeUniform.PrimaryDarkColor ?? "0x000000");
            OpponentHelmetBase.color = color;
            OpponentHelmetBill.color = color;
            OpponentHelmetTop.color = color;
        }

        // Unlike Set, this path ignores btrd's Wins, Losses and scores, so the cell always ends
        // with both lines hidden and an empty score.
        if (UserAdvanceToNextRoundLine != null)
        {
            UserAdvanceToNextRoundLine.SetActive(false);
        }

        if (OpponentAdvanceToNextRoundLine != null)
        {
            OpponentAdvanceToNextRoundLine.SetActive(false);
        }

        if (RoundScoreLabelProxy != null)
        {
            RoundScoreLabelProxy.text = string.Empty;
        }
    }
}
