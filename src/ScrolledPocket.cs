/*
 * A Window subclass with view rectangle, item size and item list fields; its Parse only defers to
 * Window.Parse.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;


public class ScrolledPocket : Window
{
    Rect mViewRect = Rect.MinMaxRect(-1f, -1f, 1f, 1f);    
    Vector2 mItemSize = Vector2.one;
    List<PosketItem> mItems = new List<PosketItem>();

    public override bool Parse(XmlNode node)
    {
        return base.Parse(node);
    }
}
