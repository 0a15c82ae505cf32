// Stand-in for the animated batter: keeps who bats, his bat and how he last reacted.
public class Batter
{
    public enum EReaction
    {
        None,
        Hit,
        Miss,
        TapHome
    }

    public PlayerData Data;
    public Bat Bat = new Bat();
    public EReaction reaction;

    public void OnHit()
    {
        reaction = EReaction.Hit;
    }

    public void OnMiss()
    {
        reaction = EReaction.Miss;
    }
}
