using UnityEngine;
using System;
using System.Xml;

/// <summary>
/// A button of a DynamicScene: its texture and caption. A click released over it calls OnPress,
/// the Return key released calls OnKeyENTER, while it, and its scene, are Visible and Enabled.
/// A click also carries out its Action, where it has one, through its scene's ActionProcessing.
/// </summary>
public class Button : ChangeListener
{
    public VoidDelegateVoid OnPress = null;
    public VoidDelegateVoid OnKeyENTER = null;
    /// <summary>
    /// Shown in place of the button's own sprite while the mouse is over it.
    /// </summary>
    public Sprite Over = null;
    public Color TextColorTrue = Color.white;

    DynamicScene mScene = null;
    Sprite mSprite = null;
    TextLabel mCaption = null;
    string mAction = String.Empty;

    /// <summary>
    /// A child of scene from a Button element: Name, Atlas, Texture, Position and Text, the id of
    /// its caption, and an optional Action.
    /// </summary>
    public static Button Create(DynamicScene scene, XmlNode node)
    {
        GameObject go = new GameObject(Tools.GetAttributeString(node, "Name"));
        go.transform.parent = scene.transform;
        Button button = go.AddComponent<Button>();
        button.mScene = scene;
        if (node.Attributes["Action"] != null)
            button.mAction = Tools.GetAttributeString(node, "Action");
        button.Position = Tools.GetAttributeVector3(node, "Position");
        button.mSprite = Sprite.Create(go, Tools.GetAttributeString(node, "Atlas"), Tools.GetAttributeString(node, "Texture"));
        button.mCaption = TextLabel.Create(go, "default", button.TextColorTrue);
        if (button.mSprite == null || button.mCaption == null)
            return null;
        button.mCaption.Text = GameRoot.Texts.GetString(Tools.GetAttributeInt(node, "Text"));
        button.mCaption.Depth = -0.5f;
        return button;
    }

    bool IsOver(Vector3 point)
    {
        Vector3 center = mSprite.transform.position;
        Vector3 scale = mSprite.transform.lossyScale;
        return Mathf.Abs(point.x - center.x) <= mSprite.Texture.width * scale.x / 2f
            && Mathf.Abs(point.y - center.y) <= mSprite.Texture.height * scale.y / 2f;
    }

    void Update()
    {
        bool over = IsOver(Input.mousePosition);
        if (Over != null)
        {
            Over.Position = Position;
            Over.Depth = Depth;
            Over.Visible = over;
            mSprite.Visible = !over;
        }
        mCaption.MainColor = TextColorTrue;
        mCaption.Position = new Vector3(-mCaption.Width / 2f, 0f, 0f);

        if (!Visible || !Enabled || !mScene.Visible || !mScene.Enabled)
            return;
        if (over && Input.GetMouseButtonUp(0) && (OnPress != null || mAction != String.Empty))
        {
            if (OnPress != null)
                OnPress();
            if (mAction != String.Empty)
                mScene.ActionProcessing(mAction);
        }
        else if (Input.GetKeyUp(KeyCode.Return) && OnKeyENTER != null)
            OnKeyENTER();
    }
}
