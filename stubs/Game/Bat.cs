// Stand-in for the batter's animated bat, which BaseballSim checks against the ball's flight.
/// <summary>
/// Has no state of its own here: the swing is kept by GameplayManager and the flight by Ball.
/// </summary>
public class Bat
{
}
