using System;
using System.Xml.Serialization;

using UnityEngine;

/// <summary>
/// The colours of one uniform, as "0xRRGGBB" strings.
/// </summary>
[Serializable]
[XmlType("UniformColors")]
public class UniformColors
{
    [XmlAttribute("PrimaryLightColor")]
    public string PrimaryLightColor { get; set; }

    [XmlAttribute("PrimaryDarkColor")]
    public string PrimaryDarkColor { get; set; }
}

/// <summary>
/// A team's uniform. Its home colours are the team's colours (helmet, logo).
/// </summary>
[Serializable]
[XmlType("UniformData")]
public class UniformData : Serializable<UniformData>
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlElement("HomeUniform")]
    public UniformColors HomeUniform { get; set; } = new UniformColors();

    [XmlIgnore]
    public Color32 PrimaryLightColor32
    {
        get { return StringToColor(HomeUniform.PrimaryLightColor); }
    }

    [XmlIgnore]
    public Color32 PrimaryDarkColor32
    {
        get { return StringToColor(HomeUniform.PrimaryDarkColor); }
    }

    /// <summary>
    /// Reads "0xRRGGBB" (the "0x" may be left out) as an opaque colour. A null string reads as 0,
    /// which is black.
    /// </summary>
    public static Color32 StringToColor(string color)
    {
        int rgb = Convert.ToInt32(color, 16);
        return new Color32((byte)((rgb >> 16) & 0xff), (byte)((rgb >> 8) & 0xff), (byte)(rgb & 0xff), 255);
    }
}
