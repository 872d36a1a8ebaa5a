/*
 * Holds one player profile: settings, story progress, artefact and trophy state, and a set of
 * one-shot help flags. Parse fills it from a Profile element's attributes, and Save writes the
 * same attributes back by hand under the same names. SaveState and RestoreState keep a single
 * snapshot of chapter, level and character position, which also survives a Save and Parse round
 * trip. Applay pushes the FullScreen setting to the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;


public class Profile
{
    public string Name = string.Empty;
    public bool Current = false;
    public float SoundVolume = 0.5f;
    public float MusicVolume = 0.5f;
    public bool FullScreen = true;
    public int ResourcesCount = 0;

    /// <summary>
    /// -1 here, and for Build, is what a fresh profile holds before any progress is parsed.
    /// </summary>
    public int Chapter = -1;
    public int Level = -1;
    /// <summary>
    /// Five artefact slots, all unowned and each fill level 1. Parse replaces both lists with
    /// whatever the Tools readers return.
    /// </summary>
    public List<bool> Artefacts = new List<bool>(new bool[5]);
    public List<float> ArtefactFill = new List<float>(new float[5] { 1f, 1f, 1f, 1f, 1f });

    public int Build = -1;
    public List<int> Trophy = new List<int>();
    public Vector3 CharPosition = new Vector3(118f, 136f, 0f);
    
    public bool ChapterStart = false;
    public bool GameOver = false;
    public int ShipProgress = 0;

    public bool IsTimeMode = false;         // режим игры с закруткой времени
    public bool GameplaySelected = false;
    public bool HelpOnBomb = false;         // тураот про бомбу
    public bool TimeModeHelp = false;
    public bool HelpMonet = false;
    public bool ShowShopHelp = false;
    public bool TrophyHelp = false;
    public int MiniGameHelpMode = 0;
    public int ArtefactDialogEnable = 0;
    public int FirstArtefact = 0;

    // save data
    int mSaveChapter = -1;
    /// <summary>
    /// Snapshot written by SaveState and read back by RestoreState; it is meaningful only while
    /// IsSaveMode is true.
    /// </summary>
    int mSaveLevel = -1;
    Vector3 mSaveCharacterPosition = Vector3.zero;
    /// <summary>
    /// Public and persisted, so a snapshot taken before saving is still pending after the profile
    /// is parsed again.
    /// </summary>
    public bool IsSaveMode = false;

    public void Applay()
    {
        // Applies only the full-screen setting; the volumes are not pushed anywhere here.
        Screen.fullScreen = FullScreen;
    }

    public void SaveState()
    {
        // A second SaveState while a snapshot is held is ignored, so the first saved position wins
        // until RestoreState runs.
        if (IsSaveMode)
            return;

        mSaveChapter = Chapter;
        mSaveLevel = Level;
        mSaveCharacterPosition = CharPosition;

        IsSaveMode = true;
    }

    public void RestoreState()
    {
        // Without a prior SaveState there is nothing to restore, so the current values stay.
        if (IsSaveMode == false)
            return;

        Chapter = mSaveChapter;
        Level = mSaveLevel;
        CharPosition = mSaveCharacterPosition;

        IsSaveMode = false;
    }

    /// <summary>
    /// Returns false after logging if any attribute read throws. Fields read before the failure
    /// keep their new values, and the rest keep what they had.
    /// </summary>
    public bool Parse(XmlNode node)
    {        
        try
        {            
            Name = Tools.GetAttributeString(node, "Name");
            Current = Tools.GetAttributeBool(node, "Current");

            SoundVolume = Tools.GetAttributeFloat(node, "SoundVolume");
            MusicVolume = Tools.GetAttributeFloat(node, "MusicVolume");
            FullScreen = Tools.GetAttributeBool(node, "FullScreen");
            ResourcesCount = Tools.GetAttributeInt(node, "ResourcesCount");

            Chapter = Tools.GetAttributeInt(node, "Chapter");
            Level = Tools.GetAttributeInt(node, "Level");

            Build = Tools.GetAttributeInt(node, "Build");
            Artefacts = Tools.GetAttributeBoolArray(node, "Artefacts");
            ArtefactFill = Tools.GetAttributeFloatArray(node, "ArtefactFill");

            GameOver = Tools.GetAttributeBool(node, "GameOver");
            IsTimeMode = Tools.GetAttributeBool(node, "IsTimeMode");
            TimeModeHelp = Tools.GetAttributeBool(node, "TimeModeHelp");
            GameplaySelected = Tools.GetAttributeBool(node, "GameplaySelected");
            ChapterStart = Tools.GetAttributeBool(node, "ChapterStart");
            CharPosition = Tools.GetAttributeVector3(node, "CharPosition");
            
            HelpOnBomb = Tools.GetAttributeBool(node, "HelpOnBomb");            
            Trophy = Tools.GetAttributeIntArray(node, "Trophy");

            ShipProgress = Tools.GetAttributeInt(node, "ShipProgress");

            ShowShopHelp = Tools.GetAttributeBool(node, "ShowShopHelp");
            TrophyHelp = Tools.GetAttributeBool(node, "TrophyHelp");
            HelpMonet = Tools.GetAttributeBool(node, "HelpMonet");
            MiniGameHelpMode = Tools.GetAttributeInt(node, "MiniGameHelpMode");
            ArtefactDialogEnable = Tools.GetAttributeInt(node, "ArtefactDialogEnable");
            FirstArtefact = Tools.GetAttributeInt(node, "FirstArtefact");

            // Reloads a pending snapshot written by Save, so RestoreState still works after a
            // reload.
            IsSaveMode = Tools.GetAttributeBool(node, "IsSaveMode");
            mSaveChapter = Tools.GetAttributeInt(node, "SaveChapter");
            mSaveLevel = Tools.GetAttributeInt(node, "SaveLevel");
            mSaveCharacterPosition = Tools.GetAttributeVector3(node, "SaveCharacterPosition");
        }
        catch(System.Exception e)
        {
            Logger.Message(e.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes one self-closing Profile element by hand; Name, the only free text, is XML-escaped.
    /// </summary>
    public void Save(StreamWriter writer)
    {
        // Values use ToString with the thread culture, which Logo.Start sets to en-US, so floats
        // get a dot decimal and bools come out as True or False. The leading tab indents the
        // element, and each attribute is followed by a space.
        writer.Write("	<Profile " + "Name=\"" + System.Security.SecurityElement.Escape(Name) + "\" "
                          + "Current=\"" + Current.ToString() + "\" "
                          + "SoundVolume=\"" + SoundVolume.ToString() + "\" "
                          + "MusicVolume=\"" + MusicVolume.ToString() + "\" "
                          + "FullScreen=\"" + FullScreen.ToString() + "\" "
                          + "ResourcesCount=\"" + ResourcesCount.ToString() + "\" "
                          + "Chapter=\"" + Chapter.ToString() + "\" "
                          + "Level=\"" + Level.ToString() + "\" "
                          + "Build=\"" + Build.ToString() + "\" "
                          + "Artefacts=\"" + Tools.ToString<bool>(Artefacts) + "\" "
                          + "ArtefactFill=\"" + Tools.ToString<float>(ArtefactFill) + "\" "
                          + "GameOver=\"" + GameOver.ToString() + "\" "
                          + "IsTimeMode=\"" + IsTimeMode.ToString() + "\" "
                          + "GameplaySelected=\"" + GameplaySelected.ToString() + "\" "
                          + "ChapterStart=\"" + ChapterStart.ToString() + "\" "
                          + "CharPosition=\"" + Tools.Vector3ToString(CharPosition) + "\" "
                          + "HelpOnBomb=\"" + HelpOnBomb.ToString() + "\" "
                          + "TimeModeHelp=\"" + TimeModeHelp.ToString() + "\" "
                          + "Trophy=\"" + Tools.ToString(Trophy) + "\" "
                          + "ShipProgress=\"" + ShipProgress.ToString() + "\" "
                          + "ShowShopHelp=\"" + ShowShopHelp.ToString() + "\" " 
                          + "TrophyHelp=\"" + TrophyHelp.ToString() + "\" "
                          + "HelpMonet=\"" + HelpMonet.ToString() + "\" "
                          + "MiniGameHelpMode=\"" + MiniGameHelpMode.ToString() + "\" "
                          + "ArtefactDialogEnable=\"" + ArtefactDialogEnable.ToString() + "\" "
                          + "FirstArtefact=\"" + FirstArtefact.ToString() + "\" "                          
                          + "IsSaveMode=\"" + IsSaveMode.ToString() + "\" "
                          + "SaveChapter=\"" + mSaveChapter.ToString() + "\" "
                          + "SaveLevel=\"" + mSaveLevel.ToString() + "\" "
                          + "SaveCharacterPosition=\"" + Tools.Vector3ToString(mSaveCharacterPosition) + "\" ");
        // Ends the line after the element, so each profile takes a single line in the file.
        writer.WriteLine(@"/>");
    }
}
