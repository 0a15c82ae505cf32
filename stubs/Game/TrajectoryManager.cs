// Stand-in for the pitch and hit trajectory visuals: keeps only the table of pitch kinds the game reads.
public static class TrajectoryManager
{
    /// <summary>
    /// Which pitcher skill a pitch leans on: velocity (arm), movement (stuff) or change of speed.
    /// </summary>
    public enum PitchStyle
    {
        Power,
        Breaking,
        Offspeed
    }

    public class PitchData
    {
        public PitchStyle pitchStyle;

        public PitchData(PitchStyle style)
        {
            pitchStyle = style;
        }
    }

    /// <summary>
    /// One entry per EPitchType, indexed by its value: fastball, curveball, slider, changeup.
    /// </summary>
    public static readonly PitchData[] pitchData = new PitchData[]
    {
        new PitchData(PitchStyle.Power),
        new PitchData(PitchStyle.Breaking),
        new PitchData(PitchStyle.Breaking),
        new PitchData(PitchStyle.Offspeed)
    };
}
