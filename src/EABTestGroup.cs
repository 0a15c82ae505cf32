/// <summary>
/// The group of an A/B test that a user was put in.
/// </summary>
public enum EABTestGroup
{
    Control,
    Test
}
