/*
 * One reusable particle that moves in a straight line from a start point to an end point over its
 * lifetime, blending colour and size along the way and spinning at a fixed rate. Activate loads
 * new start and end values, and Update moves a 0-to-1 life value forward and derives every other
 * value from it. The particle turns itself off when its life ends, and while it is off Update and
 * Draw do nothing, so the same object can be activated again.
 */
using SFML.Audio;
using SFML.Graphics;
using SFML.Window;

namespace TalnoNo
{
	internal class Particle
	{
		private SpriteData image;

		private float lifeMax;

		private float lifeTransition;

		private Color color;

		private Color startColor;

		private Color endColor;

		private int startSize;

		private int endSize;

		private int size;

		private float rotation;

		private float rotateSpeed;

		private float positionX;

		private float positionY;

		private float positionZ;

		private float originPositionX;

		private float originPositionY;

		private float originPositionZ;

		private float targetPositionX;

		private float targetPositionY;

		private float targetPositionZ;

		private bool isActive;

		public bool isactive
		{
			get
			{
				return isActive;
			}
		}

		/// <summary>
		/// Overwrites all state, so an active particle can be restarted without calling Reset
		/// first. The current values start equal to the start values.
		/// </summary>
		public void Activate(SpriteData img, float lifetime, Color startcolor, Color endcolor, int startsize, int endsize, float rot, float rotatespeed, float startX, float startY, float startZ, float endX, float endY, float endZ)
		{
			isActive = true;
			lifeTransition = 0f;
			image = img;
			lifeMax = lifetime;
			startColor = startcolor;
			endColor = endcolor;
			color = startcolor;
			startSize = startsize;
			endSize = endsize;
			size = startsize;
			rotation = rot;
			rotateSpeed = rotatespeed;
			positionX = startX;
			positionY = startY;
			positionZ = startZ;
			originPositionX = startX;
			originPositionY = startY;
			originPositionZ = startZ;
			targetPositionX = endX;
			targetPositionY = endY;
			targetPositionZ = endZ;
		}

		public void Reset()
		{
			isActive = false;
		}

		public void Update(float elapsedTime)
		{
			if (isActive)
			{
				// Life moves from 0 to 1 over lifeMax and is clamped, so a long frame ends the
				// particle exactly at its end values.
				lifeTransition = Helpers.Clamp(lifeTransition + Helpers.GetDelta(elapsedTime, lifeMax));
				color = Helpers.Lerp(startColor, endColor, lifeTransition);
				// Size is truncated to an int: going from 10 to 4 at halfway gives 7.
				size = (int)Helpers.Lerp(startSize, endSize, lifeTransition);
				// Rotation is not tied to the life value; it keeps adding rotateSpeed per unit of
				// elapsed time from its starting angle.
				rotation += rotateSpeed * elapsedTime;
				positionX = Helpers.Lerp(originPositionX, targetPositionX, lifeTransition);
				positionY = Helpers.Lerp(originPositionY, targetPositionY, lifeTransition);
				positionZ = Helpers.Lerp(originPositionZ, targetPositionZ, lifeTransition);
				// The particle is turned off in the same update that reaches its end values, so it
				// is never drawn at its final state.
				if (lifeTransition >= 1f)
				{
					isActive = false;
				}
			}
		}

		/// <summary>
		/// Draws a square polygon, size by size, at the 3D position, using the fixed north
		/// direction and the current colour.
		/// </summary>
		public void Draw()
		{
			if (isActive)
			{
				Assets.screenManager.drawmanager.DrawPoly(positionX, positionY, positionZ, 0f, 0f, size, size, rotation, image, Cardinal.north, color);
			}
		}
	}
}
