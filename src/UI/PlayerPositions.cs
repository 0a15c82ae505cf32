/// <summary>
/// The short names of the positions, as a scorecard writes them.
/// </summary>
public static class PlayerPositions
{
    /// <summary>
    /// Returns the fixed short code for each known position; the result is shown as it is and is
    /// not localised.
    /// </summary>
    public static string Abbr(EPlayerPosition position)
    {
        switch (position)
        {
            case EPlayerPosition.Catcher:
                return "C";
            case EPlayerPosition.FirstBase:
                return "1B";
            case EPlayerPosition.SecondBase:
                return "2B";
            case EPlayerPosition.ThirdBase:
                return "3B";
            case EPlayerPosition.Shortstop:
                return "SS";
            case EPlayerPosition.LeftField:
                return "LF";
            case EPlayerPosition.CenterField:
                return "CF";
            case EPlayerPosition.RightField:
                return "RF";
            case EPlayerPosition.DesignatedHitter:
                return "DH";
            // Pitchers are split by role, starter and reliever, rather than sharing one code.
            case EPlayerPosition.StartingPitcher:
                return "SP";
            case EPlayerPosition.ReliefPitcher:
                return "RP";
            // Any other value falls back to the enum member's name, or its number when it names no
            // member, so the label is never left empty.
            default:
                return position.ToString();
        }
    }
}
