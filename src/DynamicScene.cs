using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A scene built from XML: the Sprite and Button children it lists, and an Action to carry out.
/// With Enabled off it is paused: its buttons take no input.
/// </summary>
public class DynamicScene : ChangeListener
{
    public enum CrossSceneEffect
    {
        Dark,
        None
    }

    List<Sprite> mSprites = new List<Sprite>();
    List<Button> mButtons = new List<Button>();
    string mAction = String.Empty;

    /// <summary>
    /// Makes the children that node lists; false when one of them can't be made.
    /// </summary>
    public virtual bool Parse(XmlNode node)
    {
        try
        {
            if (node.Attributes["Action"] != null)
                mAction = Tools.GetAttributeString(node, "Action");

            foreach (XmlNode child in node.SelectNodes("Sprite"))
            {
                Sprite sprite = Sprite.Create(gameObject, Tools.GetAttributeString(child, "Atlas"), Tools.GetAttributeString(child, "Texture"));
                if (sprite == null)
                    return false;
                sprite.name = Tools.GetAttributeString(child, "Name");
                sprite.Position = Tools.GetAttributeVector3(child, "Position");
                mSprites.Add(sprite);
            }

            foreach (XmlNode child in node.SelectNodes("Button"))
            {
                Button button = Button.Create(this, child);
                if (button == null)
                    return false;
                mButtons.Add(button);
            }
        }
        catch (Exception e)
        {
            Logger.Message("DynamicScene -> Parse", e.Message);
            return false;
        }
        return true;
    }

    public Sprite GetSprite(string name)
    {
        return mSprites.Find(s => s != null && s.name == name);
    }

    public Button GetButton(string name)
    {
        return mButtons.Find(b => b != null && b.name == name);
    }

    /// <summary>
    /// Carries out commands separated by ';': Show:Name and Hide:Name on the scene's children, and
    /// Close, which closes the scene now. An empty action carries out the scene's own Action.
    /// </summary>
    public void ActionProcessing(string action)
    {
        if (action == String.Empty)
            action = mAction;

        foreach (string command in action.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (command == "Close")
            {
                DestroyImmediate();
                return;
            }
            string[] parts = command.Split(':');
            ChangeListener target = parts.Length == 2 ? GetSprite(parts[1]) : null;
            if (target == null && parts.Length == 2)
                target = GetButton(parts[1]);

            if (target != null && parts[0] == "Show")
                target.Show(0f);
            else if (target != null && parts[0] == "Hide")
                target.Hide(0f);
            else
                Logger.Message("DynamicScene -> ActionProcessing", "can't carry out " + command);
        }
    }
}
