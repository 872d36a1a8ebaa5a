/*
 * Lets the player type a new profile name and creates the profile when the name is confirmed. The
 * typed text lives in the static mValue with a trailing "|" caret. On each key press OnGUI edits
 * that text, caps its length, enables or disables the OK button and redraws the label. OnOkPress
 * strips the caret and checks the name, then either opens the wrong-profile window or creates and
 * saves the profile. OnGUI draws into the label that only CreateEPNW assigns.
 */
using UnityEngine;
using System;

public class EnterProfileNameWindow : Window
{
    private TextLabel mTextObject;
    /// <summary>
    /// Set by OnGUI once the label is wider than 300, and blocks typed characters until a backspace
    /// makes the label narrow enough again.
    /// </summary>
    private bool mStopEnter;

    /// <summary>
    /// Static, so the text and caret are shared by every instance and outlive the window; a
    /// successful OnOkPress resets it to the bare caret.
    /// </summary>
    public static String mValue = "|";

    void Update()
    {
        if (! UpdateWindow()) return;
    }

    void OnGUI()
    {
        Event e = Event.current;
        switch (e.type)
        {
			case EventType.KeyDown:
				if (e.keyCode == KeyCode.Backspace)
				{
					// A bare caret has nothing to delete. Otherwise only the text before the caret
					// is kept; with no caret, IndexOf gives -1, Substring throws and the text is
					// cleared. E.g. "abc|" becomes "abc", then "ab", then "ab|".
					if (mValue.Length != 1)
					{
						try
						{
							mValue = mValue.Substring(0, mValue.IndexOf("|"));
						}
						catch(Exception)
						{
							mValue = String.Empty;
						}

						if (mValue.Length > 0)
						{
							mValue = mValue.Substring(0, mValue.Length-1);
						}					
						mValue += "|";
					}
				}
				else if (!Char.IsControl(e.character) && mStopEnter == false)
				{
					try
					{
						mValue = mValue.Substring(0, mValue.IndexOf("|"));
					}
					catch(Exception)
					{
						mValue = String.Empty;
					}
	
					// Any key with a printable character is appended, then the caret is put back after it.
					mValue += e.character;
					mValue += "|";
				}
				break;
        }

		// Keeps at most 12 characters before the caret: typing m onto "abcdefghijkl|" gives 14
		// characters, cut back to "abcdefghijkl|".
		if (mValue.Length > 13)
		{
			mValue = mValue.Substring(0, 12) + "|";
		}
        // OK stays disabled until the text holds more than the bare caret.
        if (mValue.Length <= 0 || mValue == "|")
        {
            GetButton("OkButton").Enabled = false;
        }
        else
        {
            GetButton("OkButton").Enabled = true;
        }

        if (mValue.Length == 0)
        {
            mValue = "|";
        }

        mTextObject.Text = mValue;
        // Centres the label on the window by shifting it left by half its width.
        mTextObject.Position = new Vector3(Position.x - mTextObject.Width / 2f,
                                  Position.y + 5f, 0);

        // Width is measured after the new text is set, so the limit takes effect from the next key
        // press.
        if (mTextObject.Width > 300f)
        {
            mStopEnter = true;
        }
        else
        {
            mStopEnter = false;
        }
    }

    public static EnterProfileNameWindow CreateEPNW(GameObject parent, DynamicScene.CrossSceneEffect effect)
    {
        GameObject epnw_go = new GameObject();
        epnw_go.transform.parent = parent.transform;
        EnterProfileNameWindow epnw = epnw_go.AddComponent<EnterProfileNameWindow>();

        // On a failed panel load the new object is logged, destroyed and null is returned.
        if (! epnw.Initialize(null, null, "Panels/epnw_scene", effect, true))
        {
            Logger.Message("Error create enter profile name window.");
            UnityEngine.Object.DestroyImmediate(epnw_go);
            return null;
        }
        epnw.mTextObject = TextLabel.Create(epnw_go, "default", Color.red);
        epnw.mTextObject.TextSize = 7;
        epnw.Position = new Vector3(512f, 500f, -1f);
        epnw.ChangeScale(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0.6f, ChangeType.StartToEnd);
        epnw.DepthInc();
        epnw.mTextObject.Depth = -1f;
        // Both a press and Enter on OK go to OnOkPress.
        epnw.GetButton("OkButton").OnPress = epnw.OnOkPress;
        epnw.GetButton("OkButton").OnKeyENTER += epnw.OnOkPress;
        epnw.GetButton("OkButton").TextColorTrue = new Color(255f, 230f / 255, 0f, 1f);
        GameRoot.SoundSystem.PlaySound("showwindow");
        epnw.ActionProcessing(String.Empty);
        epnw.Show(0.2f);

        return epnw;
    }

    private void OnOkPress()
    {
		// The trailing caret is dropped so the check and the new profile see only the name.
		if (mValue.Length > 1 && mValue[mValue.Length-1] == '|')
			mValue = mValue.Substring(0, mValue.Length - 1);

		// A rejected name opens the wrong-profile window and keeps this one open with the caret
		// put back.
		if (!WrongProfileWindow.CheckProfiles(mValue))
		{
			if (!mValue.EndsWith("|"))
				mValue += "|";
			wrong = WrongProfileWindow.CreateWPW(this, mValue, DynamicScene.CrossSceneEffect.Dark);
		}
		else
		{
			GameRoot.Profiles.CreateProfile(mValue, true);
			GameRoot.Profiles.Save();
	        GameRoot.SoundSystem.PlaySound("hidewindow");

			// Clears the shared text so the next window starts empty.
			mValue = "|";
			Destroy(0.2f);
		}
    }

    /// <summary>
    /// Returns the text before the caret, or an empty string when no caret is present.
    /// </summary>
    public string GetValue()
    {  
		try
		{
			return mValue.Substring(0, mValue.IndexOf("|"));
		}
		catch(Exception)
		{
		}

		return String.Empty;
    }

	private WrongProfileWindow wrong;
}
