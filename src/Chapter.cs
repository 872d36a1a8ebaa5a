/*
 * Reads a chapter's name, action string and Level children from an XML element, and writes the
 * same element back with matching attribute names, so Parse and Save round-trip.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;


public class Chapter
{
    public static int 		StageIndex = 0;
    public bool 			IsPlaying = false;
    public string			Name = string.Empty;
	public List<Level>		Levels = new List<Level>();
	public string			ActionString = string.Empty;
	
	public void Parse(XmlNode node)
	{
		Name		= Tools.GetAttributeString(node, "Name");
		ActionString= Tools.GetAttributeString(node, "Action");
		XmlNodeList list = node.SelectNodes("Level");
		
		foreach(XmlNode child in list)
		{
			Level level = new Level();
			// Levels whose Parse returns false are dropped and never saved.
			if(level.Parse(child))
				Levels.Add(level);
		}
    }
	
	public void Save(XmlWriter wr)
	{
		wr.WriteStartElement("Chapter");
			wr.WriteAttributeString("Name", Name);
			wr.WriteAttributeString("Action", ActionString);
			
			foreach(Level level in Levels)
			{
				level.Save(wr);
			}
		wr.WriteEndElement();
	}
}
