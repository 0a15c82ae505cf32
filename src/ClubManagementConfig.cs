using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using ClubFramework;

/// <summary>
/// Club rules: who may reach clubs, how many members a club holds, the role a joining member gets
/// and the actions each role may take.
/// </summary>
[Serializable]
[XmlType("ClubManagementConfig")]
public class ClubManagementConfig
{
    [XmlAttribute("minProgressionRankToAccessClubs")]
    public int minProgressionRankToAccessClubs { get; set; }

    [XmlAttribute("overallMemberLimit")]
    public int overallMemberLimit { get; set; }

    [XmlAttribute("defaultJoinMemberRole")]
    public MemberRole defaultJoinMemberRole { get; set; }

    [XmlElement("GMAction")]
    public string[] GMActions { get; set; }

    [XmlElement("AssistantGMAction")]
    public string[] AssistantGMActions { get; set; }

    [XmlElement("MemberAction")]
    public string[] MemberActions { get; set; }

    /// <summary>
    /// The actions a role may take (a new list).
    /// </summary>
    public List<string> GetRoleActions(MemberRole role)
    {
        string[] actions;
        switch (role)
        {
            case MemberRole.GM:
                actions = GMActions;
                break;
            case MemberRole.AssistantGM:
                actions = AssistantGMActions;
                break;
            default:
                actions = MemberActions;
                break;
        }
        return actions == null ? new List<string>() : new List<string>(actions);
    }
}
