/*
 * Draws a textured quad in immediate mode on each render pass. Its size comes from the texture's
 * pixels times the world scale, and its alpha comes from the fades ChangeListener runs.
 */
using UnityEngine;

/// <summary>
/// A texture on screen, drawn at its size times Scale with its fade as alpha.
/// </summary>
public class Sprite : ChangeListener
{
    public Texture2D Texture = null;
    Material mMaterial = null;
    static Mesh mQuad = null;

    /// <summary>
    /// A child of parent with the texture Resources atlas/name; null when there is none.
    /// </summary>
    public static Sprite Create(GameObject parent, string atlas, string name)
    {
        // The resource path is atlas and name joined by '/', so Panels and Dark give Panels/Dark.
        Texture2D texture = Resources.Load(atlas + "/" + name) as Texture2D;
        if (texture == null)
        {
            Logger.Message("Sprite -> Create", "no texture " + atlas + "/" + name);
            return null;
        }
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        Sprite sprite = go.AddComponent<Sprite>();
        sprite.Texture = texture;
        return sprite;
    }

    void OnRenderObject()
    {
        float alpha = DrawAlpha;
        if (alpha <= 0f)
            return;
        if (mMaterial == null)
            mMaterial = new Material(Shader.Find("Sprites/Normal"));
        // All sprites share one unit quad centred on the origin, and its triangles 0-1-2 and 2-3-0
        // cover the square.
        if (mQuad == null)
        {
            mQuad = new Mesh();
            mQuad.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, -0.5f, 0) };
            mQuad.uv = new Vector2[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
            mQuad.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
        }
        mMaterial.SetTexture("_MainTex", Texture);
        mMaterial.SetColor("_Color", new Color(1f, 1f, 1f, alpha));
        mMaterial.SetPass(0);
        // Scaling the unit quad by texture size times lossyScale gives its pixel size. A 64x32
        // texture at scale 1 spans 32 either side in x and 16 in y, the same extent Button.IsOver
        // tests. Rotation is ignored.
        Graphics.DrawMeshNow(mQuad, Matrix4x4.TRS(transform.position, Quaternion.identity,
                                                  Vector3.Scale(transform.lossyScale, new Vector3(Texture.width, Texture.height, 1f))));
    }
}
