/*
 * Builds and animates an end-of-level summary window. Create loads the "Panels/levelend_scene"
 * layout and disables the calling scene. It then adds one row (icon sprite, red caption, orange
 * number) for each statistic in Match3Scene that passes its check, plus a total row that is always
 * present. Each row's number label, caption, sprite and target value are appended to four parallel
 * lists in the same order, and a final loop uses those lists to space the rows evenly. Update then
 * counts each row's shown number up from zero to its target, one row at a time, with AddListCount
 * choosing the step size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LevelEndWindow : Window
{
    /// <summary>
    /// Background sprite taken from the layout; Create moves it to (512, 440) after all rows are
    /// built.
    /// </summary>
    private Sprite Picture;

    private Sprite elemSprite;
    private Sprite combo1Sprite;
    private Sprite combo2Sprite;
    private Sprite combo3Sprite;
    private Sprite goldSprite;
    private Sprite artefSprite;
    private Sprite puzzleSprite;
    private Sprite totalSprite;
    private Sprite awardSprite;

    public LevelEndWindow()
    {
    }

    private TextLabel elemText;
    private TextLabel comboText;
    private TextLabel goldText;
    private TextLabel artefText;
    private TextLabel puzzleText;
    private TextLabel totalText;
    private TextLabel awardText;

    private TextLabel elemTextScore;
    private TextLabel comboTextScore;
    private TextLabel goldTextScore;
    private TextLabel artefTextScore;
    private TextLabel puzzleTextScore;
    private TextLabel totalTextScore;
    private TextLabel awardTextScore;

    private TextLabel LevelFinishText;

    // Список для картинок со спрайтами
    private List<Sprite> listSprite = new List<Sprite>();
    // Список для текста
    private List<TextLabel> listText = new List<TextLabel>();
    // Список для названия
    private List<TextLabel> listNameText = new List<TextLabel>();

    // Список для полученных данных
    private List<int> listValue = new List<int>();

    private List<Ticker> listTicker = new List<Ticker>();

    // Список для количества данных
    private List<int> listShownValue = new List<int>();

    /// <summary>
    /// Starts at 1 for the total row, which is added without incrementing it. Every optional row
    /// adds one, so when the layout loop runs it equals the entry count of listText, listNameText,
    /// listValue and listSprite.
    /// </summary>
    private int CountsFields = 1;

    /// <summary>
    /// Starting y for rows: each row subtracts 50 (the total row 100) to place its sprite. The
    /// layout loop near the end of Create overwrites the positions of every listed sprite and label
    /// afterwards.
    /// </summary>
    private int YCoord = 650;

    /// <summary>
    /// Sprite name used for the element and combo icons: either the field's ElementsSet or
    /// "Elements" followed by a digit chosen from the chapter.
    /// </summary>
    private String Element = String.Empty;

    /// <summary>
    /// Returns null after destroying the new GameObject if Initialize fails. As a side effect it
    /// rewrites Match3Scene.GoldCount and Match3Scene.TotalCount.
    /// </summary>
    public static LevelEndWindow Create(DynamicScene callScene, Match3Field field, CrossSceneEffect effect)
    {        
        GameObject go = new GameObject();
        LevelEndWindow levEndWnd = go.AddComponent<LevelEndWindow>();
        if (!levEndWnd.Initialize(callScene, null, "Panels/levelend_scene", effect, true))
        {
            Logger.Message("Error create level end window.");
            UnityEngine.Object.DestroyImmediate(go);
            return null;           
        } 
        levEndWnd.Picture = levEndWnd.GetSprite("BackPicture");

        // Порядок отрисовки
        levEndWnd.Depth = -15;        

        // This first OnPress handler destroys the window; a second handler attached further down
        // credits the profile and saves it.
        levEndWnd.GetButton("OkButton").OnPress += delegate() {           
            levEndWnd.DestroyImmediate();
        };

        Vector3 pos = Vector3.zero;

        // Добавим текстовое поля для окна завершения уровня
        levEndWnd.LevelFinishText = TextLabel.Create(go, "default", Color.red);
        levEndWnd.LevelFinishText.Text = GameRoot.Texts.GetString(50005);
        levEndWnd.LevelFinishText.TextSize = 12;
        levEndWnd.LevelFinishText.Depth = levEndWnd.MaxDepth;
        // y 650 is also the value YCoord starts from and the base used by the layout loop.
        levEndWnd.LevelFinishText.Position = new Vector3(403, 650, 1);

        levEndWnd.GetButton("OkButton").Visible = true;
        levEndWnd.GetButton("OkButton").Enabled = true;

        // Делаем основную сцену неактивной
        callScene.Enabled = false;

        if (field == null)
        {
            levEndWnd.Element = "Elements";

            // Maps chapter % 3 to a suffix: 0 gives 1, 1 gives 3, 2 gives 2. So chapter 4 yields
            // "Elements3"; the int is appended as text by string concatenation.
            switch (GameRoot.Profiles.Current.Chapter % 3)
            {
                case 0:
                    levEndWnd.Element += 1;
                    break;

                case 1:
                    levEndWnd.Element += 3;
                    break;

                case 2:
                    levEndWnd.Element += 2;
                    break;
            }
        }
        else
        {
            levEndWnd.Element = field.ElementsSet;
        }
        // The element row hides the OK button. Update makes it visible again once counting begins.
        if (Match3Scene.ElementsCount > 0)
        {
            levEndWnd.GetButton("OkButton").Visible = false;
            levEndWnd.GetButton("OkButton").Enabled = false;

            // Sprite.Create may return null here, so the sprite and labels are null-checked. When
            // the sprite is missing, pos keeps its previous value (zero).
            levEndWnd.elemSprite = Sprite.Create(levEndWnd.gameObject, "levelend", levEndWnd.Element);
            levEndWnd.YCoord -= 50;
            if (levEndWnd.elemSprite != null)
            {
                levEndWnd.elemSprite.Position = new Vector3(360, levEndWnd.YCoord, 0);
                levEndWnd.elemSprite.Depth = levEndWnd.MaxDepth;
                levEndWnd.elemSprite.Scale = new Vector3(0.9f, 0.9f, 1);
            }

            levEndWnd.elemText = TextLabel.Create(go, "default", Color.red);
            if (levEndWnd.elemText != null)
            {
                levEndWnd.elemText.Text = GameRoot.Texts.GetString(50006);
                levEndWnd.elemText.TextSize = 7;
                levEndWnd.elemText.Depth = levEndWnd.MaxDepth;
            }

            if (levEndWnd.elemSprite != null)
            {
                pos = levEndWnd.elemSprite.Position;
            }
            // The caption sits 50 to the right of the icon and 10 above it; the number goes at x
            // 600.
            pos.x += 50;
            pos.y += 10;

            if (levEndWnd.elemText != null)
            {
                levEndWnd.elemText.Position = pos;
            }

            levEndWnd.elemTextScore = TextLabel.Create(go, "default", Tools.Color(240, 130, 0, 255));
            if (levEndWnd.elemTextScore != null)
            {
                levEndWnd.elemTextScore.Text = "0";
                levEndWnd.elemTextScore.TextSize = 7;
                levEndWnd.elemTextScore.Depth = levEndWnd.MaxDepth;
                pos.x = 600;
                levEndWnd.elemTextScore.Position = pos;
            }
            pos.x = 600;

            // Each optional row increments CountsFields and appends to the four lists in the same
            // order, so index i names one row in all of them.
            levEndWnd.CountsFields++;

            levEndWnd.listText.Add(levEndWnd.elemTextScore);
            levEndWnd.listNameText.Add(levEndWnd.elemText);
            levEndWnd.listValue.Add(Match3Scene.ElementsCount);
            levEndWnd.listSprite.Add(levEndWnd.elemSprite);
        }

        if (Match3Scene.ComboCount > 0)
        {
            // Three copies of the element sprite at half scale form the combo icon: combo1 is the
            // anchor, and combo2 and combo3 sit 10 left and 10 right of it, 10 lower. Only combo1
            // goes into listSprite, so the other two are re-anchored after the layout loop.
            levEndWnd.combo1Sprite = Sprite.Create(levEndWnd.gameObject, "levelend", levEndWnd.Element);
            levEndWnd.YCoord -= 50;
            levEndWnd.combo1Sprite.Position = new Vector3(360, levEndWnd.YCoord, 0);
            levEndWnd.combo1Sprite.Depth = levEndWnd.MaxDepth;
            levEndWnd.combo1Sprite.Scale = new Vector3(0.5f, 0.5f, 1);
            levEndWnd.combo2Sprite = Sprite.Create(levEndWnd.gameObject, "levelend", levEndWnd.Element);
            levEndWnd.combo2Sprite.Position = new Vector3(levEndWnd.combo1Sprite.Position.x - 10, levEndWnd.combo1Sprite.Position.y - 10, 1);
            levEndWnd.combo2Sprite.Depth = levEndWnd.MaxDepth;
            levEndWnd.combo2Sprite.Scale = levEndWnd.combo1Sprite.Scale;
            levEndWnd.combo3Sprite = Sprite.Create(levEndWnd.gameObject, "levelend", levEndWnd.Element);
            levEndWnd.combo3Sprite.Position = new Vector3(levEndWnd.combo1Sprite.Position.x + 10, levEndWnd.combo1Sprite.Position.y - 10, 1);
            levEndWnd.combo3Sprite.Depth = levEndWnd.MaxDepth;
            levEndWnd.combo3Sprite.Scale = levEndWnd.combo1Sprite.Scale;

            levEndWnd.comboText = TextLabel.Create(go, "default", Color.red);
            if (levEndWnd.comboText != null)
            {
                levEndWnd.comboText.Text = GameRoot.Texts.GetString(50007);
                levEndWnd.comboText.TextSize = 7;
                levEndWnd.comboText.Depth = levEndWnd.MaxDepth;
            }

            pos = levEndWnd.combo1Sprite.Position;
            pos.x += 70;

            if (levEndWnd.comboText != null)
            {
                levEndWnd.comboText.Position = pos;
            }

            levEndWnd.comboTextScore = TextLabel.Create(go, "default", Tools.Color(240, 130, 0, 255));
            if (levEndWnd.comboTextScore)
            {
                levEndWnd.comboTextScore.Text = "0";
                levEndWnd.comboTextScore.TextSize = 7;
                levEndWnd.comboTextScore.Depth = levEndWnd.MaxDepth;
                pos.x = 600;
                levEndWnd.comboTextScore.Position = pos;
            }

            pos.x = 600;

            levEndWnd.CountsFields++;

            levEndWnd.listText.Add(levEndWnd.comboTextScore);
            levEndWnd.listNameText.Add(levEndWnd.comboText);
            levEndWnd.listValue.Add(Match3Scene.ComboCount);
            levEndWnd.listSprite.Add(levEndWnd.combo1Sprite);
        }

        // Treats GoldCount's previous value as a baseline and replaces it with the gain. For
        // example, ResourcesCount 1500 with GoldCount 1200 gives 300; TotalCount starts from this
        // gain.
        Match3Scene.GoldCount = GameRoot.Profiles.Current.ResourcesCount - Match3Scene.GoldCount;

        Match3Scene.TotalCount = Match3Scene.GoldCount;

        // A negative PuzzleCount means no puzzle row and adds nothing to the total.
        if (Match3Scene.PuzzleCount >= 0)
        {
            Match3Scene.TotalCount += Match3Scene.PuzzleCount;
        }

        // The gold row appears only for a positive gain.
        if (Match3Scene.GoldCount > 0)
        {
            levEndWnd.goldSprite = Sprite.Create(levEndWnd.gameObject, "levelend", "Toogrik");
            levEndWnd.YCoord -= 50;
            levEndWnd.goldSprite.Position = new Vector3(360, levEndWnd.YCoord, 0);
            levEndWnd.goldSprite.Depth = levEndWnd.MaxDepth;

            levEndWnd.goldText = TextLabel.Create(go, "default", Color.red);
            levEndWnd.goldText.Text = GameRoot.Texts.GetString(50008);
            levEndWnd.goldText.TextSize = 7;
            levEndWnd.goldText.Depth = levEndWnd.MaxDepth;
            pos = levEndWnd.goldSprite.Position;
            pos.x += 50;
            pos.y += 10;
            levEndWnd.goldText.Position = pos;

            levEndWnd.goldTextScore = TextLabel.Create(go, "default", Tools.Color(240, 130, 0, 255));
            if (levEndWnd.goldTextScore != null)
            {
                levEndWnd.goldTextScore.Text = "0";
                levEndWnd.goldTextScore.TextSize = 7;
                levEndWnd.goldTextScore.Depth = levEndWnd.MaxDepth;
                pos.x = 600;
                levEndWnd.goldTextScore.Position = pos;
            }
            pos.x = 600;

            levEndWnd.CountsFields++;

            levEndWnd.listText.Add(levEndWnd.goldTextScore);
            levEndWnd.listNameText.Add(levEndWnd.goldText);
            levEndWnd.listValue.Add(Match3Scene.GoldCount);
            levEndWnd.listSprite.Add(levEndWnd.goldSprite);
        }

        if (Match3Scene.ArtefCount > 0)
        {
            levEndWnd.artefSprite = Sprite.Create(levEndWnd.gameObject, "levelend", "Artef");
            levEndWnd.YCoord -= 50;
            levEndWnd.artefSprite.Position = new Vector3(360, levEndWnd.YCoord, 0);
            levEndWnd.artefSprite.Depth = levEndWnd.MaxDepth;
            levEndWnd.artefSprite.Scale = new Vector3(0.6f, 0.6f, 1);

            levEndWnd.artefText = TextLabel.Create(go, "default", Color.red);
            levEndWnd.artefText.Text = GameRoot.Texts.GetString(50009);
            levEndWnd.artefText.TextSize = 7;
            levEndWnd.artefText.Depth = levEndWnd.MaxDepth;
            pos = levEndWnd.artefSprite.Position;
            pos.x += 50;
            pos.y += 10;
            levEndWnd.artefText.Position = pos;

            levEndWnd.artefTextScore = TextLabel.Create(go, "default", Tools.Color(240, 130, 0, 255));
            if (levEndWnd.artefTextScore != null)
            {
                levEndWnd.artefTextScore.Text = "0";
                levEndWnd.artefTextScore.TextSize = 7;
                levEndWnd.artefTextScore.Depth = levEndWnd.MaxDepth;
                pos.x = 600;
                levEndWnd.artefTextScore.Position = pos;
            }
            pos.x = 600;

            levEndWnd.CountsFields++;

            levEndWnd.listText.Add(levEndWnd.artefTextScore);
            levEndWnd.listNameText.Add(levEndWnd.artefText);
            levEndWnd.listValue.Add(Match3Scene.ArtefCount);
            levEndWnd.listSprite.Add(levEndWnd.artefSprite);
        }

        // Unlike the other rows' > 0 test, this uses >= 0, so a puzzle row showing 0 appears
        // whenever PuzzleCount is not negative.
        if (Match3Scene.PuzzleCount >= 0)
        {
            levEndWnd.puzzleSprite = Sprite.Create(levEndWnd.gameObject, "levelend", "Pazzle");
            levEndWnd.YCoord -= 50;
            levEndWnd.puzzleSprite.Position = new Vector3(360, levEndWnd.YCoord, 0);
            levEndWnd.puzzleSprite.Depth = levEndWnd.MaxDepth;
            levEndWnd.puzzleSprite.Scale = new Vector3(0.1f, 0.1f, 1);

            levEndWnd.puzzleText = TextLabel.Create(go, "default", Color.red);
            levEndWnd.puzzleText.Text = GameRoot.Texts.GetString(50010);
            levEndWnd.puzzleText.TextSize = 7;
            levEndWnd.puzzleText.Depth = levEndWnd.MaxDepth;
            pos = levEndWnd.puzzleSprite.Position;
            pos.x += 50;
            pos.y += 10;
            levEndWnd.puzzleText.Position = pos;

            levEndWnd.puzzleTextScore = TextLabel.Create(go, "default", Tools.Color(240, 130, 0, 255));
            if (levEndWnd.puzzleTextScore != null)
            {
                levEndWnd.puzzleTextScore.Text = "0";
                levEndWnd.puzzleTextScore.TextSize = 7;
                levEndWnd.puzzleTextScore.Depth = levEndWnd.MaxDepth;
                pos.x = 600;
                levEndWnd.puzzleTextScore.Position = pos;
            }
            pos.x = 600;

            levEndWnd.CountsFields++;

            levEndWnd.listText.Add(levEndWnd.puzzleTextScore);
            levEndWnd.listNameText.Add(levEndWnd.puzzleText);
            levEndWnd.listValue.Add(Match3Scene.PuzzleCount);
            levEndWnd.listSprite.Add(levEndWnd.puzzleSprite);
        }

        // The total row is always added, with size 10 text and a coin sprite scaled by 1.3. It
        // does not increment CountsFields because the counter began at 1 for it.
        levEndWnd.totalSprite = Sprite.Create(levEndWnd.gameObject, "levelend", "Moneti");
        levEndWnd.YCoord -= 100;
        levEndWnd.totalSprite.Position = new Vector3(360, levEndWnd.YCoord, 0);
        levEndWnd.totalSprite.Depth = levEndWnd.MaxDepth;
        levEndWnd.totalSprite.Scale = new Vector3(levEndWnd.totalSprite.Scale.x * 1.3f, levEndWnd.totalSprite.Scale.y * 1.3f, 1);

        levEndWnd.totalText = TextLabel.Create(go, "default", Color.red);
        levEndWnd.totalText.Text = GameRoot.Texts.GetString(50011);
        levEndWnd.totalText.TextSize = 10;
        levEndWnd.totalText.Depth = levEndWnd.MaxDepth;
        pos = levEndWnd.totalSprite.Position;
        pos.x += 50;
        pos.y += 10;
        levEndWnd.totalText.Position = pos;

        levEndWnd.totalTextScore = TextLabel.Create(go, "default", Tools.Color(240, 130, 0, 255));
        if (levEndWnd.totalTextScore != null)
        {
            levEndWnd.totalTextScore.Text = "0";
            levEndWnd.totalTextScore.TextSize = 10;
            levEndWnd.totalTextScore.Depth = levEndWnd.MaxDepth;
            pos.x = 600;
            levEndWnd.totalTextScore.Position = pos;
        }
        pos.x = 600;

        levEndWnd.listText.Add(levEndWnd.totalTextScore);
        levEndWnd.listNameText.Add(levEndWnd.totalText);
        // TotalCount is the gold gain plus PuzzleCount when that is non-negative; artefact, combo
        // and award counts are not part of it.
        levEndWnd.listValue.Add(Match3Scene.TotalCount);
        levEndWnd.listSprite.Add(levEndWnd.totalSprite);

        // When present, the award row comes after the total row in the lists, so it is placed
        // below it and counted last.
        if (Match3Scene.AwardCount > 0)
        {
            levEndWnd.awardSprite = Sprite.Create(levEndWnd.gameObject, "levelend", "Award");
            levEndWnd.YCoord -= 50;
            levEndWnd.awardSprite.Position = new Vector3(360, levEndWnd.YCoord, 0);
            levEndWnd.awardSprite.Depth = levEndWnd.MaxDepth;
            levEndWnd.awardSprite.Scale = new Vector3(0.3f, 0.3f, 1);

            levEndWnd.awardText = TextLabel.Create(go, "default", Color.red);
            levEndWnd.awardText.Text = GameRoot.Texts.GetString(50012);
            levEndWnd.awardText.TextSize = 7;
            levEndWnd.awardText.Depth = levEndWnd.MaxDepth;
            pos = levEndWnd.awardSprite.Position;
            pos.x += 50;
            pos.y += 10;
            levEndWnd.awardText.Position = pos;

            levEndWnd.awardTextScore = TextLabel.Create(go, "default", Tools.Color(240, 130, 0, 255));
            if (levEndWnd.awardTextScore != null)
            {
                levEndWnd.awardTextScore.Text = "0";
                levEndWnd.awardTextScore.TextSize = 7;
                levEndWnd.awardTextScore.Depth = levEndWnd.MaxDepth;
                pos.x = 600;
                levEndWnd.awardTextScore.Position = pos;
            }
            pos.x = 600;

            levEndWnd.CountsFields++;

            levEndWnd.listText.Add(levEndWnd.awardTextScore);
            levEndWnd.listNameText.Add(levEndWnd.awardText);
            levEndWnd.listValue.Add(Match3Scene.AwardCount);
            levEndWnd.listSprite.Add(levEndWnd.awardSprite);
        }
        
        levEndWnd.Picture.Position = new Vector3(512, 440, 1);

        levEndWnd.YCoord -= 100;

        levEndWnd.GetButton("OkButton").Position = new Vector3(520, 167, 1);
        
        // Adds ArtefCount and ComboCount to ResourcesCount, adds PuzzleCount only when positive,
        // then saves the profiles.
        levEndWnd.GetButton("OkButton").OnPress += delegate()
        {
            GameRoot.Profiles.Current.ResourcesCount += Match3Scene.ArtefCount + Match3Scene.ComboCount;

            if (Match3Scene.PuzzleCount > 0)
            {
                GameRoot.Profiles.Current.ResourcesCount += Match3Scene.PuzzleCount;
            }

            GameRoot.Profiles.Save();
        };
        
        // One shown value per row, each starting at 0; Update raises them toward listValue.
        for (Int32 i = 0; i < levEndWnd.listText.Count; i++)
        {            
            levEndWnd.listShownValue.Add(0);
        }

        // Настроим позицию текста 
        int rowHeight = 450 / (levEndWnd.CountsFields + 1);

        // Rows are spread over 450 units below y 650 with rowHeight = 450 / (CountsFields + 1),
        // using integer division. With element, gold and total rows (CountsFields 3), rowHeight is
        // 112 and the rows sit at y 538, 426 and 314.
        for (Int32 i = 0; i < levEndWnd.CountsFields; i++)
        {
            TextLabel text = levEndWnd.listText[i];

            int numb = levEndWnd.listValue[i];

            // Right-aligns each number against x 650 by shifting 7.5 per digit of its target: 300
            // has 3 digits, so x = 627.5.
            text.Position = new Vector3(650 - (numb.ToString().Length * 7.5f), 650 - (rowHeight * (i + 1)), 1);
            levEndWnd.listNameText[i].Position = new Vector3(420, 650 - (rowHeight * (i + 1)), 1);

            // Each sprite sits 10 below its row's text line.
            levEndWnd.listSprite[i].Position = new Vector3(370, (650 - (rowHeight * (i + 1)) - 10), 1);            
        }

        // The layout loop moved only combo1, so the two extra combo sprites are placed again
        // around its new position.
        if (Match3Scene.ComboCount > 0)
        {
            levEndWnd.combo2Sprite.Position = new Vector3(levEndWnd.combo1Sprite.Position.x - 10, levEndWnd.combo1Sprite.Position.y - 10, 1);
            levEndWnd.combo3Sprite.Position = new Vector3(levEndWnd.combo1Sprite.Position.x + 10, levEndWnd.combo1Sprite.Position.y - 10, 1);
        }

        levEndWnd.ActionProcessing(String.Empty);

        levEndWnd.GetButton("OkButton").Enabled = true;
        levEndWnd.GetButton("OkButton").TextColorTrue = new Color(0, 0.39215687f, 0, 1);

        levEndWnd.Show(0.1f);
        return levEndWnd;
    }

    /// <summary>
    /// Time since the last counting pass, gated at 0.2 s. It resets only when no row is left to
    /// count, so once counting starts it runs every frame until the last row finishes.
    /// </summary>
    private float skipTime = 0;
    /// <summary>
    /// Time since the current row's number last stepped; a step happens once this exceeds 0.015 s.
    /// </summary>
    private float skipAddTime = 0;
    /// <summary>
    /// Index of the row being counted; rows are counted strictly in list order.
    /// </summary>
    private int currentRow = 0;

    /// <summary>
    /// Steps by the largest power of ten strictly below the remaining gap, or by 1 when the gap is
    /// 10 or less. Counting 0 to 345 goes 100, 200, 300, 310, 320, 330, 340, then 341 up to 345.
    /// The step never exceeds the gap, so the value lands exactly on the target, which Update's
    /// equality check relies on; gaps above 10,000,000 fall through to a step of 1.
    /// </summary>
    private int AddListCount(int count, int target)
    {
        if (target - count <= 10)
        {
            return count + 1;
        }

        if (target - count <= 100 && target - count > 10)
        {
            return count + 10;
        }

        if (target - count <= 1000 && target - count > 100)
        {
            return count + 100;
        }

        if (target - count <= 10000 && target - count > 1000)
        {
            return count + 1000;
        }

        if (target - count <= 100000 && target - count > 10000)
        {
            return count + 10000;
        }

        if (target - count <= 1000000 && target - count > 100000)
        {
            return count + 100000;
        }

        if (target - count <= 10000000 && target - count > 1000000)
        {
            return count + 1000000;
        }

        return count + 1;
    }

    /// <summary>
    /// After the 0.2 s gate, it finds the row at currentRow and prints its shown value, then
    /// returns, so only that one row advances per frame.
    /// </summary>
    private void Update()
    {
        if (skipTime >= 0.2f)
        {
            for (int i = 0; i < listShownValue.Count; i++)
            {
                if (currentRow == i && listShownValue[i] <= listValue[i])
                {
                    listText[i].Text = listShownValue[i].ToString();

                    // When the row reaches its target, currentRow advances and a sound named
                    // "statistic" plus the new count plays, e.g. "statistic1" after the first row.
                    // After the last row the OK button is shown.
                    if (listShownValue[i] == listValue[i])
                    {
                        currentRow += 1;

                        GameRoot.SoundSystem.PlaySound("statistic" + currentRow);

                        if (currentRow == listShownValue.Count)
                        {
                            GetButton("OkButton").Visible = true;
                            GetButton("OkButton").Enabled = true;
                        }
                    }
                    else
                    {
                        skipAddTime += Time.deltaTime;
                        if (skipAddTime > 0.015f)
                        {
                            listShownValue[i] = AddListCount(listShownValue[i], listValue[i]);
                            skipAddTime = 0;
                        }

                        // While a row is still counting, the OK button is made visible and enabled
                        // every frame, so it can be pressed before the count ends.
                        GetButton("OkButton").Visible = true;
                        GetButton("OkButton").Enabled = true;
                    }
                    return;
                }                
            }

            // Reached once every row has finished: OK is shown and the 0.2 s gate restarts.
            GetButton("OkButton").Visible = true;
            GetButton("OkButton").Enabled = true;
            skipTime = 0;
        }
        skipTime += Time.deltaTime;
    }
}
