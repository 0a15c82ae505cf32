using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service SetUserAttributes
    /// </summary>
    [Serializable]
    [XmlType("SetUserAttributesResponse")]
    public partial class SetUserAttributesResponse : SerializableResponse<SetUserAttributesResponse>
    {
    }
}
