/// <summary>
/// The height a pitch is aimed at in the strike zone.
/// </summary>
public enum EVerticalTarget
{
    High,
    Medium,
    Low
}
