/*
 * Keeps a pool of 32 tracers. Fire reuses the first inactive one and silently drops the shot when
 * all are busy. Update and Draw go over every slot, and inactive tracers return at once.
 */
namespace TalnoNo
{
	class TracerMgr
	{
		Tracer[] tracers;

		public TracerMgr()
		{
			tracers = new Tracer[32];

			for (int i = 0; i < tracers.Length; i++)
			{
				tracers[i] = new Tracer();
			}
		}

		public void Fire(float startX, float startY, float startZ, float endX, float endY, float endZ)
		{
			int index = FindTracer();

			if (index < 0)
				return;

			tracers[index].Activate(startX, startY, startZ, endX, endY, endZ);
		}

		private int FindTracer()
		{
			for (int i = 0; i < tracers.Length; i++)
			{
				if (tracers[i].IsActive)
					continue;

				return i;
			}

			return -1;
		}

		public void Update(float gameTime)
		{
			for (int i = 0; i < tracers.Length; i++)
			{
				tracers[i].Update(gameTime);
			}
		}

		public void Draw()
		{
			for (int i = 0; i < tracers.Length; i++)
			{
				tracers[i].Draw();
			}
		}
	}
}
