using UnityEngine;
using System;

/// <summary>
/// A modal message that a profile name can't be used; its OK button closes it.
/// </summary>
public class WrongProfileWindow : Window
{
    /// <summary>
    /// False when the name, the text before the caret '|', is empty or a profile has it already.
    /// </summary>
    public static bool CheckProfiles(string name)
    {
        int caret = name.IndexOf('|');
        if (caret >= 0)
            name = name.Substring(0, caret);
        return name != String.Empty && !GameRoot.Profiles.Items.Exists(p => p.Name == name);
    }

    public static WrongProfileWindow CreateWPW(Window parent, string name, CrossSceneEffect effect)
    {
        GameObject go = new GameObject();
        WrongProfileWindow wnd = go.AddComponent<WrongProfileWindow>();
        if (!wnd.Initialize(parent, null, "Panels/wrongprofile_scene", effect, true))
        {
            Logger.Message("Error create wrong profile name window.");
            UnityEngine.Object.DestroyImmediate(go);
            return null;
        }
        wnd.Position = parent.Position;
        wnd.Depth = parent.MaxDepth - 1f;
        GameRoot.Texts.SplitString(wnd, 0, 40, 400, 100, 7, GameRoot.Texts.GetString(917) + " " + name.Replace("|", String.Empty), TextAlignment.Center);
        wnd.GetButton("OkButton").OnPress += wnd.DestroyImmediate;
        wnd.GetButton("OkButton").OnKeyENTER += wnd.DestroyImmediate;
        wnd.Show(0.2f);
        return wnd;
    }
}
