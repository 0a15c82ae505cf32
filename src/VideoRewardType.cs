/// <summary>
/// What a rewarded video is played for; None when no item video is playing.
/// </summary>
public enum VideoRewardType
{
    None,
    Gold,
    Tournament,
    Prime,
    Energy
}
