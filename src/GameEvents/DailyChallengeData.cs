using System;
using System.Xml.Serialization;

/// <summary>
/// One daily challenge: an objective (what kind of game counts, or stats summed over games) with
/// its requirements (reach an amount of a stat).
/// </summary>
[Serializable]
[XmlType("DailyChallengeData")]
public class DailyChallengeData
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlElement("Objective")]
    public Objective Objective { get; set; }

    public Objective.ObjectiveType GetObjectiveType()
    {
        return Objective.Type;
    }

    /// <summary>
    /// The stat of the challenge's (first) requirement.
    /// </summary>
    public Requirement.TargetType GetTargetType()
    {
        return Objective.Requirements[0].Target;
    }

    /// <summary>
    /// The amount of the given stat that completes the challenge; 0 if it has no such requirement.
    /// </summary>
    public int GetMaxAmount(Requirement.TargetType target)
    {
        Requirement requirement = Objective.Requirements == null ? null : Array.Find(Objective.Requirements, item => item.Target == target);
        return requirement == null ? 0 : requirement.Amount;
    }
}
