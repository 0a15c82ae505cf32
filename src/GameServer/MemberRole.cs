namespace ClubFramework
{
    /// <summary>
    /// A member's role in a club.
    /// </summary>
    public enum MemberRole
    {
        GM,
        AssistantGM,
        Member
    }
}
