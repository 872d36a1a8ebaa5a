using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The game's texts by id, from the Resources file Texts, and their layout into windows.
/// </summary>
public class TextsCollection
{
    Dictionary<int, string> mTexts = null;

    /// <summary>
    /// An unknown id is logged and gives an empty string.
    /// </summary>
    public string GetString(int id)
    {
        if (mTexts == null)
            Load();
        string text;
        if (mTexts.TryGetValue(id, out text))
            return text;
        Logger.Message("TextsCollection -> GetString", "no text " + id);
        return String.Empty;
    }

    void Load()
    {
        mTexts = new Dictionary<int, string>();
        TextAsset asset = Resources.Load("Texts") as TextAsset;
        if (asset == null)
        {
            Logger.Message("TextsCollection -> Load", "no texts file");
            return;
        }
        XmlDocument document = new XmlDocument();
        document.LoadXml(asset.text);
        foreach (XmlNode node in document.DocumentElement.SelectNodes("Text"))
            mTexts[Tools.GetAttributeInt(node, "Id")] = node.InnerText;
    }

    /// <summary>
    /// Lays text into wnd as labels of that size, at wnd's MaxDepth, broken at spaces into lines no
    /// wider than width: the first at (x, y), each next one below, as many as height holds.
    /// </summary>
    public List<TextLabel> SplitString(Window wnd, float x, float y, float width, float height, int size, string text, TextAlignment alignment)
    {
        GUIStyle style = new GUIStyle();
        style.fontSize = size;
        List<string> lines = new List<string>();
        string line = String.Empty;
        foreach (string word in text.Split(' '))
        {
            string longer = line.Length == 0 ? word : line + " " + word;
            if (line.Length > 0 && style.CalcSize(new GUIContent(longer)).x > width)
            {
                lines.Add(line);
                line = word;
            }
            else
                line = longer;
        }
        lines.Add(line);

        List<TextLabel> labels = new List<TextLabel>();
        float lineHeight = style.CalcSize(new GUIContent(line)).y;
        for (int i = 0; i < lines.Count && (i + 1) * lineHeight <= height; i++)
        {
            TextLabel label = TextLabel.Create(wnd.gameObject, "default", Tools.Color(153, 31, 12, 255));
            if (label == null)
                break;
            label.Text = lines[i];
            label.TextSize = size;
            label.Depth = wnd.MaxDepth;
            float left = x;
            if (alignment == TextAlignment.Center)
                left -= label.Width / 2f;
            else if (alignment == TextAlignment.Right)
                left -= label.Width;
            label.Position = new Vector3(left, y - i * lineHeight, 0f);
            labels.Add(label);
        }
        return labels;
    }
}
