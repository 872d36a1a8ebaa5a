using UnityEngine;
using System;

/// <summary>
/// A line of text on screen; Position is its left edge.
/// </summary>
public class TextLabel : ChangeListener
{
    public string Text = String.Empty;
    public int TextSize = 10;
    public Color MainColor = Color.white;
    GUIStyle mStyle = null;

    /// <summary>
    /// The drawn width of Text at TextSize.
    /// </summary>
    public float Width
    {
        get { return Size.x; }
    }

    Vector2 Size
    {
        get
        {
            mStyle.fontSize = TextSize;
            return mStyle.CalcSize(new GUIContent(Text));
        }
    }

    /// <summary>
    /// A child of parent with the font Resources Fonts/font; null when there is none.
    /// </summary>
    public static TextLabel Create(GameObject parent, string font, Color color)
    {
        Font fontAsset = Resources.Load("Fonts/" + font) as Font;
        if (fontAsset == null)
        {
            Logger.Message("TextLabel -> Create", "no font " + font);
            return null;
        }
        GameObject go = new GameObject("TextLabel");
        go.transform.parent = parent.transform;
        TextLabel label = go.AddComponent<TextLabel>();
        label.mStyle = new GUIStyle();
        label.mStyle.font = fontAsset;
        label.MainColor = color;
        return label;
    }

    void OnGUI()
    {
        float alpha = DrawAlpha;
        if (Event.current.type != EventType.Repaint || alpha <= 0f)
            return;
        Vector2 size = Size;
        Vector3 position = transform.position;
        mStyle.normal.textColor = MainColor;
        GUI.color = new Color(1f, 1f, 1f, alpha);
        GUI.depth = (int)position.z;
        GUI.Label(new Rect(position.x, Screen.height - position.y, size.x, size.y), Text, mStyle);
    }
}
