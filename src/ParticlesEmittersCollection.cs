/*
 * Loads the particle presets from one XML resource into a static dictionary on the first lookup
 * and hands them out by name after that. A later Preset with an existing Name replaces the earlier
 * one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The particle presets of the Resources file Particles/Presets, read once, by name.
/// </summary>
public class ParticlesEmittersCollection
{
    static Dictionary<string, ParticlesEmitterPreset> mPresets = null;

    /// <summary>
    /// Null for an unknown name.
    /// </summary>
    public static ParticlesEmitterPreset GetPresset(string name)
    {
        // The dictionary is built only once. If the file is missing it stays empty and is not
        // loaded again, so every later name is logged and gives null.
        if (mPresets == null)
        {
            mPresets = new Dictionary<string, ParticlesEmitterPreset>();
            TextAsset asset = Resources.Load("Particles/Presets") as TextAsset;
            if (asset == null)
                Logger.Message("ParticlesEmittersCollection -> GetPresset", "no presets file");
            else
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(asset.text);
                foreach (XmlNode node in document.DocumentElement.SelectNodes("Preset"))
                {
                    ParticlesEmitterPreset preset = new ParticlesEmitterPreset();
                    preset.Load(node);
                    mPresets[Tools.GetAttributeString(node, "Name")] = preset;
                }
            }
        }
        ParticlesEmitterPreset result;
        if (mPresets.TryGetValue(name, out result))
            return result;
        Logger.Message("ParticlesEmittersCollection -> GetPresset", "no preset " + name);
        return null;
    }
}
