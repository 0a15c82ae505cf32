using UnityEngine;

using GameActions;

/// <summary>
/// The Compete section's Tournaments tab: the standings of the user's bracket tournament and, while
/// the user is in no tournament, one join button per configured bracket tournament.
/// </summary>
public class CompeteTournamentsMenu : ShellMenu
{
    public TournamentStandingsItem StandingsItem;

    /// <summary>
    /// Holds the join buttons that Init makes, one per tournament of the configuration.
    /// </summary>
    public GameObject JoinButtonsRoot;

    /// <summary>
    /// Makes the join buttons: an object named "Join" + the tournament's ID, tapped to join it,
    /// with a label giving the tournament's name and entry fee.
    /// </summary>
    public override void Init()
    {
        base.Init();

        BracketTournament[] tournaments = AppManager.Instance.Configuration.BracketTournaments.Items ?? new BracketTournament[0];
        foreach (BracketTournament tournament in tournaments)
        {
            GameObject joinObject = new GameObject("Join" + tournament.ID);
            joinObject.transform.parent = JoinButtonsRoot.transform;
            joinObject.AddComponent<Collider>();
            joinObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => JoinPressed(tournament)));

            GameObject labelObject = new GameObject("Label");
            labelObject.transform.parent = joinObject.transform;
            labelObject.AddComponent<LocalizedLabelProxy>().text = string.Format("{0}: {1} {2}", tournament.Name, tournament.EntryFeeAmount, tournament.EntryFeeCurrencyType);
        }
    }

    /// <summary>
    /// The standings show while the user plays a tournament or has a reward to collect, and after a
    /// finished one until its results are dismissed; the join buttons show while the user is in no
    /// tournament.
    /// </summary>
    public override void Refresh()
    {
        BracketTournamentData data = AppManager.Instance.UserData.BracketTournamentData;
        bool inNoTournament = BracketTournamentStatus.GetBracketTournamentStatus() == EBracketTournamentStatus.NotInTournament;
        bool showStandings = !inNoTournament || (data != null && data.Complete && !data.PostTourneyMenuDismissed);

        StandingsItem.gameObject.SetActive(showStandings);
        if (showStandings)
        {
            // The item only keeps the action to pass it back to its own Set; it never calls it.
            StandingsItem.Set(data, null);
        }
        JoinButtonsRoot.SetActive(inNoTournament);
    }

    /// <summary>
    /// Pays the entry fee and draws the opponents; the menu is redrawn once the user is in.
    /// </summary>
    private void JoinPressed(BracketTournament tournament)
    {
        TournamentActions.StartSinglePlayerTournament(tournament, Refresh);
    }
}
