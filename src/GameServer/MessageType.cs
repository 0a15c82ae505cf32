using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Whether a message id belongs to a club or to a game.
    /// </summary>
    public enum MessageType
    {
        [XmlEnum("CLUB")]  CLUB,
        [XmlEnum("GAME")]  GAME
    }
}
