/*
 * Round-trips profiles through the profiles.xml file in DataFolder. It covers Save and Load of
 * every public field, the SaveState and RestoreState snapshot of chapter, level and character
 * position, and Parse refusing an element that lacks an attribute. It also checks which profile
 * ends up current and that XML special characters in a name come back intact.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;

public class ProfilesTests : GameTest
{
    [Fact]
    public void SaveAndLoadKeepEveryFieldAndTheSavedDetour()
    {
        // Every field is given a non-default value so that a field left out of Save or Load shows
        // up in the field-by-field comparison.
        Profile saved = GameRoot.Profiles.CreateProfile("Anna", true);
        saved.SoundVolume = 0.25f;
        saved.MusicVolume = 0.75f;
        saved.FullScreen = false;
        saved.ResourcesCount = 130;
        saved.Chapter = 3;
        saved.Level = 4;
        saved.Artefacts = new List<bool> { true, false, true };
        saved.ArtefactFill = new List<float> { 0.5f, 1.25f };
        saved.Build = 2;
        saved.Trophy = new List<int> { 7, 9 };
        saved.CharPosition = new Vector3(1.5f, 2f, 0f);
        saved.ChapterStart = true;
        saved.GameOver = true;
        saved.ShipProgress = 6;
        saved.IsTimeMode = true;
        saved.GameplaySelected = true;
        saved.HelpOnBomb = true;
        saved.TimeModeHelp = true;
        saved.HelpMonet = true;
        saved.ShowShopHelp = true;
        saved.TrophyHelp = true;
        saved.MiniGameHelpMode = 2;
        saved.ArtefactDialogEnable = 3;
        saved.FirstArtefact = 4;
        // Chapter, level and position are changed after the snapshot, so the two sets of values
        // differ.
        saved.SaveState();
        saved.Chapter = 7;
        saved.Level = 1;
        saved.CharPosition = new Vector3(9f, 9f, 0f);
        GameRoot.Profiles.CreateProfile("Bob", false);
        GameRoot.Profiles.Save();
        // Set opposite to the saved FullScreen, so Load is seen to apply the profile to the
        // screen.
        Screen.fullScreen = true;

        GameRoot.Profiles.Load();

        Profile loaded = GameRoot.Profiles.Current;
        Assert.Equal(2, GameRoot.Profiles.Items.Count);
        // Loaded fields equal the changed values (chapter 7), so both the live values and the
        // snapshot are stored.
        foreach (FieldInfo field in typeof(Profile).GetFields())
            Assert.Equal(field.GetValue(saved), field.GetValue(loaded));
        Assert.False(Screen.fullScreen);
        // RestoreState brings back the values captured by SaveState.
        loaded.RestoreState();
        Assert.Equal(3, loaded.Chapter);
        Assert.Equal(4, loaded.Level);
        Assert.Equal(new Vector3(1.5f, 2f, 0f), loaded.CharPosition);
    }

    [Fact]
    public void AProfileWithAMissingAttributeIsRefused()
    {
        GameRoot.Profiles.CreateProfile("Anna", true);
        GameRoot.Profiles.Save();
        XmlDocument document = new XmlDocument();
        document.LoadXml(ProfilesFile);
        document.DocumentElement.FirstChild.Attributes.RemoveNamedItem("ShipProgress");

        // Parse reports false when ShipProgress is missing.
        Assert.False(new Profile().Parse(document.DocumentElement.FirstChild));
        document.Save(System.IO.Path.Combine(DataFolder, "profiles.xml"));
        GameRoot.Profiles.Load();
        // Load drops a profile that Parse refuses instead of keeping a partial one.
        Assert.Empty(GameRoot.Profiles.Items);
    }

    [Fact]
    public void CreateProfileMakesTheNewProfileTheCurrentOne()
    {
        Profile anna = GameRoot.Profiles.CreateProfile("Anna", true);
        Profile bob = GameRoot.Profiles.CreateProfile("Bob", true);
        Profile carl = GameRoot.Profiles.CreateProfile("Carl", false);

        // The last profile created with true is current; creating one with false leaves the
        // current profile as it was.
        Assert.Same(bob, GameRoot.Profiles.Current);
        Assert.False(anna.Current);
        Assert.False(carl.Current);
    }

    [Fact]
    public void ANameWithAmpersandQuotesAndBracketsIsReadBackExactly()
    {
        GameRoot.Profiles.CreateProfile("Anna", false);
        // The ampersand, quotes and angle brackets must be escaped on save and read back exactly.
        GameRoot.Profiles.CreateProfile("Tom&Jerry \"T\" <1>", true);
        GameRoot.Profiles.Save();

        GameRoot.Profiles.Load();

        Assert.Equal(2, GameRoot.Profiles.Items.Count);
        Assert.Equal("Tom&Jerry \"T\" <1>", GameRoot.Profiles.Current.Name);
    }
}
