using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// The kind of session the user logged in with.
    /// </summary>
    public enum SessionType
    {
        [XmlEnum("DEVICE")]  DEVICE,
        [XmlEnum("FACEBOOK")]  FACEBOOK
    }
}
