/*
 * Moves an enemy whose speed pulses in a repeating cycle: it rises linearly from MinSpeed to
 * MaxSpeed over TimeToAccelerate, then falls back over TimeToDecelerate, and the timer wraps after
 * both phases.
 */
using Microsoft.Xna.Framework;
using SyrovioSetupInfo;

namespace Logic.Enemies
{
    public class JellyfishEnemy : BasicEnemy
    {
        private float timer = 0.0f;

        public JellyfishEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
            // TimeToAccelerate may be zero because the branch that divides by it is then never
            // taken; TimeToDecelerate is divided by on every other frame.
            System.Diagnostics.Debug.Assert(TimeToAccelerate >= 0.0f && TimeToDecelerate > 0.0f,
                "Both times should be positive and at least the decelartion > 0");
        }

        #region Setup Parameters

        public float MinSpeed
        {
            get { return setupInfo.JellyfishMinSpeed; }
        }

        public float MaxSpeed
        {
            get { return setupInfo.JellyfishMaxSpeed; }
        }

        public float TimeToAccelerate
        {
            get { return setupInfo.JellyfishTimeToAccelerate; }
        }

        public float TimeToDecelerate
        {
            get { return setupInfo.JellyfishTimeToDecelerate; }
        }
        #endregion

        public override void Reset(Vector2 pos, Vector2 dir)
        {
            base.Reset(pos, dir);
            timer = 0.0f;
        }

        public override void Update(float deltaTime)
        {
            // Update Speed value.
            if (timer < TimeToAccelerate)
            {
                float f = timer/TimeToAccelerate;
                speed = (1.0f - f)*MinSpeed + f*MaxSpeed;
            }
            else
            {
                float f = (timer - TimeToAccelerate)/TimeToDecelerate;
                speed = (1.0f - f)*MaxSpeed + f*MinSpeed;

            }

            // Update timer
            timer += deltaTime;
            // Subtracting the period instead of zeroing keeps the overshoot, so the cycle does not
            // drift.
            if (timer > TimeToAccelerate + TimeToDecelerate)
                timer -= TimeToAccelerate + TimeToDecelerate;
            base.Update(deltaTime);
        }

    }
}
