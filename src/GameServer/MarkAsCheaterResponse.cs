using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service MarkAsCheater
    /// </summary>
    [Serializable]
    [XmlType("MarkAsCheaterResponse")]
    public partial class MarkAsCheaterResponse : SerializableResponse<MarkAsCheaterResponse>
    {
    }
}
