using System;
using System.Xml.Serialization;

/// <summary>
/// The A/B tests that can be running.
/// </summary>
[Serializable]
[XmlType("ABTests")]
public class ABTests
{
    [XmlElement("ABTest")]
    public ABTest[] Items { get; set; }

    /// <summary>
    /// The test with the given name; null if none.
    /// </summary>
    public ABTest FindByName(string name)
    {
        return Items == null ? null : Array.Find(Items, test => test.Name == name);
    }
}

[Serializable]
[XmlType("ABTest")]
public class ABTest
{
    [XmlAttribute("TestID")]
    public string TestID { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("Active")]
    public bool Active { get; set; }
}
