/*
 * Builds the level-end window from the levelHOend panel and, while the current profile's ship
 * progress is within its chapter's limit, announces the ship part earned. Create loads the panel
 * and fills the part names. It then removes every Part sprite except the one matching ShipProgress
 * / 2 and chooses the text layout. When a part is awarded, it also schedules a timer that creates
 * and animates the ship sprite, and it raises ShipProgress to the chapter's value and saves the
 * profile.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelEndHOWindow : Window
{
    /// <summary>
    /// Created by the timer delegate in Create, not taken from the panel.
    /// </summary>
    private Sprite spriteShip;
    private List<TextLabel> TextObj;
    private List<TextLabel> TextPart;
    /// <summary>
    /// Eighteen part names, indexed by Chapter: the ship shown is Part Chapter + 1.
    /// </summary>
    private string[] nameParts = new string[18];

    public static LevelEndHOWindow Create(DynamicScene callScene,
                                           String name, DynamicScene.CrossSceneEffect effect)
    {
        GameObject levEndHOWnd_go = new GameObject();
        LevelEndHOWindow levEndHOWnd = levEndHOWnd_go.AddComponent<LevelEndHOWindow>();

        if (!levEndHOWnd.Initialize(callScene, null, "Panels/levelHOend_scene", effect, true))
        {
            Logger.Message("Error create level end HO window.");
            UnityEngine.Object.DestroyImmediate(levEndHOWnd_go);
            return null;
        }

        levEndHOWnd.Depth = -20;

        // Each entry is one localized part name; Chapter picks the entry used in the part message,
        // so Chapter must lie in 0 to 17.
        levEndHOWnd.nameParts[0] = GameRoot.Texts.GetString(50023);
        levEndHOWnd.nameParts[1] = GameRoot.Texts.GetString(50024);
        levEndHOWnd.nameParts[2] = GameRoot.Texts.GetString(50025);
        levEndHOWnd.nameParts[3] = GameRoot.Texts.GetString(50026);
        levEndHOWnd.nameParts[4] = GameRoot.Texts.GetString(50027);
        levEndHOWnd.nameParts[5] = GameRoot.Texts.GetString(50028);
        levEndHOWnd.nameParts[6] = GameRoot.Texts.GetString(50029);
        levEndHOWnd.nameParts[7] = GameRoot.Texts.GetString(50030);
        levEndHOWnd.nameParts[8] = GameRoot.Texts.GetString(50031);
        levEndHOWnd.nameParts[9] = GameRoot.Texts.GetString(50032);
        levEndHOWnd.nameParts[10] = GameRoot.Texts.GetString(50033);
        levEndHOWnd.nameParts[11] = GameRoot.Texts.GetString(50034);
        levEndHOWnd.nameParts[12] = GameRoot.Texts.GetString(50035);
        levEndHOWnd.nameParts[13] = GameRoot.Texts.GetString(50036);
        levEndHOWnd.nameParts[14] = GameRoot.Texts.GetString(50037);
        levEndHOWnd.nameParts[15] = GameRoot.Texts.GetString(50038);
        levEndHOWnd.nameParts[16] = GameRoot.Texts.GetString(50039);
        levEndHOWnd.nameParts[17] = GameRoot.Texts.GetString(50040);

        String textLng = GameRoot.Texts.GetString(913);

        // Part1 to Part18 are hidden, and all but the one numbered ShipProgress / 2 are destroyed;
        // ShipProgress 6 keeps only Part3, and 0 or 1 keeps none.
        for (Int32 i = 1; i < 19; i++)
        {
            Sprite mark = levEndHOWnd.GetSprite("Part" + i.ToString());
            mark.Visible = false;
            mark.Depth = 12.0f;
            if (i != GameRoot.Profiles.Current.ShipProgress / 2)
                if (mark != null)
                    mark.DestroyImmediate();
        }
        // The part is shown only when a chapter has begun and progress has not passed its mark;
        // e.g. Chapter 2 allows ShipProgress up to 7.
        if (GameRoot.Profiles.Current.Chapter >= 0 && GameRoot.Profiles.Current.ShipProgress - 1 <= GameRoot.Profiles.Current.Chapter * 2 + 2)
        {
            // With a part awarded, the main message sits at y 560 and the part text at y 300;
            // otherwise the main message goes to y 460.
            levEndHOWnd.TextObj = GameRoot.Texts.SplitString(levEndHOWnd, 512f, 560, 500, 200, 7, textLng, TextAlignment.Center);
            // The delegate reads ShipProgress when it runs, not when it is created; if it runs
            // after the assignment below, it shows Part Chapter + 1, e.g. Chapter 2 gives progress
            // 6 and Part3.
            TimeBomb.Create(GameRoot.Instance.gameObject, 0f)
                    .OnTime = delegate
                         {
                             for (Int32 i = 1; i < 19; i++)
                             {
                                 if (i == GameRoot.Profiles.Current.ShipProgress / 2)
                                 {
                                     levEndHOWnd.spriteShip = Sprite.Create(levEndHOWnd.gameObject, "levelHOend", "Part" + (GameRoot.Profiles.Current.ShipProgress / 2).ToString());
                                     levEndHOWnd.spriteShip.Hide(0f);
                                 }
                             }
                             levEndHOWnd.spriteShip.Show(1.5f);
                             // Depth -21 is one below the window's -20; the sprite is scaled to
                             // 1.5 and placed at (512, 440).
                             levEndHOWnd.spriteShip.Depth = -21f;
                             levEndHOWnd.spriteShip.Scale = new Vector3(1.5f, 1.5f, 1f);
                             levEndHOWnd.spriteShip.ChangePosition(new Vector3(512, 440, 1f), 0);

                         };
            // This test sees ShipProgress before it is raised: values below 8 use string 916 as
            // the prefix, and the rest use 914. E.g. 6 / 2 = 3 picks 916.
            if (GameRoot.Profiles.Current.ShipProgress / 2 < 4)
                levEndHOWnd.TextPart = GameRoot.Texts.SplitString(levEndHOWnd, 512f, 300, 450, 200, 7, GameRoot.Texts.GetString(916) + levEndHOWnd.nameParts[GameRoot.Profiles.Current.Chapter], TextAlignment.Center);

            else
                levEndHOWnd.TextPart = GameRoot.Texts.SplitString(levEndHOWnd, 512f, 300, 450, 200, 7, GameRoot.Texts.GetString(914) + levEndHOWnd.nameParts[GameRoot.Profiles.Current.Chapter], TextAlignment.Center);

            // Progress is set to Chapter * 2 + 2 and saved; reopening the window for the same
            // chapter still passes the check above and shows the part text again.
            GameRoot.Profiles.Current.ShipProgress = GameRoot.Profiles.Current.Chapter * 2 + 2;
            GameRoot.Profiles.Save();
        }
        else
            levEndHOWnd.TextObj = GameRoot.Texts.SplitString(levEndHOWnd, 512f, 460, 500, 200, 7, textLng, TextAlignment.Center);

        // Components are divided by 255, giving (1, about 0.9, 0, 1).
        levEndHOWnd.GetButton("OkButton").TextColorTrue = new Color(255f, 230f, 0f, 255f) / 255;
        levEndHOWnd.ActionProcessing(String.Empty);
        levEndHOWnd.Show(0.5f);

        return levEndHOWnd;

    }


    void Update()
    {

    }

}
