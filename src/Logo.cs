/*
 * Shows the splash images listed in logos.conf one after another, then loads scene 1. Start loads
 * profiles, reads the list and decodes the textures, and StartNextFrame advances to the next
 * texture. Update runs a timed fade in, hold and fade out through _color, and OnRenderObject draws
 * the current texture as a full-screen quad tinted by that colour. A missing file, an empty list
 * or a failure to load every image sets _startGame, so the next Update frees the textures and
 * switches scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using System.IO;

public class Logo : MonoBehaviour
{
    const float _showHide = 0.2f;
    const float _show = 1.5f;
    /// <summary>
    /// Delay before the first logo starts; Update counts it down once and never resets it.
    /// </summary>
    float _first = 1.5f;
    
    Sprite sprite1;
    Sprite sprite2;

    bool _dir = false;
    int _frameIndex = 0;
    float _elapsed = 0;
    float _wait = 0; 
    bool _startGame = false;

    List<Texture2D> _textures = null;
    Material _mainMaterial = null;
    Texture2D _currentTexture;
    Color _color;

    void Start()
    {
        // Sets the thread culture, so later number formatting uses en-US rules. This includes the
        // float ToString calls in Profile.Save.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        Screen.showCursor = false;

        try
        {
            GameRoot.Profiles.Load();
        }
        catch (System.Exception e)
        {            
            Logger.Message(e.ToString());
            // A profile load failure is only logged; the screen is forced to full screen and the
            // logos still run.
            Screen.fullScreen = true;
        }

        string path = Path.GetDirectoryName(Application.dataPath);
        string file = Path.Combine(path, "logos.conf");

        if (!File.Exists(file))
        {
            _startGame = true;
            Logger.Message("logo.conf is disabled at pth: " + file);
            return;
        }
        List<string> list = new List<string>();
        using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                while (reader.Peek() >= 0)
                {
                    // Each line is taken as a path relative to the folder that contains the data
                    // folder.
                    list.Add(Path.Combine(path, reader.ReadLine()));
                }
            }
        }

        if (list.Count < 1)
        {
            _startGame = true;
            return;
        }

        _textures = new List<Texture2D>();
        foreach (string f in list)
        {
            try
            {
                // LoadImage replaces this size with the image's own dimensions.
                Texture2D texture = new Texture2D(1024, 768);
                using (FileStream stream = File.Open(f, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        if (!texture.LoadImage(reader.ReadBytes((int)stream.Length)))
                            throw new System.Exception("Can`t load texture: " + f);
                        _textures.Add(texture);
                    }
                }
            }
            catch (System.Exception e)
            {
                // A file that cannot be read or decoded is logged and skipped, and the remaining
                // logos still show.
                Logger.Message(e.ToString());
            }
        }

        if (_textures.Count == 0)
        {
            _startGame = true;
            return;
        }
        _mainMaterial = new Material(Shader.Find("Sprites/Normal"));

        if (!StartNextFrame())
            _startGame = true;
    }

    bool StartNextFrame()
    {
        // Returns false once every texture has been shown, and Start and Update turn that into the
        // scene switch.
        if (_textures == null || _textures.Count == _frameIndex)
            return false;

        _currentTexture = _textures[_frameIndex];
        _dir = true;
        _color = new Color(0, 0, 0, 0);
        _elapsed = 0;
        // Each logo first waits _show seconds at a zero colour before fading in.
        _wait = _show;
        _frameIndex++;
        return true;
    }

    void OnRenderObject()
    {
        if (_startGame)
        {
            return;
        }

        // The orthographic projection maps 0..1 to the whole screen, so these unit-square vertices
        // cover the full view.
        GL.LoadOrtho();
        _mainMaterial.SetTexture("_MainTex", _currentTexture);
        _mainMaterial.SetColor("_Color", _color);
        _mainMaterial.SetPass(0);

        GL.Begin(GL.QUADS);
        GL.Vertex3(1f, 0f, 0);
        GL.TexCoord2(0f, 0f);
        GL.Color(_color);
        GL.Vertex3(0f, 0f, 0);
        GL.TexCoord2(0f, 1f);
        GL.Color(_color);
        GL.Vertex3(0, 1f, 0);
        GL.TexCoord2(1f, 1f);
        GL.Color(_color);
        GL.Vertex3(1f, 1f, 0);
        GL.TexCoord2(1f, 0);
        GL.Color(_color);
        GL.End();
    }

    void DestroyTextures()
    {
        if(_textures != null && _textures.Count > 0)
        {            
            _textures.Clear();
            _textures = null;
            Resources.UnloadUnusedAssets();
        }
    }

    void Update()
    {
        if (_startGame)
        {
            DestroyTextures();
            Application.LoadLevel(1);
            return;
        }

        Debug.Log(_first);
        if (_first > 0)
        {
            _first -= Time.deltaTime;
            return;
        }

        if (_wait > 0)
        {
            _wait -= Time.deltaTime;
            return;
        }

        if (_dir)
        {
            // _elapsed rises by 5 per second, so a fade takes about 0.2 s, and Lerp clamps any
            // overshoot past 1. Example: at 60 fps each frame adds about 0.083, so it passes 1
            // after 12 frames.
            _color = Color.Lerp(new Color(0, 0, 0, 0), new Color(1, 1, 1, 1), _elapsed);
            _elapsed += Time.deltaTime * 5f;

            if (_elapsed > 1f)
            {
                _elapsed = 1f;
                // Holds the fully visible image for _show seconds before the fade out starts.
                _wait = _show;
                _dir = false;
            }
        }
        else
        {
            _color = Color.Lerp(new Color(0, 0, 0, 0), new Color(1, 1, 1, 1), _elapsed);
            _elapsed -= Time.deltaTime * 5f;

            if (_elapsed < 0f)
            {                
                // Once the fade out drops below zero, moves to the next logo or, if none remain,
                // to the game.
                if (!StartNextFrame())
                    _startGame = true;
            }
        }
    }
}
