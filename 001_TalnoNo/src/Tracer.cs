/*
 * Draws one tracer streak that runs from a start point to an end point. Activate resets progress
 * and picks a random streak length and speed. Update advances stateTransition and deactivates the
 * tracer on the update after it reaches 1. Draw lerps both ends of the segment from the same
 * progress, offset by length. For example, at progress 0.5 with length 0.2 it spans 50% to 70% of
 * the path.
 */
using SFML.Graphics;

namespace TalnoNo
{
	class Tracer
	{
		float stateTransition;
		private float startX;
		private float startY;
		private float startZ;
		private float endX;
		private float endY;
		private float endZ;
		float positionX;
		float positionY;
		float positionZ;
		private float length;
		float speed;
		bool active = false;

		public Tracer()
		{
		}

		public bool IsActive
		{
			get{return active;}
		}

		public void Update(float gameTime)
		{
			if (!active)
				return;

			if (stateTransition >= 1.0f)
			{
				active = false;
				return;
			}


			stateTransition += Helpers.GetDelta(gameTime, speed);
		}

		public void Activate(float x, float y, float z, float x2, float y2, float z2)
		{
			stateTransition = 0.0f;
			active = true;
			startX = x;
			startY = y;
			startZ = z;
			endX = x2;
			endY = y2;
			endZ = z2;
			positionX = x;
			positionY = y;
			positionZ = z;
			// Length is a fraction of the path; speed is the rate handed to Helpers.GetDelta, so
			// each tracer flies differently.
			length = Helpers.RandFloat(0.1f, 0.3f);
			speed = Helpers.RandFloat(0.1f, 0.5f);
		}

		public void Draw()
		{
			if (!active)
				return;

			float startLerpedX = Helpers.Lerp(startX, endX, stateTransition);
			float startLerpedY = Helpers.Lerp(startY, endY, stateTransition);
			float startLerpedZ = Helpers.Lerp(startZ, endZ, stateTransition);

			// The front end runs ahead by length; near the end of a flight this fraction goes past
			// 1.
			float endLerpedX = Helpers.Lerp(startX, endX, stateTransition + length);
			float endLerpedY = Helpers.Lerp(startY, endY, stateTransition + length);
			float endLerpedZ = Helpers.Lerp(startZ, endZ, stateTransition + length);

			Assets.screenManager.drawmanager.DrawLine(
				startLerpedX, startLerpedY, startLerpedZ,
				endLerpedX, endLerpedY, endLerpedZ,
				SFML.Graphics.Color.White, SFML.Graphics.Color.White);
		}
	}
}
