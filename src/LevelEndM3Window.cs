/*
 * Builds the level-end window from the levelM3end panel and, when the current profile has earned a
 * ship part within its chapter's limit, names that part under the main message. The window is
 * hidden at once and the texts are laid out. A zero-delay timer is then scheduled to create and
 * animate the ship sprite, and the window is shown. Unlike LevelEndHOWindow, it reads ShipProgress
 * but never changes or saves it, and it does not touch the panel's Part sprites.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelEndM3Window : Window
{
    private Sprite spriteShip;
    private List<TextLabel> TextObj;
    private List<TextLabel> TextPart;
    /// <summary>
    /// Eighteen part names; entry (ShipProgress + 1) / 2 - 1 is used, one below the sprite number
    /// because PartM3 sprites are numbered from 1.
    /// </summary>
    private string[] nameParts = new string[18];

    public static LevelEndM3Window Create(DynamicScene callScene,
                                           DynamicScene.CrossSceneEffect effect)
    {
        GameObject levEndM3Wnd_go = new GameObject();
        LevelEndM3Window levEndM3Wnd = levEndM3Wnd_go.AddComponent<LevelEndM3Window>();

        if (!levEndM3Wnd.Initialize(callScene, null, "Panels/levelM3end_scene", effect, true))
        {
            Logger.Message("Error create level end M3 window.");
            UnityEngine.Object.DestroyImmediate(levEndM3Wnd_go);
            return null;
        }

        levEndM3Wnd.Depth = -20;

        levEndM3Wnd.nameParts[0] = GameRoot.Texts.GetString(50041);
        levEndM3Wnd.nameParts[1] = GameRoot.Texts.GetString(50042);
        levEndM3Wnd.nameParts[2] = GameRoot.Texts.GetString(50043);
        levEndM3Wnd.nameParts[3] = GameRoot.Texts.GetString(50044);
        levEndM3Wnd.nameParts[4] = GameRoot.Texts.GetString(50045);
        levEndM3Wnd.nameParts[5] = GameRoot.Texts.GetString(50046);
        levEndM3Wnd.nameParts[6] = GameRoot.Texts.GetString(50047);
        levEndM3Wnd.nameParts[7] = GameRoot.Texts.GetString(50048);
        levEndM3Wnd.nameParts[8] = GameRoot.Texts.GetString(50049);
        levEndM3Wnd.nameParts[9] = GameRoot.Texts.GetString(50050);
        levEndM3Wnd.nameParts[10] = GameRoot.Texts.GetString(50051);
        levEndM3Wnd.nameParts[11] = GameRoot.Texts.GetString(50052);
        levEndM3Wnd.nameParts[12] = GameRoot.Texts.GetString(50053);
        levEndM3Wnd.nameParts[13] = GameRoot.Texts.GetString(50054);
        levEndM3Wnd.nameParts[14] = GameRoot.Texts.GetString(50055);
        levEndM3Wnd.nameParts[15] = GameRoot.Texts.GetString(50056);
        levEndM3Wnd.nameParts[16] = GameRoot.Texts.GetString(50057);
        levEndM3Wnd.nameParts[17] = GameRoot.Texts.GetString(50058);

        String textLng = GameRoot.Texts.GetString(913);

        levEndM3Wnd.GetButton("OkButton").TextColorTrue = new Color(255f, 230f, 0f, 255f) / 255;
        levEndM3Wnd.ActionProcessing(String.Empty);
        // Hidden at once so the texts are laid out before Show(0.2f) at the end reveals the
        // window.
        levEndM3Wnd.Hide(0f);
        // Uses Chapter * 2 as the limit, two lower than the hidden-object window; e.g. Chapter 3
        // allows ShipProgress up to 7; ShipProgress 0 has earned no part.
        if (GameRoot.Profiles.Current.ShipProgress > 0 && GameRoot.Profiles.Current.ShipProgress - 1 <= GameRoot.Profiles.Current.Chapter * 2)
        {
            // Example: ShipProgress 5 names entry (5 + 1) / 2 - 1 = 2 and the timer shows PartM3
            // 3; progress 6 gives the same entry and sprite.
            levEndM3Wnd.TextObj = GameRoot.Texts.SplitString(levEndM3Wnd, 512f, 560, 500, 200, 8, GameRoot.Texts.GetString(50003), TextAlignment.Center);
            levEndM3Wnd.TextPart = GameRoot.Texts.SplitString(levEndM3Wnd, 512f, 330, 500, 200, 7, GameRoot.Texts.GetString(50004) + levEndM3Wnd.nameParts[(GameRoot.Profiles.Current.ShipProgress + 1) / 2 - 1], TextAlignment.Center);
        }
        else
            levEndM3Wnd.TextObj = GameRoot.Texts.SplitString(levEndM3Wnd, 512f, 460, 500, 200, 8, GameRoot.Texts.GetString(50003), TextAlignment.Center);

        // The timer is given the root game object rather than the window, and its delegate reads
        // ShipProgress when it fires.
        TimeBomb.Create(GameRoot.Instance.gameObject, 0f)
                .OnTime = delegate
                     {
                         for (Int32 i = 1; i < 19; i++)
                         {
                             // Only one index can match, so at most one sprite is created; when
                             // none matches, spriteShip stays unset and no ship is shown.
                             if (i == (GameRoot.Profiles.Current.ShipProgress + 1) / 2)
                             {
                                 levEndM3Wnd.spriteShip = Sprite.Create(levEndM3Wnd.gameObject, "levelendM3end", "PartM3" + ((GameRoot.Profiles.Current.ShipProgress + 1) / 2).ToString());
                                 levEndM3Wnd.spriteShip.Hide(0f);
                             }
                         }
                         if (levEndM3Wnd.spriteShip == null)
                             return;
                         levEndM3Wnd.spriteShip.Show(1.5f);
                         levEndM3Wnd.spriteShip.Depth = -21f;
                         // Smaller scale (1.2) and a slightly different position than the
                         // LevelEndHOWindow ship, which uses 1.5 and y 440.
                         levEndM3Wnd.spriteShip.Scale = new Vector3(1.2f, 1.2f, 1f);
                         levEndM3Wnd.spriteShip.ChangePosition(new Vector3(512, 450, 1f), 0);

                     };
        levEndM3Wnd.Show(0.2f);

        return levEndM3Wnd;

    }


    void Update()
    {

    }
}
