/*
 * Shows a modal message window from the "Panels/manyprofile_scene" layout, with text 42 laid out
 * by GameRoot.Texts.SplitString. Pressing OK, or releasing Return, Escape or Space, destroys it at
 * once.
 */
using System;
using System.Text;
using UnityEngine;

public class ManyProfileWindow : Window
{
    public ManyProfileWindow()
    {
    }

    private void Start()
    {

    }
  
    /// <summary>
    /// Polled every frame, so a key release acts exactly like the OK button.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Space))
        {
            this.OkPress();
        }
    }

    private TextLabel tLabel;

    public static ManyProfileWindow Create(DynamicScene callScene, CrossSceneEffect effect)
    {
        GameObject go = new GameObject();
        ManyProfileWindow wnd = go.AddComponent<ManyProfileWindow>();        
        if (!wnd.Initialize(callScene, null, "Panels/manyprofile_scene", effect, true))
        {
            Logger.Message("Error many profile name window.");
            UnityEngine.Object.DestroyImmediate(go);
            return null;            
        }
        // Drawn 10 depth units below the window maximum, with the label on GameRoot.WindowLeyer.
        wnd.Depth = wnd.MaxDepth - 10;
        wnd.tLabel = TextLabel.Create(go, "default", Color.red);
        wnd.tLabel.Depth = GameRoot.WindowLeyer;
        wnd.tLabel.Position = new Vector3(-124, 50, 0);
        wnd.tLabel.TextSize = 7;
        wnd.tLabel.MainColor = Tools.Color(153, 31, 12, 255);

        // The message is split into a 500 by 200 area at text size 7, centred.
        GameRoot.Texts.SplitString(wnd, 0, 0, 500, 200, 7, GameRoot.Texts.GetString(42), TextAlignment.Center);

        wnd.Position = new Vector3(512, 500, 0);

        wnd.GetButton("OkButton").OnPress += wnd.OkPress;
        wnd.GetButton("OkButton").Over = Sprite.Create(go, "ManyProfile", "OkButtonOver");
        wnd.GetButton("OkButton").TextColorTrue = new Color(1, 0.9019608f, 0, 1);

        wnd.ActionProcessing(String.Empty);
        wnd.Show(0.2f);
        return wnd;
    }

    private void OkPress()
    {
        DestroyImmediate();
    }
}
