using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// What the server answers at its game status address: the endpoint the requests go to, or an
    /// error code (0 when there is none) with its description.
    /// </summary>
    [Serializable]
    [XmlRoot("GameStatus")]
    public class GameStatus
    {
        public string EndpointUrl { get; set; }

        public int ErrorCode { get; set; }

        public string ErrorDescription { get; set; }
    }
}
