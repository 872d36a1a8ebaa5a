using UnityEngine;

/// <summary>
/// Plays the sounds of Resources Sounds at the current profile's volume.
/// </summary>
public class SoundSystem
{
    public void PlaySound(string name)
    {
        AudioClip clip = Resources.Load("Sounds/" + name) as AudioClip;
        if (clip == null)
        {
            Logger.Message("SoundSystem -> PlaySound", "no sound " + name);
            return;
        }
        Profile profile = GameRoot.Profiles.Current;
        AudioSource.PlayClipAtPoint(clip, Vector3.zero, profile != null ? profile.SoundVolume : 1f);
    }
}
