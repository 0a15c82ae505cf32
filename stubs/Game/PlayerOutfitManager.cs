// Stand-in for the manager that dresses the player models in the teams' uniforms: keeps which teams are dressed.
using System;
using System.Collections;

[Serializable]
public class PlayerOutfitManager
{
    private bool bInitialized;
    private TeamData homeTeamDressed;
    private TeamData visitingTeamDressed;

    public IEnumerator Init()
    {
        bInitialized = true;
        yield break;
    }

    public IEnumerator UpdateTeamsOnStartOfInning(GameData game)
    {
        homeTeamDressed = game.HomeTeam;
        visitingTeamDressed = game.VisitingTeam;
        yield break;
    }
}
