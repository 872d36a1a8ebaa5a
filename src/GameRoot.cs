using UnityEngine;

/// <summary>
/// The game's root: its object is made on first use and kept across levels. It holds the
/// profiles, the texts, the sound system and the depth layers.
/// </summary>
public class GameRoot : MonoBehaviour
{
    public const float WindowLeyer = -5f;
    public const float ParticleLeyer = -50f;

    public static ProfilesCollection Profiles = new ProfilesCollection();
    public static TextsCollection Texts = new TextsCollection();
    public static SoundSystem SoundSystem = new SoundSystem();

    static GameRoot mInstance = null;

    public static GameRoot Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject go = new GameObject("GameRoot");
                DontDestroyOnLoad(go);
                mInstance = go.AddComponent<GameRoot>();
            }
            return mInstance;
        }
    }
}
