// Stand-in for the batter's animated bat, which BaseballSim checks against the ball's flight.
/// <summary>
/// Keeps when the swing met the ball's path: the seconds the swing came before (negative) or after
/// the ball reached the plate. GameplayManager sets it when the user swings.
/// </summary>
public class Bat
{
    public float swingTiming;
}
