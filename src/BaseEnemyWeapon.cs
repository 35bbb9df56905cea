/*
 * Holds the settings and scene references an enemy weapon works from, in three
 * inspector-serialized groups. Properties holds firing and damage numbers, Audio holds the fire
 * sound and Dependencies holds scene objects. Public accessors read these groups directly, and
 * damage is the only value that can be changed from outside. Protected fields keep shot, reload
 * and timing state, plus references to damage-receiving components, for derived classes.
 */
using System;
using UnityEngine;

public class BaseEnemyWeapon : MonoBehaviour
{
	#region SERIALIZABLES
	[Serializable]
	public class Properties
	{
		[ReadOnly]	public int		burstShots;
		[ReadOnly]	public int		randomShots;
		[ReadOnly]	public int		maxBullets	= 50;
		[ReadOnly]	public float	range		= 100f;
		[ReadOnly]	public float	fireRate	= 0.097f;
		[ReadOnly]	public float	force		= 20f;
		[ReadOnly]	public float	damage		= 10f;
		[ReadOnly]	public float	flashTime	= 0.02f;
		/// <summary>
		/// By default the inaccuracy spans -0.5 to 0.5.
		/// </summary>
		[ReadOnly]	public FloatRange inaccuracy = new FloatRange(-0.5f, 0.5f);

		/// <summary>
		/// Every field must match exactly, the floats included, and inaccuracy is compared with its
		/// own Equals.
		/// </summary>
		public bool Equals(
					Properties other)
		{
			if(other == null)
				return false;

			bool intsAre  = burstShots		 == other.burstShots
						 && randomShots		 == other.randomShots
						 && maxBullets		 == other.maxBullets;
			bool floatsAre= range			 == other.range
						 && fireRate		 == other.fireRate
						 && force			 == other.force
						 && damage			 == other.damage
						 && flashTime		 == other.flashTime;

			return intsAre && floatsAre && inaccuracy.Equals(other.inaccuracy);
		}
		/// <summary>
		/// A null argument gives false through the typed overload.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals((Properties)obj);
		}
	}
	//--------------//
	[Serializable]
	public class Audio
	{
		[ReadOnly]
		public	AudioSource source;

		public	AudioClip	fireClip;

		public	float		fireMinPitch	 = 0.86f;

		public	bool  enabled { get { return source.enabled; } set { source.enabled = value;} }
		public	float	pitch { get { return source.pitch;	  } set { source.pitch   = value;} }
		public	float volume  { get { return source.volume;  } set { source.volume  = value;} }
		public	AudioClip clip{ get { return source.clip;	  } set { source.clip    = value;} }

		public	 void	PlayFire()
		{
			if(!fireClip) return;
			clip = fireClip;
			// Each shot gets a random pitch between fireMinPitch and 1, which is 0.86 to 1 with
			// the default.
			pitch= UnityEngine.Random.Range(fireMinPitch,1f);
			// PlayOneShot multiplies this scale by the source volume, so the division keeps the
			// loudness at 0.9: at volume 0.5 the scale is 1.8, and 1.8 × 0.5 = 0.9.
			source.PlayOneShot(clip, 0.9f/volume);
		}
		public bool Equals(Audio other)
		{
			if(other == null)
				return false;

			// Two Audio sets are equal only when their AudioSource and fireClip are equal by those
			// objects' own Equals, or both unassigned.
			return fireMinPitch		 == other.fireMinPitch
				&& Equals(source,	 other.source)
				&& Equals(fireClip,	 other.fireClip);
		}
		public override bool Equals(object obj)
		{
			return Equals((Audio)obj);
		}
	}
	//--------------//
	[Serializable]
	public struct Dependencies
	{
		public	GameObject			arrow;

		[ReadOnly]
		public	Enemy			enemy;

		public	Renderer			muzzleFlash;
		public	ParticleEmitter		particleEmitter;

		/// <summary>
		/// Equal only when all four references are equal by their own Equals.
		/// </summary>
		public bool Equals(Dependencies other)
		{
			return arrow		 .Equals(other.arrow)
				&& enemy		 .Equals(other.enemy)
				&& muzzleFlash	 .Equals(other.muzzleFlash)
				&& particleEmitter.Equals(other.particleEmitter);
		}
		public override bool Equals(object obj)
		{
			return Equals((Dependencies)obj);
		}
	}
	#endregion
	/// <summary>
	/// This is the only flag that starts true, and the other state starts at default values.
	/// </summary>
	protected bool			finishShooting	 = true;
	protected bool			mFlashState;
	protected bool			randBurstState;
	protected bool			reloading;
	protected bool			shooting;

	protected int			randShotsAmt;
	protected int			bullets; //number of bullets left
	protected int			shotsFired;

	protected float			fireTimer		 = 0.0f;
	protected float			fireCoolDown	 = 0.0f;
	protected float			currentDamage;
	protected float			damageResult;

	protected FPSPlayer		player;

	protected LeanColliderDamage
							leanColliderDamage;
	protected CharacterDamage
							characterDamage;
	protected AppleFall		appleFall;
	protected BreakableObject
							breakableObject;
	protected ExplosiveObject
							explosiveObject;
	protected MineExplosion	mineExplosion;

	[SerializeField]
	protected Dependencies	dependencies;
	[SerializeField]
	protected Properties	properties		 = new Properties();
	[SerializeField]
	protected Audio			audio			 = new Audio();

	public	Vector3	position			{ get { return transform.position; } }

	public	int		burstShots			{ get { return properties.burstShots; }	}
	public	int		randomShots			{ get { return properties.randomShots; } }
	public	int		maxBullets			{ get { return properties.maxBullets; }	}
	public	float	range				{ get { return properties.range;	}	}
	public	float	fireRate			{ get { return properties.fireRate;	}	}
	public	float	force				{ get { return properties.force;	}	}
	/// <summary>
	/// damage is the one writable setting; it changes properties.damage, which Properties.Equals
	/// also compares.
	/// </summary>
	public	float	damage				{ get { return properties.damage;	}
											set { properties.damage = value;	}}
	public	float	flashTime			{ get { return properties.flashTime;}	}
	public	FloatRange 
					inaccuracy			{ get { return properties.inaccuracy;}	}
	public	Enemy	enemy				{ get { return dependencies.enemy; }	}
	public	Renderer
					muzzleFlash			{ get { return dependencies.muzzleFlash; }	}
	public	GameObject	
					arrow				{ get { return dependencies.arrow; }	}
	public	ParticleEmitter
					particleEmitter		{ get { return dependencies.particleEmitter; }	}
}
