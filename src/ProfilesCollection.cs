/*
 * Holds the profile list and the current profile, loading them from an XML file in the persistent
 * data folder and saving them back to it. CreateProfile changes only memory, so Save must run for
 * a new profile to be kept.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// The players' profiles, kept in profiles.xml in Application.persistentDataPath.
/// </summary>
public class ProfilesCollection
{
    public List<Profile> Items = new List<Profile>();
    public Profile Current = null;

    string FileName
    {
        get { return Path.Combine(Application.persistentDataPath, "profiles.xml"); }
    }

    /// <summary>
    /// Reads the profiles, drops those that don't parse, and applies the current one's settings.
    /// A malformed file throws.
    /// </summary>
    public void Load()
    {
        Items.Clear();
        Current = null;
        if (!File.Exists(FileName))
            return;

        XmlDocument document = new XmlDocument();
        document.Load(FileName);
        foreach (XmlNode node in document.DocumentElement.SelectNodes("Profile"))
        {
            Profile profile = new Profile();
            if (!profile.Parse(node))
                continue;
            Items.Add(profile);
            // If several profiles in the file are flagged current, the last one read wins.
            if (profile.Current)
                Current = profile;
        }
        if (Current != null)
            Current.Applay();
    }

    public void Save()
    {
        // StreamWriter replaces the whole file, and each profile writes its own element between
        // the hand-written root tags.
        using (StreamWriter writer = new StreamWriter(FileName))
        {
            writer.WriteLine("<Profiles>");
            foreach (Profile profile in Items)
                profile.Save(writer);
            writer.WriteLine("</Profiles>");
        }
    }

    public Profile CreateProfile(string name, bool current)
    {
        Profile profile = new Profile();
        profile.Name = name;
        Items.Add(profile);
        if (current)
        {
            // Every flag is cleared, the new profile's included, so only the new one ends up
            // current. With current false, Current is left as it was, and duplicate names are not
            // checked here.
            foreach (Profile other in Items)
                other.Current = false;
            profile.Current = true;
            Current = profile;
        }
        return profile;
    }
}
