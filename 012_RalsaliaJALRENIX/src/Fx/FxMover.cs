/*
 * Moves another effect in a straight line from its position at construction to a target over a
 * given duration, timed from the first Update. Once that time passes, it sets the target exactly
 * and stops listening to draw.
 */
using System.Linq;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
	/// <summary>
	/// Moves a FX from it's current position to a target position during a specified time.
	/// </summary>
	class FxMover : BaseFx
	{
		long _last_t = -1;
		long _starttime = -1;
		int _duration = 0;
		OpenTK.Vector3 _targetpos;
		OpenTK.Vector3 _startpos;
		BaseFx _fx;

		public FxMover(DemoContext context, BaseFx fx, OpenTK.Vector3 targetpos, int duration)
			: base(context)
		{
			_fx = fx;
			_startpos = fx.position;
			_targetpos = targetpos;
			_duration = duration;
		}

		public override void Trigger(string eventname)
		{
		}

		public override void Update(long t)
		{
			if (_last_t < 0)
			{
				_last_t = t;
				_starttime = t;
			}

			// For example, with start 500 and duration 1000, the effect is a quarter of the way at
			// t = 750 and sits at the target after t = 1500.
			if (t > _duration + _starttime)
			{
				_fx.position = _targetpos;
				StopListen("draw");
			}
			else
			{
				_fx.position = new OpenTK.Vector3()
				{
					X = _startpos.X + (_targetpos.X - _startpos.X) / _duration * (t - _starttime),
					Y = _startpos.Y + (_targetpos.Y - _startpos.Y) / _duration * (t - _starttime),
					Z = _startpos.Z + (_targetpos.Z - _startpos.Z) / _duration * (t - _starttime)
				};
			}

		}
	}
}
