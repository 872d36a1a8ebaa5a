/*
 * Holds one particle effect's settings, read from an XML element's attributes by Load.
 * ParticlesEmitter.Create fetches presets through ParticlesEmittersCollection, and Initialize
 * copies these fields onto a new emitter. Fields keep the defaults below until Load overwrites
 * them.
 */
using UnityEngine;
using System.Xml;

public class ParticlesEmitterPreset
{
	public int	  				Emission			= 500;
	public int					MaxParticles 		= 500;
	/// <summary>
	/// Emission period for non-continuous emitters; LifeMin and LifeMax bound each particle's own
	/// life.
	/// </summary>
	public float  				Lifetime  			= 5.0f;
	public float 				LifeMin 			= 2f;
	public float 				LifeMax 			= 2f;
	public bool		 			Relative 			= false;
	public bool					Continius			= false;
	public bool					SortMode 			= false;
	public bool					LifeRandomize	 	= false;
	public float				Direction			= 0.0f;
	public float				Spread				= 0.0f;
	public float		 		SpeedMin			= 0;
	public float		 	 	SpeedMax			= 0;
	public bool			 		SpeedRandomize	 	= false;
	public float		 		GravityMin 			= 0;
	public float		 		GravityMax 			= 0;
	public float				RadialAccelMin 		= 0;
	public float				RadialAccelMax		= 0;
	public float				TangentialAccelMin 	= 0;
	public float				TangentialAccelMax 	= 0;
	public float				SizeStart			= 1f;
	public float				SizeEnd				= 1f;
	/// <summary>
	/// Fraction of the way from SizeStart toward SizeEnd used for a particle's start size in
	/// ParticlesEmitter.Update.
	/// </summary>
	public float				SizeVariance		= 0.5f;
	public bool					SizeRandomize 		= false;
	public float				SpinStart			= 0;
	public float				SpinEnd				= 0;
	public float				SpinVariance		= 0.5f;
	public bool					SpinRandomize		= false;
	public Vector4				ColorStart			= Vector4.one;
	public Vector4				ColorEnd			= Vector4.zero;
	public float				ColorVar			= 0.0f;
	/// <summary>
	/// Filled by Load from Resources using TextureName; it stays null when no such resource exists.
	/// </summary>
	public Texture2D			TextureInstance		= null;
	public bool					Additive			= false;
	public bool					Group				= false;
	
	/// <summary>
	/// Kept from the XML only to build the Resources path for TextureInstance.
	/// </summary>
	string 						TextureName			= string.Empty;

    /// <summary>
    /// Reads every setting in one try block. If any read throws, the error and stack trace are
    /// logged; fields already read keep their new values and the rest keep their earlier ones.
    /// </summary>
    public void Load(XmlNode rootNode)
    {
		try
     	{
			Lifetime = Tools.GetAttributeFloat(rootNode, "Lifetime");	
			Emission = Tools.GetAttributeInt(rootNode, "Emission");
			MaxParticles = Tools.GetAttributeInt(rootNode, "MaxParticles");
			
			Continius	= Tools.GetAttributeBool(rootNode, "Continius");
			Relative	= Tools.GetAttributeBool(rootNode, "Relative");
			SortMode	= Tools.GetAttributeBool(rootNode, "SortMode");
			LifeMin 	= Tools.GetAttributeFloat(rootNode, "LifeMin");
			LifeMax 	= Tools.GetAttributeFloat(rootNode, "LifeMax");
			LifeRandomize = Tools.GetAttributeBool(rootNode, "LifeRandomize");
			Direction	= Tools.GetAttributeFloat(rootNode, "Direction");
			Spread  	= Tools.GetAttributeFloat(rootNode, "Spread");
			SpeedMax 	= Tools.GetAttributeFloat(rootNode, "SpeedMax");
			SpeedMin 	= Tools.GetAttributeFloat(rootNode, "SpeedMin");
			SpeedRandomize = Tools.GetAttributeBool(rootNode, "SpeedRandomize");
			GravityMax 	= Tools.GetAttributeFloat(rootNode, "GravityMax");
			GravityMin 	= Tools.GetAttributeFloat(rootNode, "GravityMin");
			RadialAccelMax 		= Tools.GetAttributeFloat(rootNode, "RadialAccelMax");
			RadialAccelMin 		= Tools.GetAttributeFloat(rootNode, "RadialAccelMin");
			TangentialAccelMax 	= Tools.GetAttributeFloat(rootNode, "TangentialAccelMax");
			TangentialAccelMin 	= Tools.GetAttributeFloat(rootNode, "TangentialAccelMin");
			SizeStart 	= Tools.GetAttributeFloat(rootNode, "SizeStart");
			SizeEnd 	= Tools.GetAttributeFloat(rootNode, "SizeEnd");
			SizeVariance 	= Tools.GetAttributeFloat(rootNode, "SizeVariance");
			SizeRandomize 	= Tools.GetAttributeBool(rootNode, "SizeRandomize");
			SpinStart 		= Tools.GetAttributeFloat(rootNode, "SpinStart");
			SpinEnd 		= Tools.GetAttributeFloat(rootNode, "SpinEnd");
			SpinVariance 	= Tools.GetAttributeFloat(rootNode, "SpinVariance");
			SpinRandomize 	= Tools.GetAttributeBool(rootNode, "SpinRandomize");
			// The XML names are StartColor and EndColor, unlike the field names.
			ColorStart 	= Tools.GetAttributeVector4(rootNode, "StartColor");
			ColorEnd	= Tools.GetAttributeVector4(rootNode, "EndColor");
			ColorVar 	= Tools.GetAttributeFloat(rootNode, "ColorVar");			
			TextureName = Tools.GetAttributeString(rootNode, "TextureName");
			// Looks the texture up under Particles/Textures in a Resources folder. The cast throws
			// if the asset found is not a Texture2D, and the catch logs that.
			TextureInstance = (Texture2D)Resources.Load("Particles/Textures/" + TextureName);			
			Additive	= Tools.GetAttributeBool(rootNode, "Additive");
			Group 		= Tools.GetAttributeBool(rootNode, "Group");
		}
        catch(System.Exception e)
		{
			Logger.Message("ParticlesEmitterPreset -> Load ", e.Message + "." + e.StackTrace);
		}
    }
}
