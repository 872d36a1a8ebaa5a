/*
 * Simulates and draws 2D sprite particles for one emitter component. Create looks up a named
 * preset, builds a game object and calls Initialize, which copies the settings and builds the quad
 * mesh and material. Each frame Update ages, moves and removes particles, then spawns new ones at
 * the Emission rate. OnRenderObject draws every live particle as that quad with its own tint, spin
 * and size. A Particle stores per-second deltas chosen at spawn, so its size, spin and colour
 * drift linearly toward the end values over its TerminalAge.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Particle
{
	public Vector3 Position = Vector3.zero;
	public Vector3 Velocity = Vector3.zero;
    public Vector4 Color_ = Vector4.one;
    public Vector4 ColorDelta = Vector4.one;
	public float Gravity;
	public float RadialAccel;
	public float TangentialAccel;
	public float Spin;
	public float SpinDelta;
	public float Size;
	public float SizeDelta;
	public float Age;
	public float TerminalAge;
}

public class ParticlesEmitter : ChangeListener
{
    public int      			Emission = 500;
	public int					MaxParticles = 500;
	public float    			Lifetime = 5.0f;
	/// <summary>
	/// Bounds of each particle's life in seconds when LifeRandomize is set; otherwise every
	/// particle lives LifeMax.
	/// </summary>
	public float				LifeMin = 2f;
	public float				LifeMax = 2f;
	public bool					Relative = false;
	/// <summary>
	/// When false, the emitter stops emitting after Lifetime seconds and destroys itself once its
	/// last particle dies.
	/// </summary>
	public bool					Continius = false;
	/// <summary>
	/// Picks the draw order in OnRenderObject: true draws the newest particles first, so older ones
	/// end up on top.
	/// </summary>
	public bool					SortMode = false;
	public bool					LifeRandomize = false;
	public float				Direction = 0.0f;
	public float				Spread = 0.0f;
	public float				SpeedMin = 0;
	public float				SpeedMax = 0;
	public bool					SpeedRandomize = false;
	public float				GravityMin = 0;
	public float				GravityMax = 0;
	public float				Gravity = 0;
	public float				RadialAccelMin = 0;
	public float				RadialAccelMax = 0;
	public float				TangentialAccelMin = 0;
	public float				TangentialAccelMax = 0;
	public float				SizeStart = 1f;
	public float				SizeEnd = 1f;
	public float				SizeVariance = 0.5f;
	public bool					SizeRandomize = false;
	public float				SpinStart = 0;
	public float				SpinEnd = 0;
	public float				SpinVariance = 0.5f;
	public bool					SpinRandomize = false;
	public Vector4				ColorStart = Vector4.one;
	public Vector4				ColorEnd = Vector4.zero;
	public float				ColorVar = 0.0f;
	/// <summary>
	/// When true, particle positions are stored relative to the emitter and Position is added only
	/// when drawing, so existing particles follow the emitter.
	/// </summary>
	public bool					Group = false;
	bool						WantDestroy = false;
	float						WantTime = 0f;
    Mesh                        mMesh = null;
    Material                    mMaterial = null;
	float						Age = 0;
	/// <summary>
	/// Fraction of a particle left over from earlier frames, carried forward so low rates still
	/// emit over time.
	/// </summary>
	float						EmissionResidue = 0;
	Vector3						mPrevPosition = Vector3.zero;
    List<Particle>				Particles = new List<Particle>();
	
	/// <summary>
	/// Schedules removal instead of destroying at once. Update then stops spawning and calls
	/// DestroyImmediate when the time runs out or no particles remain.
	/// </summary>
	public override void Destroy(float time)
	{
		WantDestroy = true;
		WantTime = time;
	}
	
	/// <summary>
	/// Copies the preset's settings and builds the material and quad mesh. If either step throws,
	/// it logs and returns false, and Create then discards the object.
	/// </summary>
	public bool Initialize(ParticlesEmitterPreset preset)
	{
		Emission 			= preset.Emission;
		MaxParticles 		= preset.MaxParticles;
		Lifetime 			= preset.Lifetime;
		Relative			= preset.Relative;
		Continius 			=  preset.Continius;
		SortMode 			=  preset.SortMode;
		LifeMin 			= preset.LifeMin;
		LifeMax				= preset.LifeMax;
		LifeRandomize		= preset.LifeRandomize;
		Direction 			= preset.Direction;
		Spread 				= preset.Spread;
		SpeedMin 			= preset.SpeedMin;
		SpeedMax 			= preset.SpeedMax;
		SpeedRandomize 		= preset.SpeedRandomize;
		GravityMin 			= preset.GravityMin;
		GravityMax 			= preset.GravityMax;
		RadialAccelMin	 	= preset.RadialAccelMin;
		RadialAccelMax 		= preset.RadialAccelMax;
		TangentialAccelMin 	= preset.TangentialAccelMin;
		TangentialAccelMax 	= preset.TangentialAccelMax;
		SizeStart 			= preset.SizeStart;
		SizeEnd 			= preset.SizeEnd;
		SizeVariance 		= preset.SizeVariance;
		SizeRandomize 		= preset.SizeRandomize;
		SpinStart 			= preset.SpinStart;
		SpinEnd 			= preset.SpinEnd;
		SpinVariance 		= preset.SpinVariance;
		SpinRandomize 		= preset.SpinRandomize;
		ColorVar 			= preset.ColorVar;
		ColorStart 			= preset.ColorStart;
		ColorEnd 			= preset.ColorEnd;
		mPrevPosition 		= transform.position;
		Group 				= preset.Group;
	
		try
		{
			if(preset.Additive)
            {
                mMaterial = new Material(Shader.Find("Particles/Additive"));
            }
			else
            {
                mMaterial = new Material(Shader.Find("Particles/Alpha Blended"));
            }
			
			mMaterial.SetTexture("_MainTex", preset.TextureInstance);
			
            mMesh = new Mesh();
			mMesh.name = name + "Mesh";
			
			mMesh.Clear();
			mMesh.subMeshCount	= 1;
			// A unit quad centred on the origin, so the TRS matrix in OnRenderObject scales it to
			// Size and spins it about its centre.
			mMesh.vertices		= new Vector3[]
            {
                new Vector3(-0.5f, -0.5f, 0), 
                new Vector3(-0.5f, 0.5f, 0), 
                new Vector3(0.5f, 0.5f, 0), 
                new Vector3(0.5f, -0.5f, 0)
            };
				
			mMesh.uv			= new Vector2[]
            {
                new Vector2(0, 1), 
                new Vector2(0, 0), 
                new Vector2(1, 0), 
                new Vector2(1, 1)
            };
			
			mMesh.normals 	    = new Vector3[]
            {
                new Vector3(0, 0, 1), 
                new Vector3(0, 0, 1), 
                new Vector3(0, 0, 1), 
                new Vector3(0, 0, 1)
            };
			
			mMesh.triangles = new int[]
            {
                0, 1, 2, 
                2, 3, 0
            };
		}
		catch(System.Exception exp)
		{
			Logger.Message("Particle Emitter -> Initialize", exp.Message);
			return false;
		}
		
		return true;
	}
	
	void Update()
	{
		float dt = Time.deltaTime;
		bool emit = true;
		
		// Only non-continuous emitters age. Once Age reaches Lifetime, emission stops, and the
		// game object is destroyed when the last particle has died.
		if(!Continius)
		{
			Age += dt;
			if(Age >= Lifetime)
			{
				emit = false;
				
				if(Particles.Count == 0)
				{
					Destroy(this.gameObject);
					 return;
				}
			}
		}
		
		mPrevPosition = Position;
		
		// Walks backwards so that removing a particle does not skip the next one.
		for(int i = Particles.Count - 1; i >= 0; --i)
		{	
			Particles[i].Age += dt;
			
			if(Particles[i].Age >= Particles[i].TerminalAge)
			{
				Particles.Remove(Particles[i]);
			}
			else
			{
				Vector3 accel;
				// Grouped particles are stored relative to the emitter, so their own position is
				// already the offset from it.
				if(Group)
					accel = Particles[i].Position;
				else
					accel = Particles[i].Position - Position;
				
				// accel is now the unit direction from the emitter out to the particle; a zero
				// offset stays zero.
				accel.Normalize();
				
				Vector3 tangent = accel;
				accel *= Particles[i].RadialAccel;
				
				// Rotates the direction 90 degrees counterclockwise in the XY plane, turning (x,
				// y) into (-y, x). For example, (1, 0) becomes (0, 1), which gives the tangential
				// push.
				float newTangY = tangent.x;
				tangent.x = -tangent.y;
				tangent.y = newTangY;
				tangent *= Particles[i].TangentialAccel;
				
				// A per-frame Euler step: the accelerations change the velocity, then the velocity
				// moves the particle, and size, spin and colour drift by their per-second deltas.
				Particles[i].Velocity += (accel + tangent) * dt;
				Particles[i].Velocity.y += Particles[i].Gravity * dt;
				Particles[i].Position += Particles[i].Velocity * dt;
				Particles[i].Spin += Particles[i].SpinDelta * dt;
				Particles[i].Size += Particles[i].SizeDelta * dt;
				Particles[i].Color_ += Particles[i].ColorDelta * dt;
			}
		}
		
		// When UpdateChanger returns false, the destroy countdown and emission are skipped for
		// this frame, though the particles above have already moved.
		if(!UpdateChanger())
			return;
		
		// A finished non-continuous emitter never reaches the countdown below; it removes itself
		// at the top of Update once empty.
		if(!emit)
			return;

        // While a removal is pending, no particles spawn; the emitter goes when WantTime runs out
        // or, earlier, when no particles remain.
        if (WantDestroy)
        {
            WantTime -= Time.deltaTime;
            if (WantTime <= 0)
            {
                WantDestroy = false;
                DestroyImmediate();
            }
            else if(Particles.Count < 1)
            {
                WantDestroy = false;
                DestroyImmediate();
            }

            return;
        }

        // The integer part of the rate is spawned and the fraction is carried. Example: Emission
        // 500 and dt 0.017 give 8.5, so 8 spawn and 0.5 carries, and the next such frame gives 9.
        float rate = Emission * dt + EmissionResidue;
        int particlesCount = (int)rate;
        EmissionResidue = rate - particlesCount;
        for (int i = 0; i < particlesCount; ++i)
        {
            // MaxParticles caps live particles; spawns past it in this frame are dropped, not
            // deferred.
            if(Particles.Count >= MaxParticles)
                break;
            
            Particle particle = new Particle();            
            particle.Age = 0;
            
            if(LifeRandomize)
                particle.TerminalAge = Tools.Randomize.Float(LifeMin, LifeMax);
            else
                particle.TerminalAge = LifeMax;                
                
            if(Group)
            {
                particle.Position = Vector3.zero; // because group particle positioned relative to itself  
            }
            else
            {
            	particle.Position = Position;                
            }
            particle.Position.x += Tools.Randomize.Float(-1f, 1f);
            particle.Position.y += Tools.Randomize.Float(-1f, 1f);
            
            // Centres the launch angle on Direction minus PI/2, with up to Spread/2 either side.
            // Example: Direction PI/2 and Spread 0 give angle 0, a velocity along +x.
            float newAngle = Direction - Mathf.PI / 2.0f + Tools.Randomize.Float(0, Spread) - Spread / 2;
            
            if(Relative)
                newAngle += Mathf.Deg2Rad * Vector3.Angle(mPrevPosition, Position) + Mathf.PI / 2;
                
            particle.Velocity.x = Mathf.Cos(newAngle);
            particle.Velocity.y = Mathf.Sin(newAngle);
            
            if(SpeedRandomize)
                particle.Velocity *= Tools.Randomize.Float(SpeedMin, SpeedMax);
            else
                particle.Velocity *= SpeedMax;
                
            particle.Gravity = Tools.Randomize.Float(GravityMin, GravityMax);
            particle.RadialAccel = Tools.Randomize.Float(RadialAccelMin, RadialAccelMax);
            particle.TangentialAccel = Tools.Randomize.Float(TangentialAccelMin, TangentialAccelMax);

            if(SizeRandomize)
                particle.Size = Tools.Randomize.Float(SizeStart, SizeStart + (SizeEnd - SizeStart) * SizeVariance);
            else
                particle.Size = SizeStart + (SizeEnd - SizeStart) * SizeVariance;
                
            // Chosen so the size reaches SizeEnd at TerminalAge. In the example above, with
            // TerminalAge 2, SizeDelta is (3 - 2) / 2 = 0.5 per second.
            particle.SizeDelta = (SizeEnd - particle.Size) / particle.TerminalAge;

            if(SpinRandomize)
                particle.Spin = Tools.Randomize.Float(SpinStart, SpinStart + (SpinEnd - SpinStart) * SpinVariance);
            else
                particle.Spin = SpinStart + (SpinEnd - SpinStart) * SpinVariance;

            particle.SpinDelta = (SpinEnd - particle.Spin) / particle.TerminalAge;

            // The RGB start lies within ColorVar of the way from ColorStart to ColorEnd, while
            // alpha is drawn from the full start-to-end range regardless of ColorVar.
            particle.Color_.x = Tools.Randomize.Float(ColorStart.x, ColorStart.x + (ColorEnd.x - ColorStart.x) * ColorVar);
            particle.Color_.y = Tools.Randomize.Float(ColorStart.y, ColorStart.y + (ColorEnd.y - ColorStart.y) * ColorVar);
            particle.Color_.z = Tools.Randomize.Float(ColorStart.z, ColorStart.z + (ColorEnd.z - ColorStart.z) * ColorVar);
            particle.Color_.w = Tools.Randomize.Float(ColorStart.w, ColorStart.w + (ColorEnd.w - ColorStart.w));

            particle.ColorDelta.x = (ColorEnd.x - particle.Color_.x) / particle.TerminalAge;
            particle.ColorDelta.y = (ColorEnd.y - particle.Color_.y) / particle.TerminalAge;
            particle.ColorDelta.z = (ColorEnd.z - particle.Color_.z) / particle.TerminalAge;
            particle.ColorDelta.w = (ColorEnd.w - particle.Color_.w) / particle.TerminalAge;

            Particles.Add(particle);
        }
    }
	
	/// <summary>
	/// When Enabled is false nothing is drawn, though Update keeps simulating.
	/// </summary>
	public void OnRenderObject()
	{
        if(!Enabled)
            return;
        
        if(SortMode)
        {
          	if(Particles != null)
          	{
            	for (int i = Particles.Count - 1; i >= 0; --i)
            	{
                    Particle particle = Particles[i];
                    // DrawMeshNow renders with the pass set last, so the tint is set and SetPass
                    // is called for each particle before its draw.
                    mMaterial.SetColor("_TintColor", particle.Color_);
                    mMaterial.SetPass(0);
                    
                    Vector3 pos = particle.Position;
                    if(Group)
                    {
                        pos += Position;
                    }
                    
                	pos.z = Depth;
                    
                    // Spin is kept in radians and converted to degrees for the rotation about Z,
                    // and Size scales x and y.
                    Graphics.DrawMeshNow(mMesh, Matrix4x4.TRS(
                                                        pos,
                                                        Quaternion.AngleAxis(Mathf.Rad2Deg * particle.Spin, new Vector3(0, 0, 1)),
                                                        new Vector3(particle.Size, particle.Size, 1)
                                                        ));
            	}
			}
       	}
        else 
        {
            for (int i = 0; i  < Particles.Count; ++i)
            {
                Particle particle = Particles[i];
		
                mMaterial.SetColor("_TintColor", particle.Color_);
                mMaterial.SetPass(0);

                Vector3 pos = particle.Position;
                if(Group)
                {
                    pos += Position;
                }
                
            	pos.z = Depth;
                
                Graphics.DrawMeshNow(mMesh, Matrix4x4.TRS(
                                                    pos, 
                                                    Quaternion.AngleAxis(Mathf.Rad2Deg * particle.Spin, new Vector3(0,0,1)),
                                                    new Vector3(particle.Size, particle.Size, 1)
                                                    ));
            }
        }
	}
	
	/// <summary>
	/// Returns null when the preset name is unknown or Initialize fails; a failed object is
	/// destroyed immediately.
	/// </summary>
	public static ParticlesEmitter Create(GameObject parent, string presetName)
	{
		ParticlesEmitterPreset preset = ParticlesEmittersCollection.GetPresset(presetName);
		if(preset == null)
			return null;
		
		GameObject inst		= new GameObject(presetName + "ParticlesEmitter");
		
		if(parent != null)
		{
			inst.transform.parent= parent.transform;
		}
		
        inst.transform.localScale = new Vector3(100, 100, 1);
        ParticlesEmitter emitter = inst.AddComponent<ParticlesEmitter>();
        if (!emitter.Initialize(preset))
        {
            GameObject.DestroyImmediate(inst);
            return null;
        }
		
		emitter.Depth = GameRoot.ParticleLeyer;
		return emitter;
	}
	
	/// <summary>
	/// Adds an emitter with field defaults only. Initialize is not called, so it has no mesh or
	/// material.
	/// </summary>
	public static void  CreateForEditor()
	{
        GameObject inst = new GameObject("SGParticlesEmitter");
        inst.AddComponent<ParticlesEmitter>();
	}
}
