/*
 * Static helpers turn XML attribute text into values and back, so what Vector3ToString and
 * ToString write can be read again by the vector and array getters. Numbers go through the
 * standard Parse and ToString methods, which use the current culture.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Reads XML attributes and writes the text they are read from. A getter throws when the attribute
/// is missing or its text doesn't parse. Lists and vectors are written with ';' between the values.
/// </summary>
public static class Tools
{
    const char Separator = ';';

    public static class Randomize
    {
        static readonly System.Random mRandom = new System.Random();

        /// <summary>
        /// Uniform between min and max.
        /// </summary>
        public static float Float(float min, float max)
        {
            // NextDouble lies in [0, 1), so the result lies in [min, max). For example, Float(2,
            // 6) with 0.25 drawn gives 3.
            return min + (float)mRandom.NextDouble() * (max - min);
        }
    }

    public static string GetAttributeString(XmlNode node, string name)
    {
        XmlAttribute attribute = node.Attributes[name];
        // A missing attribute throws instead of giving a default, so a caller that wraps it in
        // try, as Parse does, rejects the whole node.
        if (attribute == null)
            throw new FormatException("No attribute " + name + " in " + node.Name);
        return attribute.Value;
    }

    public static bool GetAttributeBool(XmlNode node, string name)
    {
        return bool.Parse(GetAttributeString(node, name));
    }

    public static int GetAttributeInt(XmlNode node, string name)
    {
        return int.Parse(GetAttributeString(node, name));
    }

    public static float GetAttributeFloat(XmlNode node, string name)
    {
        return float.Parse(GetAttributeString(node, name));
    }

    public static Vector3 GetAttributeVector3(XmlNode node, string name)
    {
        List<float> values = GetAttributeFloatArray(node, name);
        // "1;2;3" gives (1, 2, 3), and so does "1;;2;3", because empty entries are dropped. "1;2"
        // throws.
        if (values.Count != 3)
            throw new FormatException("Attribute " + name + " is not a Vector3");
        return new Vector3(values[0], values[1], values[2]);
    }

    public static Vector4 GetAttributeVector4(XmlNode node, string name)
    {
        List<float> values = GetAttributeFloatArray(node, name);
        if (values.Count != 4)
            throw new FormatException("Attribute " + name + " is not a Vector4");
        return new Vector4(values[0], values[1], values[2], values[3]);
    }

    public static List<bool> GetAttributeBoolArray(XmlNode node, string name)
    {
        return GetAttributeArray(node, name, bool.Parse);
    }

    public static List<int> GetAttributeIntArray(XmlNode node, string name)
    {
        return GetAttributeArray(node, name, int.Parse);
    }

    public static List<float> GetAttributeFloatArray(XmlNode node, string name)
    {
        return GetAttributeArray(node, name, float.Parse);
    }

    static List<T> GetAttributeArray<T>(XmlNode node, string name, Func<string, T> parse)
    {
        List<T> list = new List<T>();
        // An empty attribute gives an empty list, and a value that doesn't parse throws from
        // parse, so no list is returned.
        foreach (string value in GetAttributeString(node, name).Split(new char[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
            list.Add(parse(value));
        return list;
    }

    public static string ToString<T>(List<T> list)
    {
        // An empty list gives an empty string.
        return String.Join(Separator.ToString(), list);
    }

    public static string Vector3ToString(Vector3 v)
    {
        return v.x.ToString() + Separator + v.y.ToString() + Separator + v.z.ToString();
    }

    /// <summary>
    /// A colour from 0-255 components.
    /// </summary>
    public static Color Color(int r, int g, int b, int a)
    {
        // Each component is divided by 255, so 153 gives 0.6 and 255 gives 1.
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }
}
