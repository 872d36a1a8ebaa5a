// Stands in for the host part of Unity's player, which these machines lack: it starts the game at
// scene 0 (an object with Logo) and runs frames of 1/60 s until the game loads level 1.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Arguments: the data folder (src/ by default) and the folder of profiles.xml (the user's
    /// local application data by default). Prints the logo's fade as it changes.
    /// </summary>
    public static int Main(string[] args)
    {
        Application.dataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "src");
        Application.persistentDataPath = args.Length > 1 ? Path.GetFullPath(args[1])
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
        Directory.CreateDirectory(Application.persistentDataPath);

        new GameObject("Logo").AddComponent<Logo>();
        int frames = 0;
        float alpha = 0f;
        while (Application.loadedLevel != 1)
        {
            EngineLoop.Frame();
            frames++;
            if (Math.Abs(GL.CurrentColor.a - alpha) >= 0.2f)
            {
                alpha = GL.CurrentColor.a;
                Console.WriteLine("Player: frame " + frames + ", logo alpha " + alpha.ToString("0.00"));
            }
        }
        Console.WriteLine("Player: level 1 loaded after " + frames + " frames; full screen " + Screen.fullScreen);
        return 0;
    }
}
