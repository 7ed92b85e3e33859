/*
 * Runs a player-steered flying unit that owns a tracer pool and a SantaBombManager. Update
 * forwards input to the bomb manager, turns the hull toward the cursor tile and runs automatic
 * gunfire at zombies in the 3x3 tiles around the cursor. It then moves the unit along a straight
 * path set by the last left click. Gunfire fires faster, at more targets and with more tracers
 * when the cursor tile lies within FIRINGRADIUS of the unit. Because targetInCircle is updated
 * only after UpdateMGTargeting runs, each volley uses the previous frame's result. The draw
 * methods draw the bomb markers, the cursor circle, the radius ring, a ground line, tracers and
 * the hull with its rotor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tao.OpenGl;
using SFML.Audio;
using SFML.Graphics;

namespace TalnoNo
{
	class Sleigh
	{
		/// <summary>
		/// Upper and lower bounds passed to Helpers.RandInt for how many zombies one volley hits
		/// while the cursor is inside the firing radius.
		/// </summary>
		const int TARGETS_MAX = 7;
		const int TARGETS_MIN = 5;	

		/// <summary>
		/// Besides sizing the hull, HELILENGTH is reused as a colour component in Draw2D and
		/// DrawRadius, and HELIWIDTH as the ring's segment count.
		/// </summary>
		const int HELILENGTH = 96;
		const int HELIWIDTH = 48;
		const int ROTORSIZE = 128;
		const int FLIGHTALTITUDE = 1100;
		const int LANDALTITUDE = 15;
		public float positionX;
		public float positionY;
		public float positionZ;
		private float angle;
		private float rotorAngle;
		private float startPositionX;
		private float startPositionY;
		private int targetTileX;
		private int targetTileY;
		/// <summary>
		/// Fraction of the current move, from 0 at GotoTile up to 1 when the move ends.
		/// </summary>
		private float stateTransition;
		private SleighState sleighState;
		/// <summary>
		/// Per-move rate handed to Helpers.GetDelta; GotoTile derives it from the move's distance.
		/// </summary>
		private float finalSpeed;
		private enum SleighState
		{
			idle,
			moving
		}
		private float moveSpeed = 20.0f;
		private int mgTileX;
		private int mgTileY;
		private TracerMgr tracerMgr;
		/// <summary>
		/// Countdown in gameTime units until the next volley.
		/// </summary>
		private float mgTimer;

		/// <summary>
		/// Firing radius in world pixels, nine tiles.
		/// </summary>
		private int FIRINGRADIUS = 9 * Constants.TILESIZE;
		private bool targetInCircle;
		
		private SantaBombManager santabombManager;

		public Sleigh()
		{
			positionZ = FLIGHTALTITUDE;

			tracerMgr = new TracerMgr();

			santabombManager = new SantaBombManager();
		}

		/// <summary>
		/// Snaps to a tile and cancels any move; altitude is left unchanged.
		/// </summary>
		public void SetPosition(int tilex, int tiley)
		{
			positionX = tilex * Constants.TILESIZE;
			positionY = tiley * Constants.TILESIZE;
			stateTransition = 0.0f;
			sleighState = SleighState.idle;

		}

		/// <summary>
		/// Counts mgTimer down; when it runs out, the next interval is 0.02 inside the radius or
		/// 0.3 outside, and a volley is fired at once.
		/// </summary>
		private void UpdateMGTargeting(float gameTime, CityScape world)
		{
			if (mgTimer > 0.0f)
			{
				mgTimer -= gameTime;
				return;
			}

			if (targetInCircle)
				mgTimer = 0.02f;
			else
				mgTimer = 0.3f;



			// Inside the radius a random number of targets between TARGETS_MIN and TARGETS_MAX is
			// requested; outside it, just one.
			int[] zombs = FindClosestZombieIndex(mgTileX, mgTileY, world, targetInCircle?Helpers.RandInt(TARGETS_MIN, TARGETS_MAX):1);

			if (zombs == null)
				return;

			if (zombs.Length < 0)
				return;

			float finalX, finalY;
			finalX = finalY = 0.0f;

			// Only the first live target hit sets finalX/finalY, which aim both the muzzle flash
			// and the tracers.
			bool hasHit = false;

			for(int i = 0; i < zombs.Length; i++)
			{
				if (zombs[i] < 0)
					continue;

				if (world.gameworld.persons[zombs[i]].IsDead)
					continue;

				// Every live target is hit, plays a sound and adds one to both kill counters.
				world.gameworld.persons[zombs[i]].HitByBullet(world.gameworld);

				Assets.screenManager.audiomanager.PlaySound("sniper");

				if (!hasHit)
				{
					hasHit = true;
					finalX = world.gameworld.persons[zombs[i]].Position.X;
					finalY = world.gameworld.persons[zombs[i]].Position.Y;
				}

				(world as ZombieZoo).killcount++;
				(world as ZombieZoo).killcount_MG++;
			}

			if (!hasHit)
				return;

			float muzzleAngle = Helpers.GetVectorAngle(new Vector2(positionX, positionY),
				new Vector2(finalX, finalY));

			TalnoNo.Assets.screenManager.particlemanager.DoSantaMuzzle(
				positionX + Helpers.RandFloat(-5.0f, 5.0f), positionY + Helpers.RandFloat(-5.0f, 5.0f),
				positionZ, muzzleAngle);

			// Inside the radius 2 to 5 tracers are fired, otherwise one; each end point is
			// scattered by up to a tile in X and Y.
			int tracerAmount = targetInCircle ? Helpers.RandInt(2, 5) : 1;

			for (int i = 0; i < tracerAmount; i++)
			{
				tracerMgr.Fire(positionX, positionY, positionZ,
					finalX + Helpers.RandFloat(-Constants.TILESIZE, Constants.TILESIZE),
					finalY + Helpers.RandFloat(-Constants.TILESIZE, Constants.TILESIZE),
					0.0f);
			}
		}

		/// <summary>
		/// Gathers living persons from the tiles returned by FindClosestZombieTile in scan order,
		/// then keeps only the first amount. For example, 12 living across the tiles with amount 6
		/// keeps the first six found, not the nearest six. No matches gives an empty array rather
		/// than null.
		/// </summary>
		private int[] FindClosestZombieIndex(int focusX, int focusY, CityScape world, int amount)
		{
			List<int> zombs = new List<int>();

			Point[] tiles = FindClosestZombieTile(focusX, focusY, world);

			for (int i = 0; i < tiles.Length; i++)
			{
				if ((tiles[i].X < 0) || (tiles[i].Y < 0))
					continue;

				// maxIndex is the number of characterIndex entries read for this tile.
				int maxIndex = world.gameworld.zombietile[tiles[i].X, tiles[i].Y].maxIndex;

				for (int j = 0; j < maxIndex; j++)
				{
					int charIndex = world.gameworld.zombietile[tiles[i].X, tiles[i].Y].characterIndex[j];
					
					if(world.gameworld.persons[charIndex].IsDead)
						continue;

					zombs.Add(charIndex);
				}
			}

			int count = Math.Min(zombs.Count, amount);

			int[] final = new int[count];

			for (int k = 0; k < count; k++)
			{
				final[k] = zombs[k];
			}

			return final;
		}

		/// <summary>
		/// Fills the nine slots from the front with in-map tiles of the 3x3 block around
		/// mgTileX/mgTileY that have maxIndex above zero. The scan goes column by column. Unused
		/// slots stay (-1,-1), and the caller skips them.
		/// </summary>
		private Point[] FindClosestZombieTile(int focusX, int focusY, CityScape world)
		{
			Point[] tiles = new Point[9];

			for (int i = 0; i < tiles.Length; i++)
			{
				tiles[i] = new Point(-1, -1);
			}

			int x = 0;

			for (int i = -1; i < 2; i++)
			{
				if ((mgTileX + i < 0) || (mgTileX + i >= world.gameworld.Width))
					continue;

				for (int j = -1; j < 2; j++)
				{
					if ((mgTileY + j < 0) || (mgTileY + j >= world.gameworld.Height))
						continue;

					if (world.gameworld.zombietile[mgTileX + i, mgTileY + j].maxIndex <= 0)
						continue;

					tiles[x].X = mgTileX + i;
					tiles[x].Y = mgTileY + j;
					x++;
				}
			}

			return tiles;
		}

		public void Update(float elapsedTime, float gameTime, InputManager inputManager, int tileX, int tileY, CityScape world)
		{
			// The rotor angle advances with elapsedTime whether or not the unit is moving.
			rotorAngle += elapsedTime * -6.0f;

			// A left click starts a new move from the current position, even in the middle of an
			// earlier move.
			if (inputManager.MouseLeftClick)
			{
				GotoTile(tileX, tileY, gameTime, world.OwnerGeoscape.player1.TimeScale);
			}

			santabombManager.Update(gameTime, inputManager, tileX, tileY, world);

			int i_sleighX, i_sleighY;
			i_sleighX = (int)(positionX / Constants.TILESIZE);
			i_sleighY = (int)(positionY / Constants.TILESIZE);

			// The facing is worked out between whole tiles; it turns by TurnToFaceAngle with rate
			// 0.06 only when more than 0.05 off.
			float desiredAngle = Helpers.GetVectorAngle(new Vector2(i_sleighX, i_sleighY), new Vector2(tileX, tileY));

			float deltaAngle = Helpers.GetAngleDifference(angle, desiredAngle);

			if (Math.Abs(deltaAngle) > 0.05f)
			{
				angle = Helpers.TurnToFaceAngle(angle, desiredAngle, 0.06f);
			}

			// The gun aims at the cursor tile, not at the unit's own tile.
			mgTileX = tileX;
			mgTileY = tileY;

			UpdateMGTargeting(gameTime, world);

			// Pixel distance from the unit to the cursor tile's corner, compared with
			// FIRINGRADIUS.
			float i_distActual = Helpers.GetDistanceActual((int)(positionX), (int)(positionY), tileX * Constants.TILESIZE, tileY * Constants.TILESIZE);

			if (i_distActual > FIRINGRADIUS)
			{
				targetInCircle = false;
			}
			else
			{
				targetInCircle = true;
			}

			// Tracers keep flying whether or not the unit is moving.
			tracerMgr.Update(gameTime);

			if (sleighState == SleighState.idle)
				return;

			// The unit goes idle on the update after stateTransition reaches 1; its position is
			// last set from that final fraction.
			if (stateTransition >= 1.0f)
			{
				sleighState = Sleigh.SleighState.idle;
				return;
			}

			stateTransition += Helpers.GetDelta(gameTime, finalSpeed);

			positionX = Helpers.Lerp(startPositionX, targetTileX * Constants.TILESIZE, stateTransition);
			positionY = Helpers.Lerp(startPositionY, targetTileY * Constants.TILESIZE, stateTransition);
		}

		/// <summary>
		/// Worked example: a distance of 400 with gameTime 0.016, moveSpeed 20 and timescale 1
		/// gives finalSpeed 400*0.016/20 = 0.32. The gameTime used is the one from the click's
		/// frame.
		/// </summary>
		private void GotoTile(int x, int y, float gameTime, float timescale)
		{
			sleighState = Sleigh.SleighState.moving;
			stateTransition = 0.0f;
			startPositionX = positionX;
			startPositionY = positionY;

			targetTileX = x;
			targetTileY = y;

			float distanceActual = Helpers.GetDistanceActual((int)startPositionX, (int)startPositionY, targetTileX * Constants.TILESIZE, targetTileY * Constants.TILESIZE);
			finalSpeed = distanceActual * gameTime;
			finalSpeed = finalSpeed / moveSpeed;
			finalSpeed /= timescale;
		}

		public void Draw2D()
		{
			santabombManager.Draw2D();

			// The cursor circle is 3 tiles wide on screen; outside the radius it turns orange and
			// partly transparent.
			float artySize = Helpers.GetScreenDistance(3 * Constants.TILESIZE);

			Color artyCol = new Color(255, 255, 255, 255);

			if (!targetInCircle)
			{
				artyCol = new Color(255, 64, 0, (HELILENGTH));
			}

			// The position is shifted back by half the size, so the circle is centred on the
			// mouse.
			Assets.screenManager.drawmanager.Draw(Sprites.menu.hollowCircle40,
				new Vector2(Assets.screenManager.inputmanager.MousePos.X - (artySize / 2.0f), Assets.screenManager.inputmanager.MousePos.Y - (artySize / 2.0f)),
				artyCol, 0.0f, new Vector2(0.0f, 0.0f), new Vector2(artySize, artySize), BlendMode.Add);

			

			DrawRadius();
		}

		/// <summary>
		/// Draws HELIWIDTH (48) points spaced 6.28/48, about 0.131 rad, on a ring of FIRINGRADIUS
		/// around the unit. The start angle follows worldTimer, so the ring slowly turns. Each
		/// point is drawn twice, first as a dark 1.6-scale copy and then as an additive 1.3-scale
		/// copy on top.
		/// </summary>
		private void DrawRadius()
		{
			float radScreen = Helpers.GetScreenDistance(FIRINGRADIUS);
			int divides = HELIWIDTH;
			float pieceOfCakeAngle = 6.28f / divides;
			float startAngle = Constants.worldTimer * -0.1f;

			// Despite its name, mouseCoords holds the unit's own screen position, the centre of
			// the ring.
			Vector2 mouseCoords = Helpers.GetCoordsFromWorld(positionX, positionY, true);

			Color spot = SFML.Graphics.Color.White;

			if (!targetInCircle)
				spot = new SFML.Graphics.Color(255, HELILENGTH, 0);

			for (int i = 0; i < divides; i++)
			{
				Vector2 dist = Helpers.GetAngledVector(radScreen, startAngle);
				float finalAngle = -startAngle + 3.14f;
				Assets.screenManager.drawmanager.Draw(Sprites.radiusPoint,
					mouseCoords + dist,
					Helpers.fadeColor(new Color(0, 0, 0, 192), 1.0f), finalAngle, 1.6f);
				Assets.screenManager.drawmanager.Draw(Sprites.radiusPoint,
					mouseCoords + dist,
					 Helpers.fadeColor(spot, 1.0f), finalAngle, 1.3f, SFML.Graphics.BlendMode.Add);
				startAngle += pieceOfCakeAngle;
			}
		}

		public void DrawLine()
		{
			// Vertical line from the unit's altitude down to ground level.
			Assets.screenManager.drawmanager.DrawLine(positionX, positionY, positionZ, positionX, positionY, 0.0f,
				Constants.HELICOLOR, Constants.HELICOLOR);
		}

		public void DrawTracers()
		{
			tracerMgr.Draw();
		}

		public void Draw3D()
		{
			Assets.screenManager.drawmanager.DrawPoly(positionX, positionY, positionZ, 20.16f, 0, HELILENGTH, HELIWIDTH, angle, Sprites.helicopter.hull, Cardinal.north, Color.White);
			// The rotor is drawn one unit above the hull and turned by rotorAngle, not by the hull
			// angle.
			Assets.screenManager.drawmanager.DrawPoly(positionX, positionY, positionZ + 1.0f, 0, 0, ROTORSIZE, ROTORSIZE, rotorAngle, Sprites.helicopter.rotor, Cardinal.north, Color.White);
		}
	}
}
