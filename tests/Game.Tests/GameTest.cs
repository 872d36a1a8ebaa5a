/*
 * Base class for the game's tests. It resets the static engine, points the data path at the
 * repository's src folder and the profile folder at a new temporary one, reloads the profiles,
 * clears the record of played sounds and sends console output into a log the tests can read. Its
 * helpers queue one input and then run the frame that consumes it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine, with the game's data, no profiles and its log captured.
/// </summary>
public class GameTest : IDisposable
{
    protected static readonly string Root = FindRoot();
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter mLog = new StringWriter();
    readonly TextWriter mConsole = Console.Out;

    /// <summary>
    /// Reset comes first, so objects left by an earlier test are destroyed before any new ones
    /// appear. The profiles are loaded only after persistentDataPath points at the new empty
    /// folder.
    /// </summary>
    public GameTest()
    {
        EngineLoop.Reset();
        Directory.CreateDirectory(DataFolder);
        Application.dataPath = Path.Combine(Root, "src");
        Application.persistentDataPath = DataFolder;
        GameRoot.Profiles.Load();
        AudioSource.Played.Clear();
        Console.SetOut(mLog);
    }

    public void Dispose()
    {
        Console.SetOut(mConsole);
        Directory.Delete(DataFolder, true);
    }

    protected string Log { get { return mLog.ToString(); } }

    protected string ProfilesFile { get { return File.ReadAllText(Path.Combine(DataFolder, "profiles.xml")); } }

    static string FindRoot()
    {
        string folder = AppContext.BaseDirectory;
        // Walks up from the test binaries' folder to the first folder that holds src/Resources. If
        // no folder does, GetDirectoryName ends at null and Path.Combine throws.
        while (!Directory.Exists(Path.Combine(folder, "src", "Resources")))
            folder = Path.GetDirectoryName(folder);
        return folder;
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Frame();
    }

    /// <summary>
    /// Each character is its own KeyDown event with KeyCode.None, in its own frame. So OnGUI sees
    /// one character per frame, and Input.GetKeyUp(KeyCode.None) is true in each of those frames.
    /// </summary>
    protected static void Type(string text)
    {
        foreach (char c in text)
        {
            EngineLoop.PressKey(KeyCode.None, c);
            EngineLoop.Frame();
        }
    }

    protected static void Press(KeyCode key)
    {
        EngineLoop.PressKey(key, '\0');
        EngineLoop.Frame();
    }

    protected static void Click(Button button)
    {
        // The button's world x and y are used directly as screen coordinates.
        EngineLoop.Click(new Vector2(button.transform.position.x, button.transform.position.y));
        EngineLoop.Frame();
    }

    protected static string[] Texts(Component component)
    {
        return component.gameObject.GetComponentsInChildren<TextLabel>().Select(l => l.Text).ToArray();
    }

    protected static string Text(int id)
    {
        return GameRoot.Texts.GetString(id);
    }
}
