using System;
using System.Xml.Serialization;

/// <summary>
/// The welcome packs a welcome-pack code can give, by how long ago the code's creator registered.
/// </summary>
[Serializable]
[XmlType("WelcomePackages")]
public class WelcomePackages
{
    [XmlElement("WelcomePackage")]
    public WelcomePackage[] Items { get; set; }

    /// <summary>
    /// The pack of the first package whose day limit the registration age is within; null if none.
    /// </summary>
    public WelcomePackInfo GetWelcomePackForGivenUserData(long userCreatedOn, int daysSinceRegistration)
    {
        WelcomePackage package = Items == null ? null : Array.Find(Items, item => daysSinceRegistration <= item.MaxDaysSinceRegistration);
        return package == null ? null : package.WelcomePackInfo;
    }
}

[Serializable]
[XmlType("WelcomePackage")]
public class WelcomePackage
{
    [XmlAttribute("MaxDaysSinceRegistration")]
    public int MaxDaysSinceRegistration { get; set; }

    [XmlElement("WelcomePackInfo")]
    public WelcomePackInfo WelcomePackInfo { get; set; }
}
