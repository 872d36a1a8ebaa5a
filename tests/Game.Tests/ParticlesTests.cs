/*
 * Checks ParticlesEmitter, which is built from a named preset and counted by the meshes it draws
 * in each frame, and ParticlesEmitterPreset.Load, which reads an XML element. Emitters are
 * followed from emission through ageing to self-removal, and also while switched off and under a
 * timed Destroy. Preset loading is checked by reflection over the public fields, and also with a
 * missing texture or a missing attribute.
 */
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;
using Xunit;

public class ParticlesTests : GameTest
{
    [Fact]
    public void AnEmitterEmitsDrawsAgesOutItsParticlesAndRemovesItselfWhenDone()
    {
        GameObject parent = new GameObject("Scene");
        ParticlesEmitter emitter = ParticlesEmitter.Create(parent, "Sparks");
        Assert.Same(parent.transform, emitter.transform.parent);
        // New emitters take the particle layer as their depth.
        Assert.Equal(GameRoot.ParticleLeyer, emitter.Depth);
        Assert.Equal(120, emitter.Emission);
        // Fixing each life at 0.25 s makes the live particle count predictable.
        emitter.LifeRandomize = false;
        emitter.LifeMax = 0.25f;

        Frames(10);
        // 20 meshes after 10 frames is 2 particles a frame.
        Assert.Equal(20, Graphics.MeshesDrawn);
        Frames(10);
        // By frame 20 the first particles have outlived LifeMax, so the count levels near 30
        // rather than reaching 40.
        Assert.InRange(Graphics.MeshesDrawn, 28, 32);

        // A one-shot emitter removes its own object once its particles are gone.
        Assert.True(EngineLoop.RunUntil(() => emitter == null, 30));
    }

    [Fact]
    public void AContinuousEmitterGoesWithinTheSecondItIsGivenAndSkipsWhileSwitchedOff()
    {
        // A null parent is accepted.
        ParticlesEmitter emitter = ParticlesEmitter.Create(null, "Smoke");
        Frames(10);
        emitter.Enabled = false;
        Frames(20);
        // While the emitter is disabled nothing is drawn, not even particles that were emitted
        // earlier.
        Assert.Equal(0, Graphics.MeshesDrawn);
        emitter.Enabled = true;
        Frames(1);
        Assert.InRange(Graphics.MeshesDrawn, 5, 6);

        // The emitter is removed within the given second; the 61-frame limit leaves a frame of
        // margin.
        emitter.Destroy(1f);

        Assert.True(EngineLoop.RunUntil(() => emitter == null, 61));
    }

    [Fact]
    public void AnUnknownPresetGivesNoEmitterAndTheEditorGetsABareOne()
    {
        // An unknown preset name gives null instead of an emitter.
        Assert.Null(ParticlesEmitter.Create(null, "Nope"));

        ParticlesEmitter.CreateForEditor();

        Assert.Equal("SGParticlesEmitter", Object.FindObjectOfType<ParticlesEmitter>().name);
    }

    [Fact]
    public void PresetLoadReadsEverySettingAndItsTexture()
    {
        // Each non-texture field gets a value built from its index, so values read into the wrong
        // field would fail the check.
        FieldInfo[] fields = typeof(ParticlesEmitterPreset).GetFields().Where(f => f.FieldType != typeof(Texture2D)).ToArray();
        XmlElement node = new XmlDocument().CreateElement("Preset");
        for (int i = 0; i < fields.Length; i++)
        {
            // The two colour fields are read from the attributes StartColor and EndColor, not from
            // their field names.
            string name = fields[i].Name == "ColorStart" ? "StartColor" : fields[i].Name == "ColorEnd" ? "EndColor" : fields[i].Name;
            // Bools get "True", ints their index, floats index + 0.5, and other fields the
            // four-part "i;2;3;4" form that is read as a Vector4.
            node.SetAttribute(name, fields[i].FieldType == typeof(bool) ? "True" : fields[i].FieldType == typeof(int) ? i.ToString()
                              : fields[i].FieldType == typeof(float) ? (i + 0.5f).ToString() : i + ";2;3;4");
        }
        node.SetAttribute("TextureName", "Spark");
        ParticlesEmitterPreset preset = new ParticlesEmitterPreset();

        preset.Load(node);

        for (int i = 0; i < fields.Length; i++)
        {
            object expected = fields[i].FieldType == typeof(bool) ? true : fields[i].FieldType == typeof(int) ? i
                              : fields[i].FieldType == typeof(float) ? i + 0.5f : (object)new Vector4(i, 2, 3, 4);
            Assert.Equal(expected, fields[i].GetValue(preset));
        }
        // TextureName "Spark" loads a texture 16 pixels wide.
        Assert.Equal(16, preset.TextureInstance.width);
    }

    [Fact]
    public void APresetWithoutItsTextureLoadsAndOneWithoutASettingIsLogged()
    {
        XmlDocument document = new XmlDocument();
        document.Load(System.IO.Path.Combine(Root, "src", "Resources", "Particles", "Presets.xml"));
        // The first preset in the shipped Presets.xml supplies every setting.
        XmlElement node = (XmlElement)document.DocumentElement.FirstChild;
        node.SetAttribute("TextureName", "Nope");
        ParticlesEmitterPreset preset = new ParticlesEmitterPreset();

        preset.Load(node);

        // An unknown texture leaves TextureInstance null but still loads the other settings.
        Assert.Null(preset.TextureInstance);
        Assert.True(preset.Additive);
        // Without Emission, Load writes a line tagged "ParticlesEmitterPreset -> Load" to the log.
        node.RemoveAttribute("Emission");
        new ParticlesEmitterPreset().Load(node);
        Assert.Contains("ParticlesEmitterPreset -> Load", Log);
    }
}
