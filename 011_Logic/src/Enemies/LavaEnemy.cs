/*
 * Turns a wall enemy into a hazard that kills any player overlapping its area while that player is
 * creating a thread; this override does nothing to other players. Neither Update nor DebugRender
 * calls its base version, and DebugRender outlines the rectangle in red.
 */
using Microsoft.Xna.Framework;
using Shared.Graphics;
using SyrovioSetupInfo;

namespace Logic.Enemies
{
    public class LavaEnemy : WallEnemy
    {
        public LavaEnemy(EnemiesManager manager, EnemyInstance instanceInfo)
            : base(manager, instanceInfo)
        {
        }

        
        public override EnemyType Type
        {
            get { return EnemyType.Lava; }
        }

        public override void Update(float deltaTime)
        {
            if (Dead)
                return;

            // Players are not filtered by state, so every player is tested for overlap against the
            // area on each frame.
            for (int i = 0; i < Canvas.PlayerManager.NumPlayers; i++)
            {
                Player p = Canvas.PlayerManager.GetPlayer(i);
                Vector2 insideDir;
                if (IsCircleOverlapping(p.ActorPos, p.CollisionCircleRadius, out insideDir))
                {
                    if (p.CreatingThread)
                        p.KillPlayer(Player.KillReason.EnemyHitPlayer, p.Pos, this);
                }
            }
        }

        public override void DebugRender()
        {
            if (Dead)
                return;

            DrawHelper drawer = manager.Drawer;
            // Corners are joined in order top-left, top-right, bottom-right, bottom-left, and the
            // last line closes the outline.
            drawer.DrawLine(new Vector3(Left, Top, 0.0f), new Vector3(Right, Top, 0.0f), Color.Red);
            drawer.DrawLine(new Vector3(Right, Top, 0.0f), new Vector3(Right, Bottom, 0.0f), Color.Red);
            drawer.DrawLine(new Vector3(Right, Bottom, 0.0f), new Vector3(Left, Bottom, 0.0f), Color.Red);
            drawer.DrawLine(new Vector3(Left, Bottom, 0.0f), new Vector3(Left, Top, 0.0f), Color.Red);

        }

    }
}
