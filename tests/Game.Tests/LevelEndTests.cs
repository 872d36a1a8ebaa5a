/*
 * Checks the three end-of-level windows (the match-3 tally, the hidden-object end and the match-3
 * ship window) against one DynamicScene that each window disables while open and re-enables when
 * closed. Current makes a fresh current profile with a given chapter and ship progress, and Tally
 * fills the static Match3Scene counters that the tally window reads. Each case runs engine frames,
 * then checks the shown texts, sprites and played sounds, and the saved profiles file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests : GameTest
{
    /// <summary>
    /// Parent scene for every window here; its Enabled flag shows whether a window is still holding
    /// it.
    /// </summary>
    readonly DynamicScene mScene;

    public LevelEndTests()
    {
        mScene = new GameObject("Level").AddComponent<DynamicScene>();
    }

    /// <summary>
    /// The true flag makes the new profile the current one, which is the profile the windows read
    /// and update.
    /// </summary>
    static Profile Current(int chapter, int shipProgress)
    {
        Profile profile = GameRoot.Profiles.CreateProfile("Anna", true);
        profile.Chapter = chapter;
        profile.ShipProgress = shipProgress;
        return profile;
    }

    /// <summary>
    /// These counters are static, so they outlive a window; a test can change them between two
    /// Create calls and each new window reads the new values.
    /// </summary>
    static void Tally(int elements, int combos, int goldAtStart, int artefacts, int puzzles, int awards)
    {
        Match3Scene.ElementsCount = elements;
        Match3Scene.ComboCount = combos;
        Match3Scene.GoldCount = goldAtStart;
        Match3Scene.ArtefCount = artefacts;
        Match3Scene.PuzzleCount = puzzles;
        Match3Scene.AwardCount = awards;
    }

    /// <summary>
    /// Searches every Sprite under the window, nested ones too, by object name.
    /// </summary>
    static bool HasSprite(Component wnd, string name)
    {
        return wnd.gameObject.GetComponentsInChildren<Sprite>().Any(s => s.name == name);
    }

    [Fact]
    public void TallyCountsUpEachRowAndOkAddsTheResources()
    {
        Profile profile = Current(0, 0);
        profile.ResourcesCount = 130;
        // With 130 resources and 100 as gold at start, the gold row is expected to show 30, which
        // is 130 minus 100.
        Tally(12, 3, 100, 2, 1, 0);

        LevelEndWindow wnd = LevelEndWindow.Create(mScene, null, DynamicScene.CrossSceneEffect.Dark);
        Assert.False(mScene.Enabled);
        // Waiting for "10" while the elements row goes to 12 shows that rows count up over frames
        // rather than appear at their final values; 20 is the frame limit.
        Assert.True(EngineLoop.RunUntil(() => Texts(wnd).Contains("10"), 20));
        Frames(60);

        string[] texts = Texts(wnd);
        // Labels 50006 to 50011 are the six rows whose counters are non-zero here; 50012 stays
        // hidden because the award count is 0.
        foreach (string shown in new[] { "12", "3", "30", "2", "1", "31", Text(50006), Text(50007), Text(50008), Text(50009), Text(50010), Text(50011) })
            Assert.Contains(shown, texts);
        Assert.DoesNotContain(Text(50012), texts);
        // One "statistic" sound per shown row, in row order.
        Assert.Equal(new[] { "statistic1", "statistic2", "statistic3", "statistic4", "statistic5", "statistic6" },
                     AudioSource.Played.Where(s => s.StartsWith("statistic")));
        Click(wnd.GetButton("OkButton"));

        // Ok both raises the in-memory count and writes it to the profiles file at once.
        Assert.Equal(136, profile.ResourcesCount);
        Assert.Contains("ResourcesCount=\"136\"", ProfilesFile);
        // Unity's overloaded == makes a destroyed object compare equal to null, so this proves Ok
        // destroyed the window.
        Assert.True(wnd == null);
        Assert.True(mScene.Enabled);
    }

    [Fact]
    public void TallyRowsFollowTheCountsAndTheElementSpriteTheChapter()
    {
        // Only the award counter is non-zero, so only the award row should appear.
        Current(4, 0).ResourcesCount = 1234;
        Tally(0, 0, 0, 0, 0, 1);

        LevelEndWindow wnd = LevelEndWindow.Create(mScene, null, DynamicScene.CrossSceneEffect.None);
        Frames(120);

        Assert.Contains("1234", Texts(wnd));
        Assert.Contains(Text(50012), Texts(wnd));
        Assert.DoesNotContain(Text(50006), Texts(wnd));
        Assert.True(HasSprite(wnd, "Award"));
        // The elements sprite is absent when the elements counter is 0.
        Assert.False(HasSprite(wnd, "Elements3"));
        Tally(5, 0, 0, 0, 0, 0);
        // With no Match3Field the element sprite set follows the chapter (4 gives Elements3); a
        // given field's ElementsSet wins over it.
        Assert.True(HasSprite(LevelEndWindow.Create(mScene, null, DynamicScene.CrossSceneEffect.None), "Elements3"));
        Assert.True(HasSprite(LevelEndWindow.Create(mScene, new Match3Field { ElementsSet = "Elements2" }, DynamicScene.CrossSceneEffect.None), "Elements2"));
    }

    [Fact]
    public void HiddenObjectEndShowsTheEarnedPartAndSavesTheProgress()
    {
        // Chapter 3 with progress 6; opening the window is expected to save progress 8.
        Current(3, 6);

        LevelEndHOWindow wnd = LevelEndHOWindow.Create(mScene, "Harbour", DynamicScene.CrossSceneEffect.Dark);
        Frames(100);

        // Of the eighteen part sprites, only Part3 is found through GetSprite.
        Assert.Equal(new[] { "Part3" }, Enumerable.Range(1, 18).Where(i => wnd.GetSprite("Part" + i) != null).Select(i => "Part" + i));
        // The ship sprite is made a frame later, from the saved progress: Part4 goes with the
        // name nameParts[3] (50026), as PartM33 goes with nameParts[2] in the match-3 window.
        Sprite ship = wnd.gameObject.GetComponentsInChildren<Sprite>().Single(s => s.name == "Part4");
        Assert.Equal(1f, ship.DrawAlpha);
        Assert.Equal(new Vector3(512f, 440f, -21f), ship.Position);
        Assert.Contains(Text(916) + Text(50026), Texts(wnd));
        Assert.Contains("ShipProgress=\"8\"", ProfilesFile);
        Assert.False(mScene.Enabled);

        Click(wnd.GetButton("OkButton"));

        Assert.True(wnd == null);
        Assert.True(mScene.Enabled);
    }

    [Fact]
    public void HiddenObjectEndPartTextFollowsTheProgress()
    {
        // In every case shown, the part name text is 50023 + Chapter (3 gives 50026, 4 gives
        // 50027, 17 gives 50040).
        Current(4, 8);
        Assert.Contains(Text(914) + Text(50027), Texts(LevelEndHOWindow.Create(mScene, "Harbour", DynamicScene.CrossSceneEffect.None)));

        // Chapter 2 with progress 9 shows no part text, and the window leaves the progress at 9.
        Profile profile = Current(2, 9);
        string[] texts = Texts(LevelEndHOWindow.Create(mScene, "Harbour", DynamicScene.CrossSceneEffect.None));

        Assert.DoesNotContain(texts, t => t.StartsWith(Text(914)) || t.StartsWith(Text(916)));
        Assert.Equal(9, profile.ShipProgress);

        // The part shown is Chapter + 1 whatever the progress, the last one included.
        Current(17, 36);
        Assert.Contains(Text(914) + Text(50040), Texts(LevelEndHOWindow.Create(mScene, "Harbour", DynamicScene.CrossSceneEffect.None)));
        // The frame lets the ship sprite, which is made a frame after Create, be built before the
        // profile changes again.
        Frames(1);
        // A negative chapter must not show the part text or log an exception once the delayed
        // sprite step runs.
        Current(-1, 0);
        Assert.DoesNotContain(Texts(LevelEndHOWindow.Create(mScene, "Harbour", DynamicScene.CrossSceneEffect.None)), t => t.StartsWith(Text(916)));
        Frames(2);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void MatchThreeEndShowsTheShipPart()
    {
        // Chapter 2 with progress 5 gives the PartM33 sprite and name text 50043.
        Current(2, 5);

        LevelEndM3Window wnd = LevelEndM3Window.Create(mScene, DynamicScene.CrossSceneEffect.Dark);
        Frames(100);

        Sprite ship = wnd.gameObject.GetComponentsInChildren<Sprite>().Single(s => s.name == "PartM33");
        Assert.Equal(1f, ship.DrawAlpha);
        Assert.Equal(new Vector3(512f, 450f, -21f), ship.Position);
        Assert.Contains(Text(50004) + Text(50043), Texts(wnd));
        Click(wnd.GetButton("OkButton"));
        Assert.True(wnd == null);
        Assert.True(mScene.Enabled);
        Current(1, 5);
        // Chapters 1 and 0 show no ship text, and the window's later frames must not throw.
        Assert.DoesNotContain(Texts(LevelEndM3Window.Create(mScene, DynamicScene.CrossSceneEffect.None)), t => t.StartsWith(Text(50004)));
        Current(0, 0);
        Assert.DoesNotContain(Texts(LevelEndM3Window.Create(mScene, DynamicScene.CrossSceneEffect.None)), t => t.StartsWith(Text(50004)));
        Frames(2);
        Assert.DoesNotContain("Exception", Log);
    }
}
