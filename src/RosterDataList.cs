/*
 * XML-serializable wrapper holding an array of RosterData, each written as a RosterData element.
 */
using System;
using System.Xml.Serialization;

[Serializable]
[XmlTypeAttribute( "RosterDataList" )]
public class RosterDataList : Serializable<RosterDataList>
{
    public RosterDataList()
    {
    }

    [XmlElementAttribute( "RosterData" )]
    public RosterData[] Rosters { get; set; }
}
