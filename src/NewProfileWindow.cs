/*
 * A text-entry window for a new profile name. OnGUI turns key-down events into edits of the static
 * mValue, which holds the typed text followed by a "|" caret. After each event it clamps the
 * length, toggles the OK button and re-centres the label. OkPress checks the name with
 * WrongProfileWindow.CheckProfiles and opens a WrongProfileWindow on failure; Escape or Cancel
 * clears the name; GetValue returns the text before the caret.
 */
using System;
using UnityEngine;

public class NewProfileWindow : Window
{
    /// <summary>
    /// Static, so all instances share it; Create resets it to the caret alone.
    /// </summary>
    public static string mValue = "|";
    private TextLabel mTextObject;
    /// <summary>
    /// Set while the label is wider than 300, so no more characters are accepted until backspace
    /// shortens it.
    /// </summary>
    private bool mStopEnter;
    /// <summary>
    /// Set when OK rejected the name and a WrongProfileWindow was opened.
    /// </summary>
    public static bool IsWrong = false;
    public WrongProfileWindow wrong;

    private void Update()
    {
        if (!UpdateWindow())
            return;
    }
       
    /// <summary>
    /// OnGUI can run several times per frame; only KeyDown edits the text, but the clamping and
    /// label update below run for every event.
    /// </summary>
    private void OnGUI()
    {
        Event e = Event.current;

        switch (e.type)
        {            
            case EventType.KeyDown:

                Debug.Log(e.keyCode);

                // Стираем последнюю введенную букву
                if (e.keyCode == KeyCode.Backspace)
                {
                    // A length of 1 means only the caret is there, so there is nothing to erase.
                    if (mValue.Length != 1)
                    {
                        // If no caret is found, IndexOf gives -1 and Substring throws, and the
                        // catch treats the text as empty.
                        try { mValue = mValue.Substring(0, mValue.IndexOf("|")); }
                        catch (Exception) { mValue = String.Empty; }

                        if (mValue.Length > 0)
                            mValue = mValue.Substring(0, mValue.Length - 1);

                        mValue += '|';
                    }
                }
                // Проверка на закрытие окна по нажатии Escape
                else if (e.keyCode == KeyCode.Escape)
                {
                    OnCancelPress();
                    return;
                }

                // Если не выполняется выше описанное, то будем проверять введенную букву
                else if (!Char.IsControl(e.character) && !mStopEnter)
                {
                    try { mValue = mValue.Substring(0, mValue.IndexOf("|")); }
                    catch(Exception) { mValue = String.Empty; }
                    mValue += e.character;
                    mValue += '|';
                }
                break;
        }

        // More than 13 characters means over 12 typed plus the caret; "ABCDEFGHIJKLM|" becomes
        // "ABCDEFGHIJKL|".
        if (mValue.Length > 13)
        {
            // Оставляем первые 12 буковок
            mValue = mValue.Substring(0, 12) + '|';
        }

        if (mValue.Length <= 0 || mValue == "|")
            GetButton("OkButton").Enabled = false;
        else
            GetButton("OkButton").Enabled = true;

        if (mValue.Length == 0)
        {
            mValue = "|";
        }

        mTextObject.Text = mValue;
        // Centres the label horizontally on the window position, 5 units above it.
        mTextObject.Position = new Vector3(Position.x - mTextObject.Width / 2, Position.y+5, 0);

        if (mTextObject.Width > 300)
            mStopEnter = true;
        else
            mStopEnter = false;
    }

    public static NewProfileWindow Create(DynamicScene callScene, CrossSceneEffect effect)
    {
        GameObject go = new GameObject();
        NewProfileWindow wnd = go.AddComponent<NewProfileWindow>();
        if (!wnd.Initialize(callScene, null, "Panels/newprof_scene", effect, true))
        {
            Logger.Message("Error create new profile name window.");
            UnityEngine.Object.DestroyImmediate(go);
            return null;
        }
        // Clears text left in the shared static from any earlier window.
        mValue = "|";

        wnd.Depth = -2.0f;
        wnd.mTextObject = TextLabel.Create(go, "default", Color.red);
        //начальные установки

        wnd.mTextObject.TextSize = 8;
        wnd.Position = new Vector3(503, 408f, -1);
        wnd.Scale = new Vector3(1.15f, 1.2f, 1);

        // Raises the window depth, then puts the label at MaxDepth so it draws above the panel.
        wnd.DepthInc();
        wnd.mTextObject.Depth = wnd.MaxDepth;

        wnd.GetButton("OkButton").OnPress += wnd.OkPress;
        wnd.GetButton("OkButton").OnKeyENTER += wnd.OkPress;
        wnd.GetButton("OkButton").TextColorTrue = new Color(255, 0.9019608f, 0, 1);
        wnd.GetButton("CancelButton").TextColorTrue = new Color(255, 0.9019608f, 0, 1);
        wnd.GetButton("CancelButton").OnPress += wnd.OnCancelPress;

        GameRoot.SoundSystem.PlaySound("showwindow");

        wnd.ActionProcessing(String.Empty);
        wnd.Show(0.2f);
        return wnd;
    }

    //проверка и выход из сцены
    private void OkPress()
    {
        // Rejects the name when CheckProfiles fails or no text was typed; mValue is passed with
        // its caret still attached.
        if (!WrongProfileWindow.CheckProfiles(mValue) || mValue == String.Empty || mValue == "|")
        {
            wrong = WrongProfileWindow.CreateWPW(this, mValue, CrossSceneEffect.Dark);
            IsWrong = true;
            return;
        }
       
        GameRoot.SoundSystem.PlaySound("hidewindow");

        DestroyImmediate();
    }

    private void OnCancelPress()
    {
        // Resetting to the caret alone makes GetValue return an empty string after a cancel.
        mValue = "|";
        DestroyImmediate();
    }

    // Клиентские методы
    
    public string GetValue()
    {
        // Returns the typed text without the caret, or an empty string if no caret is present.
        try { return mValue.Substring(0, mValue.IndexOf("|")); }
        catch (Exception) { }

        return String.Empty;
    }
}
