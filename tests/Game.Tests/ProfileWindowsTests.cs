/*
 * Drives the profile-name windows with typed text and key presses and checks what they show and
 * save. EnterProfileNameWindow.mValue is a static string that holds the typed text followed by a
 * "|" cursor. Each case resets it so that text from another case does not carry over. Empty or
 * used names open a WrongProfileWindow, which disables the name window until it is closed.
 */
using UnityEngine;
using Xunit;

public class ProfileWindowsTests : GameTest
{
    [Fact]
    public void NameEntryTypesAndCreatesTheCurrentProfile()
    {
        // Static, so it is reset to the bare cursor before each window.
        EnterProfileNameWindow.mValue = "|";
        EnterProfileNameWindow wnd = EnterProfileNameWindow.CreateEPNW(new GameObject("Menu"), DynamicScene.CrossSceneEffect.Dark);
        Frames(40);
        // Ok is disabled while no name has been typed.
        Assert.False(wnd.GetButton("OkButton").Enabled);

        // The tab is dropped, and Backspace removes the x, leaving "Anna" before the cursor.
        Type("An\tnx");
        Press(KeyCode.Backspace);
        Type("a");
        Assert.Contains("Anna|", Texts(wnd));
        Click(wnd.GetButton("OkButton"));

        Assert.Equal("Anna", GameRoot.Profiles.Current.Name);
        // The name is saved without the cursor, with the profile marked current.
        Assert.Contains("Name=\"Anna\" Current=\"True\"", ProfilesFile);
        // The window fades out over frames after Ok rather than closing at once.
        Frames(15);
        Assert.True(wnd == null);
    }

    [Fact]
    public void NameEntryKeepsTwelveCharacters()
    {
        EnterProfileNameWindow.mValue = "|";
        EnterProfileNameWindow wnd = EnterProfileNameWindow.CreateEPNW(new GameObject("Menu"), DynamicScene.CrossSceneEffect.None);

        // Fourteen letters are typed; only the first twelve are kept.
        Type("ABCDEFGHIJKLMN");

        Assert.Contains("ABCDEFGHIJKL|", Texts(wnd));
    }

    [Fact]
    public void AUsedNameOpensWrongProfileWindowWhoseOkClosesIt()
    {
        GameRoot.Profiles.CreateProfile("Anna", true);
        EnterProfileNameWindow.mValue = "|";
        EnterProfileNameWindow wnd = EnterProfileNameWindow.CreateEPNW(new GameObject("Menu"), DynamicScene.CrossSceneEffect.None);
        Type("Anna");
        // Return on a used name opens the wrong-profile window, disables the name window and adds
        // no profile.
        Press(KeyCode.Return);

        WrongProfileWindow wrong = Object.FindObjectOfType<WrongProfileWindow>();
        Assert.NotNull(wrong);
        Assert.False(wnd.Enabled);
        Assert.Single(GameRoot.Profiles.Items);
        // Return closes the wrong-profile window and gives control back, with the typed text kept
        // for editing.
        Press(KeyCode.Return);

        Assert.True(wrong == null);
        Assert.True(wnd.Enabled);
        Assert.Null(Object.FindObjectOfType<WrongProfileWindow>());
        Type("s");
        Assert.Contains("Annas|", Texts(wnd));
    }

    [Fact]
    public void CheckProfilesRefusesAnEmptyOrUsedName()
    {
        GameRoot.Profiles.CreateProfile("Anna", true);

        // CheckProfiles takes the text with its cursor: a bare cursor and a used name both give
        // false.
        Assert.False(WrongProfileWindow.CheckProfiles("|"));
        Assert.False(WrongProfileWindow.CheckProfiles("Anna|"));
        Assert.True(WrongProfileWindow.CheckProfiles("Bob|"));
    }

    [Fact]
    public void NewProfileWindowGivesAFreeNameAndClosesOnOk()
    {
        DynamicScene menu = new GameObject("Menu").AddComponent<DynamicScene>();
        NewProfileWindow wnd = NewProfileWindow.Create(menu, DynamicScene.CrossSceneEffect.Dark);
        Frames(2);
        // The menu scene is disabled while the window is open.
        Assert.False(menu.Enabled);

        Type("Bo\tl");
        Press(KeyCode.Backspace);
        Type("b");
        Assert.Contains("Bob|", Texts(wnd));
        Click(wnd.GetButton("OkButton"));

        Assert.True(wnd == null);
        // GetValue still gives the name, without the cursor, after the window is destroyed.
        Assert.Equal("Bob", wnd.GetValue());
        Assert.True(menu.Enabled);
    }

    [Fact]
    public void NewProfileWindowOpensWrongProfileWindowForAUsedName()
    {
        GameRoot.Profiles.CreateProfile("Bob", true);
        NewProfileWindow wnd = NewProfileWindow.Create(null, DynamicScene.CrossSceneEffect.None);
        Type("Bob");
        Press(KeyCode.Return);

        // IsWrong is a static flag set when a used name is entered; the window itself stays open.
        Assert.True(NewProfileWindow.IsWrong);
        Assert.NotNull(Object.FindObjectOfType<WrongProfileWindow>());
        Assert.False(wnd == null);
    }

    [Fact]
    public void EscapeClearsTheNewNameAndClosesTheWindow()
    {
        NewProfileWindow wnd = NewProfileWindow.Create(null, DynamicScene.CrossSceneEffect.None);
        Type("Bob");

        // Escape empties the value and destroys the window.
        Press(KeyCode.Escape);

        Assert.True(wnd == null);
        Assert.Equal(string.Empty, wnd.GetValue());
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void NoProfileWindowShowsText30AndFadesOutOnAKey()
    {
        NoProfileWindow wnd = NoProfileWindow.Create(null, DynamicScene.CrossSceneEffect.Dark);
        Frames(2);
        Assert.Contains(Text(30), Texts(wnd));

        // A key starts the fade; the window is only gone after the fade frames.
        Press(KeyCode.Space);
        Assert.False(wnd == null);
        Frames(15);

        Assert.True(wnd == null);
    }

    [Fact]
    public void ManyProfileWindowShowsText42AndClosesOnOk()
    {
        ManyProfileWindow wnd = ManyProfileWindow.Create(null, DynamicScene.CrossSceneEffect.None);
        Frames(2);
        Assert.Contains(Text(42), Texts(wnd));

        Click(wnd.GetButton("OkButton"));

        Assert.True(wnd == null);
    }
}
