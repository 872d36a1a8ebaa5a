using UnityEngine;
using System;
using System.Xml;

/// <summary>
/// A DynamicScene opened over the scene that calls it. A modal window pauses that scene while it
/// is open; the Dark effect lays a dark full-screen layer behind it.
/// </summary>
public class Window : DynamicScene
{
    /// <summary>
    /// The depth in front of all the window holds.
    /// </summary>
    public float MaxDepth = -1f;

    DynamicScene mCallScene = null;
    bool mModal = false;
    Sprite mDark = null;

    /// <summary>
    /// Parses node, or where it is null the XML Resources scene; false when that is missing or
    /// malformed.
    /// </summary>
    public bool Initialize(DynamicScene callScene, XmlNode node, string scene, CrossSceneEffect effect, bool modal)
    {
        if (node == null)
        {
            TextAsset asset = Resources.Load(scene) as TextAsset;
            if (asset == null)
            {
                Logger.Message("Window -> Initialize", "no scene " + scene);
                return false;
            }
            try
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(asset.text);
                node = document.DocumentElement;
            }
            catch (Exception e)
            {
                Logger.Message("Window -> Initialize", scene + ": " + e.Message);
                return false;
            }
        }
        if (!Parse(node))
            return false;

        mCallScene = callScene;
        mModal = modal;
        if (mModal && mCallScene != null)
            mCallScene.Enabled = false;
        if (effect == CrossSceneEffect.Dark)
        {
            mDark = Sprite.Create(GameRoot.Instance.gameObject, "Panels", "Dark");
            mDark.Position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            mDark.Scale = new Vector3(Screen.width, Screen.height, 1f);
            mDark.Depth = 1f;
        }
        return true;
    }

    /// <summary>
    /// Moves MaxDepth one step further to the front.
    /// </summary>
    public void DepthInc()
    {
        MaxDepth -= 1f;
    }

    /// <summary>
    /// The window's step of the frame; false while Enabled is off.
    /// </summary>
    public bool UpdateWindow()
    {
        return UpdateChanger();
    }

    public override void Destroy(float seconds)
    {
        Close();
        base.Destroy(seconds);
    }

    public override void DestroyImmediate()
    {
        Close();
        base.DestroyImmediate();
    }

    /// <summary>
    /// Undoes what modal and Dark did.
    /// </summary>
    void Close()
    {
        if (mModal && mCallScene != null)
            mCallScene.Enabled = true;
        if (mDark != null)
            mDark.DestroyImmediate();
    }
}
