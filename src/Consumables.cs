using System;
using System.Xml.Serialization;

/// <summary>
/// The consumable items (energy drinks, ice wraps, bonus games ...), found by category.
/// </summary>
[Serializable]
[XmlType("Consumables")]
public class Consumables
{
    [XmlElement("Consumable")]
    public Consumable[] Items { get; set; }

    /// <summary>
    /// The consumable of the given category; null if none.
    /// </summary>
    public Consumable FindByCategory(string category)
    {
        return Items == null ? null : Array.Find(Items, consumable => consumable.Category == category);
    }
}

[Serializable]
[XmlType("Consumable")]
public class Consumable
{
    /// <summary>
    /// What the item is ("Energy Drink", "Ice Wrap", "Club Ice Wrap" ...): the key that rewards
    /// and owned items use.
    /// </summary>
    [XmlAttribute("Category")]
    public string Category { get; set; }

    /// <summary>
    /// The price of one, bought during a game.
    /// </summary>
    [XmlAttribute("Cost")]
    public int Cost { get; set; }

    [XmlAttribute("CurrencyType")]
    public ECurrencyType CurrencyType { get; set; }
}
