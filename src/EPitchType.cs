/// <summary>
/// The kinds of pitch a pitcher throws. TrajectoryManager.pitchData is indexed by this value.
/// </summary>
public enum EPitchType
{
    Fastball,
    Curveball,
    Slider,
    Changeup
}
