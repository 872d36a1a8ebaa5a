/*
 * Checks scene parsing: ScrolledPocket and Window build their sprites and buttons from a Scene XML
 * element, apply Show and Hide actions, and refuse a missing scene, texture or attribute. Node
 * turns a literal into the root element that Initialize takes.
 */
using System.Xml;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    static XmlNode Node(string xml)
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml(xml);
        return document.DocumentElement;
    }

    [Fact]
    public void AScrolledPocketParsesTheSpritesAndButtonsItLists()
    {
        ScrolledPocket pocket = new GameObject("Pocket").AddComponent<ScrolledPocket>();

        // Each listed Sprite and Button gets the "x;y;z" Position from its attribute.
        Assert.True(pocket.Initialize(null, Node("<Scene Action=\"Hide:Bag\"><Sprite Name=\"Bag\" Atlas=\"Panels\" Texture=\"Window\" Position=\"1;2;0\"/>"
                                                 + "<Button Name=\"Take\" Atlas=\"Panels\" Texture=\"Button\" Text=\"900\" Position=\"0;-50;0\"/></Scene>"),
                                      null, DynamicScene.CrossSceneEffect.None, false));

        Assert.Equal(new Vector3(1f, 2f, 0f), pocket.GetSprite("Bag").Position);
        Assert.Equal(new Vector3(0f, -50f, 0f), pocket.GetButton("Take").Position);
        // Sprites and buttons are looked up separately, so a button's name is not found as a
        // sprite.
        Assert.Null(pocket.GetSprite("Take"));
        // An empty action string hides Bag, as the scene's own Action attribute lists.
        pocket.ActionProcessing(string.Empty);
        Assert.False(pocket.GetSprite("Bag").Visible);
        // Commands are separated by semicolons and work on sprites and buttons alike.
        pocket.ActionProcessing("Show:Bag;Hide:Take");
        Assert.True(pocket.GetSprite("Bag").Visible);
        Assert.False(pocket.GetButton("Take").Visible);
    }

    [Fact]
    public void AWindowWithAMissingSceneTextureOrAttributeIsRefused()
    {
        Window wnd = new GameObject("Window").AddComponent<Window>();

        // A scene path with no resource behind it makes Initialize return false.
        Assert.False(wnd.Initialize(null, null, "Panels/nope_scene", DynamicScene.CrossSceneEffect.None, true));
        Assert.False(wnd.Initialize(null, Node("<Scene><Sprite Name=\"Bag\" Atlas=\"Panels\" Texture=\"Nope\" Position=\"0;0;0\"/></Scene>"),
                                    null, DynamicScene.CrossSceneEffect.None, true));
        // A sprite without a Position attribute is refused like one with an unknown texture.
        Assert.False(wnd.Initialize(null, Node("<Scene><Sprite Name=\"Bag\" Atlas=\"Panels\" Texture=\"Window\"/></Scene>"),
                                    null, DynamicScene.CrossSceneEffect.None, true));
    }
}
