/*
 * Holds every tunable setting for one kind of enemy as a flat set of properties, with defaults
 * filled in by the constructor. The Category, Description and Browsable attributes group or hide
 * the properties in a property grid, and many groups apply only to particular values of Type.
 * Levels refer to a descriptor through its Name: an EnemyInstance resolves its EnemyName through
 * EnemyDescManager each time it is read. Background monster angles are held in radians, converted
 * from degrees when the object is built.
 */
using System;
using Microsoft.Xna.Framework;
using System.ComponentModel;

namespace SyrovioSetupInfo 
{
	// Describes an enemy type
	public class EnemyDesc
	{
		/// <summary>
		/// Properties not set here keep the language defaults: Name and BomberMineName start null,
		/// while KillScore, RespawnTimer, the hunter values and the bomber mine count start at
		/// zero. With RespawnTimer at zero, a killed enemy is not respawned, by that property's
		/// description.
		/// </summary>
		public EnemyDesc()
		{
			// Each descriptor gets its own render and event response objects, so editing one enemy
			// type's nested settings does not change another's.
			RenderDesc = new CharacterRenderDesc();
			Type = EnemyType.PingPong;
			Speed = 200f;
			CollisionCircleRadius = 4f;
			MaxAngleChangeOnCollision = 0f;
			CanvasForce = 5f;
			CanvasForceRadius = 15f;
			// Byte channels in RGBA order, so an alpha of 255 makes the tint fully opaque.
			ExplosionTint = new Color(255, 60, 16, 255);
			// By its description, this factor scales the rendered explosion radius into a canvas
			// force, so a radius of 50 with the default of -2 gives -100.
			ExplosionCanvasForceFactor = -2f;
			ExplosionCircleColor = new Color(100, 128, 150);
			KamikazeDetectionRadius = 20f;
			KamikazeExplosionRadius = 50f;
			// By the descriptions, a zero trigger radius leaves the kamikaze to explode on its
			// 2-second timer once a player is inside the 20-unit detection radius.
			KamikazeTriggerRadius = 0.0f;
			KamikazeExplosionTimer = 2f;
			WallSize = new Vector2(25, 25);
			MineTriggerRadius = 25;
			MineExplosionRadius = 100;
			// By its description, a negative timer means the mine never explodes on a timer, so
			// only a player inside the 25-unit trigger radius sets it off.
			MineExplosionTimer = -1;
			// Jellyfish speed swings between 100 and 250. Rising over 0.5 s is (250 - 100) / 0.5 =
			// 300 units/sec gained per second, and falling over 1.0 s is 150 lost per second.
			JellyfishMinSpeed = 100f;
			JellyfishMaxSpeed = 250f;
			JellyfishTimeToAccelerate = 0.5f;
			JellyfishTimeToDecelerate = 1.0f;
			// A factor of 0.5 halves the speed of whoever enters the area, so 200 units/sec
			// becomes 100. By default only players are affected.
			SlowDownAreaFactor = 0.5f;
			SlowDownPlayers = true;
			SlowDownEnemies = false;
			BackgroundMonsterFollowPlayer = false;
			// The ratio Math.PI / 180 is computed in double and cast to float before the multiply,
			// which converts the degree defaults to radians: 22.5° gives about 0.393 and 90° about
			// 1.571.
			BackgroundMonsterMinAngleOffset = 22.5f * (float)(Math.PI / 180.0f);
			BackgroundMonsterMaxAngleOffset = 90f * (float)(Math.PI / 180.0f);
			BackgroundMonsterFreeWanderingPlayerDistance = 200f;
			BackgroundMonsterDistToTargetToRecalc = 10f;
			BackgroundMonsterNewTargetDistance = 100f;
			// 90° per second converts to about 1.571 radians per second.
			BackgroundMonsterMaxAngularVelocity = 90.0f * (float)(Math.PI / 180.0f);
			BackgroundFishBankNumFishes = 20;
			BackgroundFishDistBetweenFishes = 15;
			// Power-up defaults are a score multiplier increase of 1, a 10-second shield, a
			// 5-second enemy slow-down and 10 extra seconds in time trial.
			PowerUpType = PowerUpType.ScoreMultiplicator;
			PowerUpScoreMultiplicatorInc = 1.0f;
			PowerUpShieldDuration = 10;
			PowerUpSlowDownDuration = 5;
			PowerUpExtraTime = 10;
			WallReboundResponse = new CharacterEventResponseDesc();
			DieResponse = new CharacterEventResponseDesc();
		}

		#region Rendering Attributes

		[Category("Render"), Description("The render descriptor used to render the player")]
		public CharacterRenderDesc RenderDesc { get; set; }

		#endregion

		#region Basic Enemy Attributes

		/// <summary>
		/// Type decides which of the attribute groups below take effect. The other groups are still
		/// stored but, per this description, may not apply.
		/// </summary>
		[Category("Basic"), Description("The type for this enemy. Some parameters may not be applicable for some enemy types")]
		public EnemyType Type { get; set; }
		/// <summary>
		/// Name is the key that levels use: EnemyInstance.EnemyName is looked up against it, and
		/// LevelManager.CreateDefaultLevel copies the first descriptor's Name.
		/// </summary>
		[Category("Basic"), Description("The enemy descriptor name")]
		public string Name { get; set; }
		[Category("Logic"), Description("The speed the enemy moves in units/sec")]
		public float Speed { get; set; }
		[Category("Logic"), Description("The radius of the collision circle for the enemy")]
		public float CollisionCircleRadius { get; set; }

		[Category("Logic"), Description("The score the enemy will grant  the player when killed")]
		public float KillScore { get; set; }
		[Category("Logic"), Description("The time after the enemy dies to be respawned. If 0 or negative it won't be respawned")]
		public float RespawnTimer { get; set; }

		/// <summary>
		/// This limit is in degrees, unlike the background monster angles, which are held in
		/// radians.
		/// </summary>
		[Category("PingPong Movement"), Description("The maximum angle the enemy can turn when rebounding against a wall (in degrees)")]
		public float MaxAngleChangeOnCollision { get; set; }

		[Category("Canvas Influence"), Description("The radius where to apply the canvas force")]
		public float CanvasForce { get; set; }

		[Category("Canvas Influence"), Description("The radius where to apply the canvas force")]
		public float CanvasForceRadius { get; set; }

		/// <summary>
		/// The constructor sets neither hunter value, so both start at zero.
		/// </summary>
		[Category("Hunter Attributes"), Description("The radius where the hunter will accelerate and go for the player directly")]
		public float HunterDetectionRadius { get; set; }

		[Category("Hunter Attributes"), Description("The speed to use when the player is inside the detection radius")]
		public float HunterSpeedInsideDetectionRadius { get; set; }

		[Category("Wall Attributes"), Description("The size of the 2D rectangle that represents the wall")]
		public Vector2 WallSize { get; set; }

		[Category("Explosion Attributes"), Description("The tint to use when the enemy (kamikaze, mine...) is going to explode")]
		public Color ExplosionTint { get; set; }
		[Category("Explosion Attributes"), Description("The factor to apply to the radius being rendered to use as the canvas force")]
		public float ExplosionCanvasForceFactor { get; set; }
		[Category("Explosion Attributes"), Description("The color to use to render the circle where the explosion will have effect")]
		public Color ExplosionCircleColor { get; set; }

		[Category("Kamikaze Attributes"), Description("The distance inside which the player will be detecetd and thus the kamikaze will stop to explode")]
		public float KamikazeDetectionRadius { get; set; }
		[Category("Kamikaze Attributes"), Description("The explosion radius that will kill all players inside")]
		public float KamikazeExplosionRadius { get; set; }
		[Category("Kamikaze Attributes"), Description("The radius of the circle inside which if any player enters the explosion will trigger automatically (no timer wait)")]
		public float KamikazeTriggerRadius { get; set; }
		[Category("Kamikaze Attributes"), Description("The timer to start when the player enters the detection radius and after which the enemy will explode")]
		public float KamikazeExplosionTimer { get; set; }

		[Category("Mine Attributes"), Description("The radius to trigger the mine when a player is inside")]
		public float MineTriggerRadius { get; set; }
		[Category("Mine Attributes"), Description("The explosion radius (inside which enemies die) for the mine")]
		public float MineExplosionRadius { get; set; }
		[Category("Mine Attributes"), Description("The explosion timer, that is, the time after which the mine will explode. If negative the mine won't explode due to timer")]
		public float MineExplosionTimer { get; set; }

		/// <summary>
		/// The bomber count starts at zero and its mine name at null. BomberMineName names another
		/// descriptor, which is meant to be a mine.
		/// </summary>
		[Category("Bomber Attributes"), Description("The maximum number of mines the bomber can drop")]
		public int BomberMaxNumMines { get; set; }
		[Category("Bomber Attributes"), Description("The name of the mine enemy to use as the mines for this bomber")]
		public string BomberMineName { get; set; }
		[Category("Bomber Attributes"), Description("The time in seconds between 2 bombs are dropped")]
		public float BomberMineDropPeriod { get; set; }

		[Category("Jellyfish Attributes"), Description("The minimum speed for the enemy")]
		public float JellyfishMinSpeed { get; set; }
		[Category("Jellyfish Attributes"), Description("The maximum speed for the enemy")]
		public float JellyfishMaxSpeed { get; set; }
		[Category("Jellyfish Attributes"), Description("The time to go from the minimum speed to the maximum speed")]
		public float JellyfishTimeToAccelerate { get; set; }
		[Category("Jellyfish Attributes"), Description("The time to go from the maximum speed to the minimum speed")]
		public float JellyfishTimeToDecelerate { get; set; }

		[Category("SlowDown Area Attributes"), Description("The factor to apply to the speed of the characters (particularly the player) that enter inside the area")]
		public float SlowDownAreaFactor { get; set; }
		/// <summary>
		/// Browsable(false) hides these two flags from the property grid. They stay public
		/// read/write properties, and the constructor sets both.
		/// </summary>
		[Category("SlowDown Area Attributes"), Description("Whether to apply the slow down to players (should always be true?)"), Browsable(false)]
		public bool SlowDownPlayers { get; set; }
		[Category("SlowDown Area Attributes"), Description("Whether to apply the slow down to enemies"), Browsable(false)]
		public bool SlowDownEnemies { get; set; }

		[Category("Events"), Description("The response to apply when the enemy rebounds against a wall")]
		public CharacterEventResponseDesc WallReboundResponse { get; set; }
		[Category("Events"), Description("The response to apply when the enemy dies")]
		public CharacterEventResponseDesc DieResponse { get; set; }

		[Category("Background Monster Attributes"), Description("Whether the background monster will stay around the player or around the initial position")]
		public bool BackgroundMonsterFollowPlayer { get; set; }
		/// <summary>
		/// Held in radians. The constructor converts its 22.5° and 90° defaults, giving a range of
		/// about 0.393 to 1.571.
		/// </summary>
		[Category("Background Monster Attributes"), Description("The minimum angle change when changing targets (in radians)")]
		public float BackgroundMonsterMinAngleOffset { get; set; }
		[Category("Background Monster Attributes"), Description("The maximum angle change when changing targets (in radians)")]
		public float BackgroundMonsterMaxAngleOffset { get; set; }
		[Category("Background Monster Attributes"), Description("The distance off the player the monster may wander freely. When outside this radius it will try to go back inside")]
		public float BackgroundMonsterFreeWanderingPlayerDistance { get; set; }
		[Category("Background Monster Attributes"), Description("The distance to the target to recalc a new target")]
		public float BackgroundMonsterDistToTargetToRecalc { get; set; }
		[Category("Background Monster Attributes"), Description("The distance to use when calculating a new target")]
		public float BackgroundMonsterNewTargetDistance { get; set; }
		[Category("Background Monster Attributes"), Description("The maximum angular velocity for the monster (in radians)")]
		public float BackgroundMonsterMaxAngularVelocity { get; set; }
		[Category("Background Monster Attributes"), Description("The number of fishes in a background bank fish")]
		public int BackgroundFishBankNumFishes { get; set; }
		[Category("Background Monster Attributes"), Description("The distance between the different fishes in the bank")]
		public float BackgroundFishDistBetweenFishes { get; set; }

		/// <summary>
		/// The property shares its name with its enum type. In the constructor,
		/// PowerUpType.ScoreMultiplicator on the right still resolves to the enum member, as C#
		/// allows for a member named after its type.
		/// </summary>
		[Category("Power-Up Attributes"), Description("The type of power-up")]
		public PowerUpType PowerUpType { get; set; }
		[Category("Power-Up Attributes"), Description("Score multiplicator increase")]
		public float PowerUpScoreMultiplicatorInc { get; set; }
		[Category("Power-Up Attributes"), Description("Enemies slow down duration (in secs)")]
		public float PowerUpSlowDownDuration { get; set; }
		[Category("Power-Up Attributes"), Description("Shield duration (in secs)")]
		public float PowerUpShieldDuration { get; set; }
		[Category("Power-Up Attributes"), Description("The extra time in time trial (in secs)")]
		public float PowerUpExtraTime { get; set; }

		#endregion
	}
}
