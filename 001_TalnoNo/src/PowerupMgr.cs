/*
 * Lets the player call in a line of delayed bombs through a two-click placement. The first right
 * click stores an anchor tile, and only when the ZombieZoo bomb count is positive. While anchored,
 * five points are laid out every four tiles from the anchor toward the cursor tile, and markers
 * are drawn on them. A second right click spends one bomb and arms a pooled SantaBomb at each
 * point with a staggered delay. A middle click drops the anchor. Each armed bomb counts up in
 * Update and then explodes, adding its kills to the ZombieZoo counters.
 */
using SFML.Graphics;
using Tao.OpenGl;

namespace TalnoNo
{
	/// <summary>
	/// Reusable pooled bomb; active marks the slot as taken, so SantaBombManager.FindIndex skips it
	/// until it has exploded.
	/// </summary>
	class SantaBomb
	{
		public bool active;
		private int posX;
		private int posY;
		private float maxTime;
		private float timer;

		public SantaBomb()
		{
			
		}

		/// <summary>
		/// A tile outside the map returns without setting active, so that point of the line gets no
		/// bomb and the slot stays free for reuse.
		/// </summary>
		public void Activate(int tileX, int tileY, float time, CityScape world)
		{
			if (tileX < 0 || tileX >= world.gameworld.Width ||
				tileY < 0 || tileY >= world.gameworld.Height)
			{
				return;
			}
			active = true;
			posX = tileX;
			posY = tileY;
			maxTime = time;
			timer = 0.0f;
		}

		public void Update(float gameTime, CityScape world)
		{
			if (!active)
				return;

			// The timer climbs toward 1.0 at a pace set by maxTime through Helpers.GetDelta; the
			// bomb goes off on the first update where it reaches 1.
			timer += Helpers.GetDelta(gameTime, maxTime);

			if (timer < 1.0f)
				return;

			// Cleared before the effects run, so the slot is free again within the same frame.
			active = false;

			// Explosion height is 5 on open ground; a negative BuildingTiles entry means no
			// building, otherwise it is building height plus 5, e.g. a building of height 30 gives
			// 35.
			int bombHeight = 5;

			int buildingIndex = world.gameworld.BuildingTiles[posX, posY];

			if (buildingIndex >= 0)
				bombHeight = world.gameworld.Buildings[buildingIndex].Height + 5;

			TalnoNo.Assets.screenManager.particlemanager.DoBombExplosion(
				posX * Constants.TILESIZE, posY * Constants.TILESIZE, bombHeight);

			TalnoNo.Assets.screenManager.audiomanager.PlaySound("explosion");

			// The count returned by Detonate is added to both the total and the bomb-only kill
			// counters below.
			int personKilledCount = world.gameworld.Detonate(posX, posY, Helpers.Get5x5Footprint, 15);

			world.gameworld.decalmanager.AddCrater(posX, posY);

			(world as ZombieZoo).killcount += personKilledCount;
			(world as ZombieZoo).killcount_Bomb += personKilledCount;
		}
	}

	public class SantaBombManager
	{
		private int anchorX;
		private int anchorY;
		private bool hasPlacedAnchor = false;
		/// <summary>
		/// Holds the five points in world pixels (tile times TILESIZE), starting as (-1,-1) until
		/// an anchor is placed.
		/// </summary>
		private Point[] bombPoints;
		private SantaBomb[] santaBombs;

		public SantaBombManager()
		{
			bombPoints = new Point[5];

			for (int i = 0; i < bombPoints.Length; i++)
			{
				bombPoints[i] = new Point(-1, -1);
			}

			// Fixed pool of 64 bombs, so several confirmed lines can be ticking at once.
			santaBombs = new SantaBomb[64];

			for (int i = 0; i < santaBombs.Length; i++)
			{
				santaBombs[i] = new SantaBomb();
			}
		}

		public void Update(float gameTime, InputManager inputManager, int tileX, int tileY, CityScape city)
		{
			for (int i = 0; i < santaBombs.Length; i++)
			{
				santaBombs[i].Update(gameTime, city);
			}

			if (inputManager.MouseMiddleClick)
			{
				if (hasPlacedAnchor)
				{
					hasPlacedAnchor = false;

					Assets.screenManager.audiomanager.PlaySound("minedelete");
				}
			}

			if (!hasPlacedAnchor)
			{
				if (inputManager.MouseRightClick)
				{
					// Anchoring only needs a positive bombCount; the bomb is not spent until the
					// second click confirms.
					if ((city as ZombieZoo).bombCount > 0)
					{
						hasPlacedAnchor = true;
						anchorX = tileX;
						anchorY = tileY;
					}
				}
			}
			else
			{
				// Recomputed every frame while anchored, so the line swings to follow the cursor.
				float angle = Helpers.GetVectorAngle(new Vector2(anchorX, anchorY), new Vector2(tileX, tileY));
				
				bombPoints[0].X = anchorX * Constants.TILESIZE;
				bombPoints[0].Y = anchorY * Constants.TILESIZE;

				for (int i = 1; i < bombPoints.Length; i++)
				{
					// Point i lies i*4 tiles from the anchor, so points 1 to 4 sit 4, 8, 12 and 16
					// tiles out along the angle.
					Vector2 dist = Helpers.GetAngledVector(i * Constants.TILESIZE * 4, angle);
					bombPoints[i].X = (int)(bombPoints[0].X + dist.X);
					bombPoints[i].Y = (int)(bombPoints[0].Y + dist.Y);
				}

				if (inputManager.MouseRightClick)
				{
					hasPlacedAnchor = false;

					(city as ZombieZoo).bombCount--;

					Assets.screenManager.audiomanager.PlaySound("artyradio");

					for (int i = 0; i < bombPoints.Length; i++)
					{
						// If all 64 slots are busy the method returns and the later points of the
						// line get no bomb.
						int index = FindIndex();

						if (index < 0)
							return;

						// Pixel points are turned back into tiles by integer division; the delays
						// come out as 0, 0.2, 0.4, 0.6 and 0.8.
						santaBombs[index].Activate(bombPoints[i].X / Constants.TILESIZE,
							bombPoints[i].Y / Constants.TILESIZE, i * 0.2f, city);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first inactive slot, or -1 when all 64 are in use.
		/// </summary>
		private int FindIndex()
		{
			for (int i = 0; i < santaBombs.Length; i++)
			{
				if (santaBombs[i].active)
					continue;

				return i;
			}

			return -1;
		}

		public void Draw2D()
		{
			if (!hasPlacedAnchor)
				return;

			Color col = new Color(255, 160, 0);

			for (int i = 0; i < bombPoints.Length; i++)
			{
				Vector2 coords = Helpers.GetCoordsFromWorld(bombPoints[i].X, bombPoints[i].Y, true);

				Assets.screenManager.drawmanager.Draw
					(Sprites.menu.dottedCircle32, coords, col, 0.0f, 1.4f + Helpers.Pulse(0.2f, 8.0f), BlendMode.Add);
			}
		}
	}
}
