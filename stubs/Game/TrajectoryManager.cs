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
        public EPitchType pitchType;
        public PitchStyle pitchStyle;

        public PitchData(EPitchType type, PitchStyle style)
        {
            pitchType = type;
            pitchStyle = style;
        }
    }

    /// <summary>
    /// One entry per EPitchType, indexed by its value.
    /// </summary>
    public static readonly PitchData[] pitchData = new PitchData[]
    {
        new PitchData(EPitchType.Fastball, PitchStyle.Power),
        new PitchData(EPitchType.Curveball, PitchStyle.Breaking),
        new PitchData(EPitchType.Slider, PitchStyle.Breaking),
        new PitchData(EPitchType.Changeup, PitchStyle.Offspeed)
    };
}
