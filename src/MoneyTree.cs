using System;
using System.Xml.Serialization;

/// <summary>
/// The money tree: stadiums and endorsements that pay the user hard currency each day.
/// </summary>
[Serializable]
[XmlType("MoneyTree")]
public class MoneyTree
{
    [XmlElement("MoneyTreeStadiums")]
    public MoneyTreeStadiums MoneyTreeStadiums { get; set; }

    [XmlElement("MoneyTreeEndorsements")]
    public MoneyTreeEndorsements MoneyTreeEndorsements { get; set; }
}

[Serializable]
[XmlType("MoneyTreeStadiums")]
public class MoneyTreeStadiums
{
    [XmlElement("MoneyTreeStadium")]
    public MoneyTreeStadium[] Items { get; set; }

    /// <summary>
    /// The stadium with the given ID; null if none.
    /// </summary>
    public MoneyTreeStadium GetMoneyTreeStadiumByID(string id)
    {
        return Items == null ? null : Array.Find(Items, stadium => stadium.ID == id);
    }
}

/// <summary>
/// A stadium: the gold it pays once when bought, and its levels, each reached by spending gold.
/// </summary>
[Serializable]
[XmlType("MoneyTreeStadium")]
public class MoneyTreeStadium
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("GoldOnPurchase")]
    public int GoldOnPurchase { get; set; }

    [XmlElement("MoneyTreeStadiumLevel")]
    public MoneyTreeStadiumLevel[] Levels { get; set; }

    /// <summary>
    /// The given level; null past the last one.
    /// </summary>
    public MoneyTreeStadiumLevel GetStadiumLevel(int level)
    {
        return Levels == null ? null : Array.Find(Levels, item => item.Level == level);
    }
}

[Serializable]
[XmlType("MoneyTreeStadiumLevel")]
public class MoneyTreeStadiumLevel
{
    [XmlAttribute("Level")]
    public int Level { get; set; }

    [XmlAttribute("GoldPerDay")]
    public int GoldPerDay { get; set; }

    /// <summary>
    /// Gold the user must spend at this level to reach the next one.
    /// </summary>
    [XmlAttribute("GoldSpendNeeded")]
    public int GoldSpendNeeded { get; set; }
}

[Serializable]
[XmlType("MoneyTreeEndorsements")]
public class MoneyTreeEndorsements
{
    [XmlElement("MoneyTreeEndorsement")]
    public MoneyTreeEndorsement[] Items { get; set; }

    /// <summary>
    /// The endorsement with the given ID; null if none.
    /// </summary>
    public MoneyTreeEndorsement GetMoneyTreeEndorsementByID(string id)
    {
        return Items == null ? null : Array.Find(Items, endorsement => endorsement.ID == id);
    }
}

/// <summary>
/// An endorsement: it runs for DaysBeforeExpire days from when it is got, at the level got.
/// </summary>
[Serializable]
[XmlType("MoneyTreeEndorsement")]
public class MoneyTreeEndorsement
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("DaysBeforeExpire")]
    public int DaysBeforeExpire { get; set; }

    [XmlElement("MoneyTreeEndorsementLevel")]
    public MoneyTreeEndorsementLevel[] Levels { get; set; }

    /// <summary>
    /// The given level; null past the last one.
    /// </summary>
    public MoneyTreeEndorsementLevel GetEndorsementLevel(int level)
    {
        return Levels == null ? null : Array.Find(Levels, item => item.Level == level);
    }
}

[Serializable]
[XmlType("MoneyTreeEndorsementLevel")]
public class MoneyTreeEndorsementLevel
{
    [XmlAttribute("Level")]
    public int Level { get; set; }

    [XmlAttribute("GoldOnPurchase")]
    public int GoldOnPurchase { get; set; }

    [XmlAttribute("GoldPerDay")]
    public int GoldPerDay { get; set; }
}
