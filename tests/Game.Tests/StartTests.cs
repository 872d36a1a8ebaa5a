/*
 * Runs Program.Main on a temporary game folder and the data folder, then checks the start-up steps
 * through the log and the screen state. It covers logo splashes listed in logos.conf, loading of
 * the profiles file, and the switch to level 1.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    string Game { get { return Path.Combine(DataFolder, "game"); } }

    /// <summary>
    /// logos.conf is written next to src only when logo names are given; the src path returned is
    /// the first argument to Main.
    /// </summary>
    string MakeGame(params string[] logos)
    {
        Directory.CreateDirectory(Path.Combine(Game, "src"));
        if (logos.Length > 0)
            File.WriteAllLines(Path.Combine(Game, "logos.conf"), logos);
        return Path.Combine(Game, "src");
    }

    [Fact]
    public void SplashLoadsProfilesFadesTheGoodLogoSkipsTheUndecodableOneAndLoadsLevelOne()
    {
        // The profile is saved as windowed while the screen starts as full screen, so applying the
        // loaded profile is visible.
        GameRoot.Profiles.CreateProfile("Anna", true).FullScreen = false;
        GameRoot.Profiles.Save();
        Screen.fullScreen = true;
        string data = MakeGame("bad.png", "good.png");
        File.Copy(Path.Combine(Root, "logos", "logo.png"), Path.Combine(Game, "good.png"));
        // A file that is not an image is logged and skipped, and the good logo is still shown.
        File.WriteAllText(Path.Combine(Game, "bad.png"), "not an image");

        Program.Main(new string[] { data, DataFolder });

        Assert.False(Screen.fullScreen);
        Assert.Contains("Can`t load texture: " + Path.Combine(Game, "bad.png"), Log);
        Assert.Contains("logo alpha 1.00", Log);
        // Alpha 0.25 is logged after 1.00, so the logo fades out after reaching full alpha.
        Assert.Contains("logo alpha 0.25", Log.Substring(Log.IndexOf("logo alpha 1.00")));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void WithoutLogosConfTheGameGoesToLevelOneAtOnce()
    {
        Program.Main(new string[] { MakeGame(), DataFolder });

        // Without logos.conf the game loads level 1 after a single frame.
        Assert.Contains("level 1 loaded after 1 frames", Log);
    }

    [Fact]
    public void AMalformedProfilesFileIsLoggedAndTheGameGoesFullScreen()
    {
        // A truncated file makes the load log an XmlException, and the screen goes back to full
        // screen.
        File.WriteAllText(Path.Combine(DataFolder, "profiles.xml"), "<Profiles><Profile");
        Screen.fullScreen = false;

        Program.Main(new string[] { MakeGame(), DataFolder });

        Assert.Contains("XmlException", Log);
        Assert.True(Screen.fullScreen);
    }
}
