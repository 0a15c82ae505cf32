using System;

/// <summary>
/// A batting boost offered before a game.
/// </summary>
[Serializable]
public class BattingBoost
{
}
