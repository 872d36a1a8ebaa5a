// Stands in for the Unity engine, which these machines lack: assets, drawing, GUI and sound. It
// loads what the game asks for, but draws and plays nothing: Graphics counts the meshes drawn and
// AudioSource records the clips asked for, so that a run can see what happened.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Finds Resources/path.* under Application.dataPath: png or jpg give a Texture2D, xml or
        /// txt a TextAsset, ttf a Font, wav or ogg an AudioClip; null when there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(Application.dataPath, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder))
                return null;
            foreach (string found in Directory.GetFiles(folder, Path.GetFileName(file) + ".*"))
            {
                Object asset = null;
                switch (Path.GetExtension(found).ToLowerInvariant())
                {
                    case ".png":
                    case ".jpg":
                        Texture2D texture = new Texture2D(2, 2);
                        texture.LoadImage(File.ReadAllBytes(found));
                        asset = texture;
                        break;
                    case ".xml":
                    case ".txt":
                        asset = new TextAsset { text = File.ReadAllText(found) };
                        break;
                    case ".ttf":
                        asset = new Font();
                        break;
                    case ".wav":
                    case ".ogg":
                        asset = new AudioClip();
                        break;
                }
                if (asset != null)
                {
                    asset.name = Path.GetFileNameWithoutExtension(found);
                    return asset;
                }
            }
            return null;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public class TextAsset : Object
    {
        public string text = string.Empty;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Decodes PNG or JPEG bytes and takes the image's size; false for bytes it can't decode.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public static readonly List<string> Played = new List<string>();

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            Played.Add(clip.name);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
        }

        public void SetTexture(string propertyName, Texture texture)
        {
        }

        public void SetColor(string propertyName, Color color)
        {
        }

        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public class Mesh : Object
    {
        public int subMeshCount;
        public Vector3[] vertices;
        public Vector2[] uv;
        public Vector3[] normals;
        public int[] triangles;

        public void Clear()
        {
            vertices = null;
            uv = null;
            normals = null;
            triangles = null;
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// The meshes drawn in the last frame.
        /// </summary>
        public static int MeshesDrawn;

        public static void DrawMeshNow(Mesh mesh, Matrix4x4 matrix)
        {
            MeshesDrawn++;
        }
    }

    public static class GL
    {
        public const int QUADS = 7;
        /// <summary>
        /// The last colour given to GL.Color.
        /// </summary>
        public static Color CurrentColor;

        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void TexCoord2(float x, float y) { }
        public static void Color(Color c) { CurrentColor = c; }
        public static void End() { }
    }

    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }

    public class GUIContent
    {
        public string text;

        public GUIContent(string text)
        {
            this.text = text;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();

        /// <summary>
        /// No glyphs are rendered, so a text measures its character count x fontSize x 0.5 wide
        /// and fontSize high.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            return new Vector2(content.text.Length * fontSize * 0.5f, fontSize);
        }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}
