/// <summary>
/// The kind of game: against a person, against a simulated team, or the tutorial.
/// </summary>
public enum MatchType
{
    Friend,
    RandomOpponent,
    Rematch,
    Simulation,
    ShortSimulation,
    PlayoffSimulation,
    LeagueSimulation,
    TournamentSimulation,
    PrimeEventSimulation,
    Tutorial
}
