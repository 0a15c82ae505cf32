using System;
using System.Xml.Serialization;

namespace GameEvents
{
    /// <summary>
    /// Every daily challenge there is, read from Resources/Config/DailyChallenges by LoadConfigs.
    /// </summary>
    [Serializable]
    [XmlType("DailyChallengeList")]
    [XmlRoot("DailyChallengeList")]
    public class DailyChallengeList : Serializable<DailyChallengeList>
    {
        [XmlElement("DailyChallengeData")]
        public DailyChallengeData[] Items { get; set; }

        /// <summary>
        /// The challenge with the given ID; null if none.
        /// </summary>
        public DailyChallengeData GetByID(string id)
        {
            return Items == null ? null : Array.Find(Items, item => item.ID == id);
        }
    }
}
