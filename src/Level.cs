using System;
using System.Xml;

/// <summary>
/// A level of a Chapter, read from and written to a Level element.
/// </summary>
public class Level
{
    public string Name = String.Empty;

    /// <summary>
    /// False when an attribute is missing or malformed.
    /// </summary>
    public bool Parse(XmlNode node)
    {
        try
        {
            Name = Tools.GetAttributeString(node, "Name");
        }
        catch (Exception e)
        {
            Logger.Message("Level -> Parse", e.Message);
            return false;
        }
        return true;
    }

    public void Save(XmlWriter wr)
    {
        wr.WriteStartElement("Level");
        wr.WriteAttributeString("Name", Name);
        wr.WriteEndElement();
    }
}
