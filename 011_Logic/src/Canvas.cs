#define outsideCoveredAreaNoThreads

using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using System.Threading;

using Shared.Graphics;
using Shared.Input;
using Shared.Particles;
using Shared.Utils;
using Shared.ResourceManagement;

using Graphics;
using SyrovioSetupInfo;
using Logic.Enemies;
using Logic.Metrics;


namespace Logic
{
	public struct CanvasPoint
	{
		public Point	pos;
		public Canvas	canvas;
		public List<Thread>	threads;

		public CanvasPoint( Canvas canvas, Point pt )
		{
			this.canvas = canvas;
			this.pos = pt;
			this.threads = new List<Thread>();
			
			// now fill the threads
			canvas.Web.FindThreads( pt, ref this.threads );
		}

		public CanvasPoint( Canvas canvas, Vector2 pt )
		{
			//	computer dependent rounding would probably mismatch this in some intermediate cases, but I do not think we we are really losing anything
			this.canvas = canvas;
			this.pos = new Point( (int) Math.Round(pt.X), (int) Math.Round(pt.Y) );
			this.threads = new List<Thread>();
			
			// now fill the threads
			canvas.Web.FindThreads( this.pos, ref this.threads );
		}

		public bool IsValidDirection( Vector2 dir )
		{
			Point iDir = new Point( (int) Math.Round(dir.X), (int) Math.Round(dir.Y) );
			return IsValidDirection( iDir );
		}

		//	Check to see if we can start going this direction or not (unexpanded direction / insertion direction)
		public bool IsValidDirection( Point dir )
		{
			//	don't accept diagonal directions
			if ( dir.X != 0 && dir.Y != 0 )
			{
				return false;
			}
			
			//	no direction
			if ( dir.X == 0 && dir.Y == 0 )
			{
				return true;
			}

			//	iterate over threads
			bool bValidDir = false;
			for ( int i = 0; !bValidDir && i < this.threads.Count; i++ )
			{
				Thread pThrd = this.threads[i];

				//	if we have an horizontal direction and the thread is horizontal then...
				if ( pThrd.IsHorizontal && dir.X != 0 )
				{
					Point checkPt = new Point( this.pos.X + dir.X, this.pos.Y + dir.Y );
					bValidDir = pThrd.PointInThread( checkPt );
				}
				else if ( pThrd.IsVertical && dir.Y != 0 )
				{
					Point checkPt = new Point( this.pos.X + dir.X, this.pos.Y + dir.Y );
					bValidDir = pThrd.PointInThread( checkPt );
				}
			}

			return bValidDir;
		}

		public bool IsValidNewThreadDir( Vector2 dir )
		{
			Point iDir = new Point( (int) Math.Round(dir.X), (int) Math.Round(dir.Y) );
			return IsValidNewThreadDir( iDir );
		}

		//	Check to see if we can start a new thread with this direction
		public bool IsValidNewThreadDir( Point dir )
		{
			//	don't accept diagonal directions
			if ( dir.X != 0 && dir.Y != 0 )
			{
				return false;
			}
			
			//	no direction
			if ( dir.X == 0 && dir.Y == 0 )
			{
				return false;
			}

			//	just to be sure check it's not valid, or snap values to [-1,1]
			if ( dir.X > 1 ) dir.X = 1;
			else if ( dir.X < -1 ) dir.X = -1;
			if ( dir.Y > 1 ) dir.Y = 1;
			else if ( dir.Y < -1 ) dir.Y = -1;

			//	iterate over threads
			bool bValidDir = false;
			for ( int i = 0; !bValidDir && i < this.threads.Count; i++ )
			{
				Thread pThrd = this.threads[i];

				//	if we are inside the direction already...
				bValidDir = pThrd.InsideDirNorm == dir;
			}

			//	finally check for a valid direction
			//	if it's valid we cannot expand it anymore
			bValidDir = bValidDir && !IsValidDirection( dir );

			return bValidDir;
		}

	}
	
	//	
	//	Canvas class
	//	this is the area where everything will happen
	//
	public class Canvas
	{
		#region Consts

		//	maximum canvas forces  for internal arrays
		public const int	MaxNumCanvasForces = 128;

		//	gamma correction colors
		public const float	GammaCorrectionColors = 0.75f;
		#endregion

		#region Members
		//	area
		private int width = 1000;
		private int height = 560;
		private int totalArea = -1;
		private int uncoveredArea = 0;
		
		//	parent SetupInfo
		GameSetupInfo	setupInfo = null;
		LevelDesc		levelDesc = null;
		BaseCamera		camera = null;

		//	players manager
		PlayerManager	playerManager = null;
		EnemiesManager	enemiesManager = null;

		//	Ending Logic
		private float				time = 0;
		private bool				finished = false;
		private float				percentageNeededToFinishLevel = 0.75f;
		//	cached color
		Color						backgroundColor = new Color( 0.0f, 0.05f, 0.275f );

		//	Graphic FX
		MatrixFX					matrix = null;
		Pond						pond = null;
		//	web thread rendering params
		ThreadRenderer				threadRenderer = null;
		CanvasForceCollection		forces = null;
		private BackgroundTexture	backgroundTexture = null;
		private float				timeSinceLastDrop = 0f;

		//	shaders
		private	Color				uncoveredAreaMask = new Color( 0.0f, 0.0f, 0.0f, 0.5f );
		private	UncoveredAreaPolygon	uncoveredAreaPolygon;

		//	the thread of the web
		WebThread	web = null;
		Random		rand = null;

		List<ICanvasFXActor>	canvasActors = new List<ICanvasFXActor>();

		CanvasPoint[]	validInitialPos = null;

		//	Wall enemies
		private List<WallEnemy> walls = new List<WallEnemy>();
		private List<SlowDownAreaEnemy> slowDownAreas = new List<SlowDownAreaEnemy>();
		private List<BaseEnemy> enemiesWaitingToRespawn = new List<BaseEnemy>();


		#endregion

		#region Events

		//	event to manage multiplayer offset
		public event PlayerDelegate	ThreadsAddedEvent;

		//	event to finish the game
		public event PlayerDelegate	GameFinishedEvent;

		#endregion

		#region Properties

		public LevelDesc	LevelDesc
		{
			get { return levelDesc; }
		}
		public BaseCamera	Camera
		{
			get { return camera; }
			set { camera = value; }
		}
		public PlayerManager	PlayerManager
		{
			get { return playerManager; }
			set { playerManager = value; }
		}
		public EnemiesManager EnemiesManager
		{
			get { return enemiesManager; }
			set
			{
				enemiesManager = value;
				GenerateListOfAreas();
			}
		}
		GraphicsDevice		Graphics
		{
			get { return setupInfo.Graphics; }
		}
		DrawHelper			Drawer
		{
			get { return setupInfo.Drawer; }
		}

		public float		Time
		{
			get { return time; }
		}
		public bool			Finished
		{
			get { return finished; }
			set { finished = value; }
		}
		public int			Width
		{
			get { return width; }
		}
		public int			Height
		{
			get { return height; }
		}
		public int			TotalArea
		{
			get { return totalArea; }
		}
		public int			UncoveredArea
		{
			get { return uncoveredArea; }
		}
		public int			CoveredArea
		{
			get { return totalArea - uncoveredArea; }
		}
		public int			Left
		{
			get { return -width / 2; }
		}
		public int			Right
		{
			get { return width / 2; }
		}
		public int			Top
		{
			get { return -height / 2; }
		}
		public int			Bottom
		{
			get { return height / 2; }
		}
		public float 		PercentageNeededToFinishLevel
		{
			get { return percentageNeededToFinishLevel; }
			set { percentageNeededToFinishLevel = value; }
		}
		public MatrixFX		Matrix
		{
			get { return matrix; }
		}
		public Pond			Pond
		{
			get { return pond; }
		}
		public BackgroundTexture 	BackgroundTexture
		{
			get { return backgroundTexture; }
		}
		public Color		BackgroundColor
		{
			get { return backgroundColor; }
		}
		public ThreadRenderer		ThreadRenderer
		{
			get { return threadRenderer; }
		}
		public Color		UncoveredAreaMask
		{
			get { return uncoveredAreaMask; }
		}
		public WebThread	Web
		{
			get { return web; }
		}
		public ReadOnlyCollection<CanvasPoint>	ValidInitialPoints
		{
			get { return new ReadOnlyCollection<CanvasPoint>( validInitialPos ); }
		}

		#endregion

		#region Init

		public Canvas( GameSetupInfo setupInfo, BaseCamera camera )
		{
			this.setupInfo = setupInfo;
			this.camera = camera;
			this.levelDesc = setupInfo.Level;

			this.width = levelDesc.Width;
			this.height = levelDesc.Height;

			this.totalArea = width * height;
			this.uncoveredArea = totalArea;

			this.rand = new Random();

			this.web = new WebThread( this );
			this.threadRenderer = new ThreadRenderer( Graphics );

			percentageNeededToFinishLevel = MathHelper.Clamp( levelDesc.PercentageCoveredToFinish, 0.0f, 0.99f );
		
			//	pond effects
			forces = new CanvasForceCollection( MaxNumCanvasForces );

			//	area polygon
			uncoveredAreaMask = levelDesc.UncoveredAreaMask * GammaCorrectionColors;
			uncoveredAreaPolygon = new UncoveredAreaPolygon( this, uncoveredAreaMask );

			//	background
			backgroundColor = levelDesc.BackgroundColor * GammaCorrectionColors;
			backgroundColor.A = 255;	//	always opaque

			//	current game time
			time = 0;
			finished = false;

			
			//	initial positions of the players
			validInitialPos = new CanvasPoint[4];
			for ( int i = 0; i < web.Threads.Count; i++ )
			{
				validInitialPos[i] = web.Threads[i].GetPointFromT( 0.5f );	
			}
			Point	startPos = new Point( (int)levelDesc.PlayerStartingPoint.X, (int)levelDesc.PlayerStartingPoint.Y );
			startPos = web.FindClosestPointOnWeb( startPos );
			validInitialPos[0] = new CanvasPoint( this, startPos );
		}

		public void LoadContent( Graphics.ParticleSystemManager partSystemMgr )
		{
			//	setup threadRenderer
			threadRenderer.LoadContent( setupInfo.Content );

			//	get a copy of our canvasInfo to pass to the renderers
			CanvasInfo canInfo = CreateCanvasInfo();

			//	background
			Color backColorTop = levelDesc.BackgroundColorTop * GammaCorrectionColors;
			Color backColorBottom = levelDesc.BackgroundColorBottom * GammaCorrectionColors;
			backgroundTexture = new BackgroundTexture( setupInfo.Graphics, canInfo, backColorTop, backColorBottom );

			//	setup matrix if exists
			MatrixDesc matrixDesc = FXSystemDescManager.FXInstance.GetMatrixSystemDesc( levelDesc.MatrixName );
			if ( matrixDesc != null )
			{
				matrix = new MatrixFX( this.Graphics, setupInfo.Content, camera, matrixDesc, canInfo );
			}
			
			//	setup pond
			PondDesc pondDesc = FXSystemDescManager.FXInstance.GetParticleSystemDesc( levelDesc.PondName ) as PondDesc;
			if ( pondDesc != null )
			{
				pond = partSystemMgr.CreateParticleSystem( pondDesc, Microsoft.Xna.Framework.Matrix.Identity ) as Pond;
				pond.CanvasForces = forces;
			}
		}

		public void UnloadContent()
		{
			pond = null;
			matrix = null;
			forces = null;
			
			setupInfo = null;
			playerManager = null;

			threadRenderer.UnloadContent();
			threadRenderer = null;

			backgroundTexture = null;

			canvasActors.Clear();
			canvasActors = null;
			
			walls.Clear();
			walls = null;

			slowDownAreas.Clear();
			slowDownAreas = null;

			enemiesWaitingToRespawn.Clear();
			enemiesWaitingToRespawn = null;

			validInitialPos = null;
			web = null;
		}

		public void AddPondActors()
		{
			if ( pond == null )
				return;

			pond.ClearActors();
			
			//	add actors
			for ( int i = 0; i < playerManager.NumPlayers; i++ )
			{
				playerManager.GetPlayer( i ).AddPondActor( pond );
			}

			//	add the enemies
			for ( int i = 0; i < enemiesManager.NumEnemies; i++ )
			{
				BaseEnemy pEnemy = enemiesManager.GetEnemy( i );
				if ( pEnemy.GenerateCanvasForce )
				{
					pEnemy.AddPondActor( pond );	//	it will filter only the ones that generate canvas forces
				}

				BackgroundFishBank pBankFish = pEnemy as BackgroundFishBank;
				if ( pBankFish != null )
				{
					pBankFish.AddTinyActorsToPond( pond );
				}
			}

			//	update particles - to take advantage of this, actors should be also executed when moving away, as there's always a check for previous status inside
			pond.UpdateParticlesInside( web.PointOutsideUncoveredArea );
		}

		#endregion

		#region Update&Render
		public void Update( float deltaTime )
		{
			Profiler.Instance.StartProfiling( "Canvas.Update()", Color.LightPink );
		
			if ( !finished )
			{
				time += deltaTime;
			}

			//	update background
			UpdateBackground( deltaTime );

			//	update pond forces
			foreach ( TimedCanvasForce force in forces )
			{
				force.Update( deltaTime );
			}

			//	update matrix if any
			if ( matrix != null )
			{
				FillActorsList( ref canvasActors );
				matrix.Update( deltaTime, canvasActors, forces );
			}

			Profiler.Instance.EndProfiling( "Canvas.Update()" );
		}


		public void AsyncUpdate(float deltaTime)
		{
			Profiler.Instance.StartProfiling( "Canvas.AsyncUpdate()", Color.LightPink );

			CheckRespawns();

			Profiler.Instance.EndProfiling( "Canvas.AsyncUpdate()" );
		}

		public void Render( float deltaTime )
		{
			Profiler.Instance.StartProfiling( "Canvas.Render()", Color.LightPink );
		
			//	render background
			backgroundTexture.Render( camera );
			
			//	render uncoveredArea mask
			uncoveredAreaPolygon.Render();

			//	render matrix if any
			if ( matrix != null )
			{
				matrix.Render( deltaTime );
			}

			//	render threads
			web.Render( threadRenderer, camera, new Color( 0.2f, 0.7f, 0.4f ) );
			
			Profiler.Instance.EndProfiling( "Canvas.Render()" );
		}

        public void DebugRender()
		{
			//	canvas area
            Vector3[] points = new Vector3[] {
                new Vector3( (float)Left , (float)Top	, 0 ),
                new Vector3( (float)Right, (float)Top	, 0 ),
                new Vector3( (float)Right, (float)Bottom, 0 ),
                new Vector3( (float)Left , (float)Bottom, 0 )
            };

            for( int i = 0; i < 4; ++i )
            {
                Drawer.DrawLine( points[ i ], points[ ( i + 1 ) % 4 ], Color.Blue );
			}

			//	debug render threads
			foreach ( Thread t in web.Threads)
			{
				t.DebugRender( Graphics, Drawer, Color.Red );
			}

			if ( matrix != null )
				matrix.DebugRender( Drawer );
		}

		#endregion

		#region Threads

		public void AddThreads( List<Thread> newThreads, Player player )
		{
			WebThread		tempThreadI, tempThreadII;
			web.CreateWebThreadOptions( newThreads, out tempThreadI, out tempThreadII );
			Debug.Assert( tempThreadI != null && tempThreadII != null, "Error calculating the forward and backward areas!" );
			if( tempThreadI == null || tempThreadII == null )
			{
				return; // Shouldn't happen.
			}

			Debug.Assert( tempThreadI.Area + tempThreadII.Area == uncoveredArea, "Error calculating the areas!" );

			WebThread		newArea;
			if( tempThreadI.Area >= tempThreadII.Area )
			{
				web = tempThreadI;
				newArea = tempThreadII;
			}
			else
			{
				web = tempThreadII;
				newArea = tempThreadI;
			}

			// Store out previous area, before setting the new one.
			int		coveredArea = totalArea - (int)web.Area;
			int		coveredAreaScore = Math.Max( 0, coveredArea - CoveredArea );
			uncoveredArea = (int)web.Area;

#if outsideCoveredAreaNoThreads
			KillEnemiesAndPlayersInArea( newArea, player );
#endif // outsideCoveredAreaNoThreads

			//	score
			int addedScore = CalcCoveredAreaScore( coveredAreaScore );
			player.AddAreaScore( addedScore );
			//	metrict register
			MetricsManager.Instance.AddMetricsEvent( new AreaCoveredEvent( time, player, coveredAreaScore, (float)coveredAreaScore / (float)totalArea, (float)coveredArea / (float)totalArea, addedScore ) );

			//	uncovered area rendering
			uncoveredAreaPolygon.GeneratePolygonForWeb( this, uncoveredAreaMask );

			//	update matrix if any
			if ( matrix != null )
			{
				matrix.UpdatePointsInside( web.PointOutsideUncoveredArea );
			}

			//	update pond if any
			if ( pond != null )
			{
				pond.UpdateParticlesInside( web.PointOutsideUncoveredArea );
			}

			//	check if we should add a powerUp
			CheckAndSpawnPowerUp( coveredAreaScore );

			//	multiplayer signal
			if ( ThreadsAddedEvent != null )
			{
				ThreadsAddedEvent( this );
			}

			//	end game - check if we have enough area covered
			float areaCovered = 1.0f - (float)uncoveredArea / (float)totalArea;
			if ( areaCovered >= percentageNeededToFinishLevel )
			{
				if ( GameFinishedEvent != null )
				{
					GameFinishedEvent( this );
				}
			}
		}

		public Vector2	ConvertToNormalizedPos( Vector2 pos )
		{
			GraphicsDevice		device = Graphics;
            int canvasWidth = device.PresentationParameters.BackBufferWidth;
            int canvasHeight = device.PresentationParameters.BackBufferHeight;
			float aspect = ( float ) canvasWidth/( float ) canvasHeight;

			float xCoord = 0.5f * aspect + pos.X / canvasHeight;
			float yCoord = 0.5f + ( pos.Y / canvasHeight );

			Vector2 newPos = new Vector2( xCoord, yCoord );
            return newPos;
        }

		public Vector2	ConvertToNormalizedPos( Point pt )
		{
			Vector2 pos = new Vector2( (float)pt.X, (float)pt.Y );
			return ConvertToNormalizedPos( pos );
		}

		void KillEnemiesAndPlayersInArea( WebThread area, Player player )
		{
			//	kill guys in area
			for ( int i = 0; i < playerManager.NumPlayers; i++ )
			{
				Player	p = playerManager.GetPlayer( i );
				bool	isCovered = area.PointInsideUncoveredArea( p.Pos );
				Debug.Assert( !isCovered || p != player, "If we only have one player how's it that we're killing ourselves?!" );

				if ( isCovered && p != player )
				{
					p.KillPlayer( Player.KillReason.EnemyCoveredByOtherPlayer, p.Pos, null );
				}
			}
			for ( int i = 0; i < enemiesManager.NumEnemies; i++ )
			{
				BaseEnemy	en = enemiesManager.GetEnemy( i );
				if ( en.IsBackgroundActor || en.Dead )
				{
					continue;
				}

				//	either it's inside the covered area, or inside the uncovered area, or just in the inner parts of a thread
				if ( area.PointInsideUncoveredArea( en.PosAsPoint ) || area.PointInWebThread( en.PosAsPoint ) )
				{
					float	enemyScore = en.KillEnemy();

					if ( en.Type != EnemyType.PowerUp )
					{
						player.AddKillScore( true, enemyScore );
					}
					else
					{
						PowerUp powerUp =	en as PowerUp;
						player.StartPowerUpReward( powerUp );
					}
						
					// Metrics register.
					MetricsManager.Instance.AddMetricsEvent( new EnemyKilledEvent( time, player, en ) );
				}
			}
		}

		int	CalcCoveredAreaScore( int coveredArea )
		{
			float a = (float)( 1000f / (float) totalArea );
			float b = a * (float)coveredArea;
			float harshAreaPenalty = b * b;
			harshAreaPenalty *= 0.1f;
			return (int)( harshAreaPenalty );
		}
		#endregion

		#region FXs
		void	UpdateBackground( float deltaTime )
		{
			timeSinceLastDrop += deltaTime;
			if ( timeSinceLastDrop >= levelDesc.DropFrequency )
			{
				timeSinceLastDrop = 0.0f;

				//	normalized vars w. canvas size packed
				float nX = -0.5f * levelDesc.Width	+ (float)rand.NextDouble() * levelDesc.Width; 
				float nY = -0.5f * levelDesc.Height + (float)rand.NextDouble() * levelDesc.Height;
				CanvasForceDesc desc = default;

				if ( levelDesc.DropEventDesc.UseDefaultCanvasForceReaction )
				{
					desc = new CanvasForceDesc( CanvasForceDesc.DefaultDesc );
				}
				else
				{
					desc = new CanvasForceDesc( Vector2.Zero, 
						levelDesc.DropEventDesc.InitialForce,
						levelDesc.DropEventDesc.InitialRadius,
						levelDesc.DropEventDesc.FinalRadius,
						levelDesc.DropEventDesc.Duration );
				}

				desc.pos = new Vector2( nX, nY );

				//	add if should
				if ( levelDesc.ShowDropsOutsideCoveredArea || !web.PointInsideUncoveredArea( desc.pos ) )
				{
					AddCanvasForce( desc );
				}
			}
		}

		void	CheckAndSpawnPowerUp( float areaCovered )
		{
			//	should spawn once, at a certain moment
			float p = (float)areaCovered / (float)totalArea;
			if ( p >= setupInfo.Level.PercentageCoveredToSpawnPowerUp )
			{
				enemiesManager.SpawnPowerUp();
			}
		}

		public CanvasInfo	CreateCanvasInfo()
		{
			CanvasInfo info = new CanvasInfo();
			info.Left = (float)Left;
			info.Width = (float)Width;
			info.Top = (float)Top;
			info.Height = (float)Height;
			return info;
		}
	
		public void FillActorsList( ref List<ICanvasFXActor> actors )
		{
			actors.Clear();

			//	add players
			for ( int i = 0; i < playerManager.NumPlayers; i++ )
			{
				actors.Add( playerManager.GetPlayer( i ) );
			}

			//	add actors
			for ( int i = 0; i < enemiesManager.NumEnemies; i++ )
			{
				if ( enemiesManager.GetEnemy( i ).GenerateCanvasForce )
				{
					actors.Add( enemiesManager.GetEnemy( i ) );
				}
			}
		}

		public TimedCanvasForce AddCanvasForce( CanvasForceDesc desc )
		{
			TimedCanvasForce force = forces.CreateTimedForce( desc );

			return force;
		}

		public void GenerateListOfAreas()
		{
			walls.Clear();

			for ( int i = 0; i < enemiesManager.NumEnemies; i++ )
			{
				WallEnemy wallEnemy = enemiesManager.GetEnemy( i ) as WallEnemy;
				if ( wallEnemy != null )
				{
					if ( wallEnemy.Type == EnemyType.Wall || wallEnemy.Type == EnemyType.Lava )
					{
						walls.Add( wallEnemy );
					}
				}
				
				SlowDownAreaEnemy slowDownAreaEnemy = enemiesManager.GetEnemy( i ) as SlowDownAreaEnemy;
				if ( slowDownAreaEnemy != null )
				{
					if ( slowDownAreaEnemy.Type == EnemyType.SlowDownArea )
					{
						slowDownAreas.Add( slowDownAreaEnemy );
					}
				}
			}
		}

		public bool CollideAgainstWalls( float radius, Vector2 iniPos, bool collideAgainstLava, ref Vector2 pos )
		{
			bool retVal = false;
			for ( int i = 0; i < walls.Count; i++ )
			{
				// Don't collide against lava for player.
				if ( !collideAgainstLava && walls[ i ].Type == EnemyType.Lava )
				{
					continue;
				}
			
				Vector2 newPos;
				if ( walls[ i ].IsCircleOverlapping( pos, radius, out newPos ) )
				{
					retVal = true;
					Vector2 tempPos;
					if ( !walls[ i ].IsCircleOverlapping( iniPos, radius, out tempPos ) )
					{
						pos = newPos;
					}
					else
					{
						pos = tempPos;
					}
				}
			}
			return retVal;
		}

		public float GetSlowdownFactorForPosition( float radius, Vector2 pos, bool isPlayer )
		{
			float retVal = 1.0f;
			for ( int i = 0; i < slowDownAreas.Count; i++ )
			{
				Vector2 newPos;
				if ( !slowDownAreas[ i ].Dead && slowDownAreas[ i ].IsCircleOverlapping( pos, radius, out newPos ) )
				{
					if ( ( isPlayer && slowDownAreas[ i ].SlowDownPlayers ) || ( !isPlayer && slowDownAreas[ i ].SlowDownEnemies ) )
					{
						retVal = Math.Min( retVal, slowDownAreas[ i ].SlowDownFactor );
					}
				}
			}
			return retVal;
		}

		public void AddEnemyToRespawnQueue( BaseEnemy enemy )
		{
			if ( enemiesWaitingToRespawn.IndexOf( enemy ) < 0 )
			{
				enemiesWaitingToRespawn.Add( enemy );
			}
		}

		public void CheckRespawns()
		{
			// No enemies to spawn O:)
			if ( enemiesWaitingToRespawn.Count == 0 )
			{
				return;
			}

			int maxNumEnemies = MaxNumEnemies();
			int numEnemies = enemiesManager.NumActiveEnemies;

			if ( numEnemies < maxNumEnemies )
			{
				BaseEnemy	newEnemy = enemiesWaitingToRespawn[ 0 ];
				enemiesWaitingToRespawn.RemoveAt( 0 );
				enemiesManager.RespawnEnemy( newEnemy );
			}
		}

		public int MaxNumEnemies()
		{
			float uncoveredAreaProportion = (float)UncoveredArea / (float)TotalArea;

			float maxNumEnemies = enemiesManager.NumEnemiesAtStart * uncoveredAreaProportion;

			maxNumEnemies = (float)Math.Round( maxNumEnemies );
		
			return (int)maxNumEnemies;
		}

		public void PlaySound( SoundFXDesc soundFX, Vector2 pos )
		{
			float minDist = float.MaxValue;
			for ( int i = 0; i < playerManager.NumPlayers; i++ )
			{
				minDist = Math.Min( minDist, Vector2.DistanceSquared( playerManager.GetPlayer( i ).ActorPos, pos ) );
			}
			if ( minDist > soundFX.RadiusForNoSound * soundFX.RadiusForNoSound )
			{
				return;
			}

			float	dist = (float)Math.Sqrt( minDist );
			float	volume = 1.0f - ( dist - soundFX.RadiusForMaxVolume ) / ( soundFX.RadiusForNoSound - soundFX.RadiusForMaxVolume );

			volume = Math.Min( 1.0f, volume );
			volume *= soundFX.Volume;

			SoundFXManager	soundFXManager = SoundFXManager.Instance;
			if ( soundFXManager.SoundAvailable( soundFX.SoundFilename ) && volume > 0.0f )
			{
				SoundEffect fx = soundFXManager[ soundFX.SoundFilename ];
				fx.Play( volume, 0.0f, 0.0f );
			}
		}

		#endregion
	}
}
