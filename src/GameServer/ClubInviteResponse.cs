/*
 * ClubInvite result type with no fields of its own; only inherited SerializableResponse members
 * carry data.
 */
using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubInvite
    /// </summary>
    [Serializable]
    [XmlType("ClubInviteResponse")]
    public partial class ClubInviteResponse : SerializableResponse<ClubInviteResponse>
    {
        public ClubInviteResponse()
        {
        }			
  }
}
