using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SyrovioSetupInfo;

namespace Logic.Enemies
{
    /// <summary>
    /// An area that slows down players and/or enemies, by the factor given
    /// in the setup file.
    /// </summary>
    public class SlowDownAreaEnemy : WallEnemy
    {
        public SlowDownAreaEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
        }

        #region Trivial Accessors
        public override EnemyType Type { get { return EnemyType.SlowDownArea; } }

        /// <summary>
        /// Read from setup each time, so these always match the current setup values.
        /// </summary>
        public float SlowDownFactor { get { return setupInfo.SlowDownAreaFactor; } }
        public bool SlowDownPlayers { get { return setupInfo.SlowDownPlayers; } }
        public bool SlowDownEnemies { get { return setupInfo.SlowDownEnemies; } }
        #endregion

        #region Overrides

        /// <summary>
        /// We don't do anything, this area never updates.
        /// </summary>
        public override void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Draws the outline of the area.
        /// </summary>
        public override void DebugRender()
        {
            // A dead area is not outlined.
            if (Dead)
                return;

            var drawer = manager.Drawer;
            drawer.DrawLine(new Vector3(Left, Top, 0), new Vector3(Right, Top, 0), Color.LightBlue);
            drawer.DrawLine(new Vector3(Right, Top, 0), new Vector3(Right, Bottom, 0), Color.LightBlue);
            drawer.DrawLine(new Vector3(Right, Bottom, 0), new Vector3(Left, Bottom, 0), Color.LightBlue);
            drawer.DrawLine(new Vector3(Left, Bottom, 0), new Vector3(Left, Top, 0), Color.LightBlue);
        }
        #endregion
    }
}
