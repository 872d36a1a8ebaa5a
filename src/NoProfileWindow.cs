/*
 * Shows a message window from the "Panels/noprofile_scene" layout with text 30 in a dark red
 * label. Pressing OK, or releasing Return, Escape or Space, calls Destroy with a 0.2 delay instead
 * of destroying the window at once.
 */
using System;
using System.Text;
using UnityEngine;

public class NoProfileWindow : Window
{
    public NoProfileWindow()
    {
    }

    private void Update()
    {
        // Polled every frame, so a key release acts exactly like the OK button.
        if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Space))
        {
            this.OkPress();
        }
    }

    private TextLabel tLabel;

    public static NoProfileWindow Create(DynamicScene callScene, CrossSceneEffect effect)
    {
        GameObject go = new GameObject();
        NoProfileWindow wnd = go.AddComponent<NoProfileWindow>();
        if (!wnd.Initialize(callScene, null, "Panels/noprofile_scene", effect, true))
        {
            Logger.Message("Error wrong profile name window.");
            UnityEngine.Object.DestroyImmediate(go);
            return null;
        }
        wnd.Depth = wnd.MaxDepth - 10;
        wnd.tLabel = TextLabel.Create(go, "default", Color.red);
        wnd.tLabel.Depth = GameRoot.WindowLeyer; 
        // The label is offset relative to the window, which is then placed at (512, 500).
        wnd.tLabel.Position = new Vector3(-124, 50, 0);
        wnd.tLabel.TextSize = 7;
        wnd.tLabel.MainColor = Tools.Color(153, 31, 12, 255);

        wnd.tLabel.Text = GameRoot.Texts.GetString(30);

        wnd.Position = new Vector3(512, 500, 0);

        wnd.GetButton("OkButton").OnPress += wnd.OkPress;
        wnd.GetButton("OkButton").Over = Sprite.Create(go, "NoProfile", "OkButtonOver");

        wnd.Show(0.2f);
        return wnd;
    }

    private void OkPress()
    {
        // Passes 0.2, the same value given to Show when the window opens.
        Destroy(0.2f);
    }
}
