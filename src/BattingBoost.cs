using System;

/// <summary>
/// A batting boost offered before a game: its ID, which is stored in TeamData.BattingBoostID, and
/// its price.
/// </summary>
[Serializable]
public class BattingBoost
{
    public string ID;
    public int Cost;
    public ECurrencyType CurrencyType;
}
