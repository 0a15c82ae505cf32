using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// How many items the user owns, by ID (a consumable's category, a draft pick's ID).
/// </summary>
[Serializable]
[XmlType("OwnedItem")]
public class OwnedItem
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Count")]
    public int Count { get; set; }

    /// <summary>
    /// Adds count to the item of the given ID in the list, adding the item first if needed.
    /// </summary>
    public static void AddTo(List<OwnedItem> items, string id, int count)
    {
        OwnedItem item = items.Find(owned => owned.ID == id);
        if (item == null)
        {
            item = new OwnedItem();
            item.ID = id;
            items.Add(item);
        }
        item.Count += count;
    }
}

/// <summary>
/// The consumables (energy drinks, ice wraps, bonus games ...) the user owns, by category.
/// </summary>
[Serializable]
[XmlType("ConsumablesOwned")]
public class ConsumablesOwned
{
    [XmlElement("Consumable")]
    public List<OwnedItem> Items { get; set; } = new List<OwnedItem>();

    public void Add(Consumable consumable, int count)
    {
        OwnedItem.AddTo(Items, consumable.Category, count);
    }

    public int HowManyOwned(string category)
    {
        OwnedItem item = Items.Find(owned => owned.ID == category);
        return item == null ? 0 : item.Count;
    }
}

/// <summary>
/// The draft picks the user owns, by draft pick ID.
/// </summary>
[Serializable]
[XmlType("DraftPicksOwned")]
public class DraftPicksOwned
{
    [XmlElement("DraftPick")]
    public List<OwnedItem> Items { get; set; } = new List<OwnedItem>();

    public void Add(DraftPick draftPick, int count)
    {
        OwnedItem.AddTo(Items, draftPick.ID, count);
    }
}

/// <summary>
/// The unopened mystery boxes the user owns, one entry per box.
/// </summary>
[Serializable]
[XmlType("MysteryBoxesOwned")]
public class MysteryBoxesOwned
{
    [XmlElement("MysteryBox")]
    public List<MysteryBox> Items { get; set; } = new List<MysteryBox>();
}

/// <summary>
/// The players the user owns that hold no roster slot (spares to devour or trade).
/// </summary>
[Serializable]
[XmlType("InactivePlayers")]
public class InactivePlayerList
{
    [XmlElement("PlayerID")]
    public List<string> PlayerIds { get; set; } = new List<string>();
}
