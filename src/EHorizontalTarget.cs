/// <summary>
/// Where across the plate a pitch is aimed, as the catcher sees it. The pitchout targets are wide
/// of the plate on that side.
/// </summary>
public enum EHorizontalTarget
{
    Left,
    Center,
    Right,
    PitchoutLeft,
    PitchoutRight
}
