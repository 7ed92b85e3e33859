/*
 * Extends Person with a zombie that survives several hits, growls on a timer that also damages
 * occupied tiles around it, and leaves ringed footsteps. SetStats sets its health from the
 * player's kraken upgrade level. Kill spends one health per call and marks it dead only when
 * health runs out. Draw3D flashes it toward white, faster as health drops.
 */
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// A zombie that is significantly more dangerous than normal zombies
    /// </summary>
    public class SuperZombie : Person
    {
        /// <summary>
        /// The constructor sets health to 3; SetStats replaces it with a value from 1 to 3.
        /// </summary>
        int maxHealth;
        int health;
        /// <summary>
        /// Both timers start at 0, so the first Update growls, damages buildings and plays a
        /// footstep at once.
        /// </summary>
        float growlTimer;
        float footstepTimer;

        public SuperZombie(int x, int y)
            : base(x, y)
        {
            this.maxHealth = 3; // superzombie health
            this.health = maxHealth;
        }

        public override void SetStats(Player player)
        {
            // Higher upgrade levels make it weaker: level 0 gives 3 health, level 1 gives 2, and
            // level 2 or more gives 1.
            int kraken_lvl = player.UpgradeArray(UpgradeType.krakenLevel);
            if (kraken_lvl >= 2)
            {
                maxHealth = 1;
            }
            else if (kraken_lvl >= 1)
            {
                maxHealth = 2;
            }
            else
            {
                maxHealth = 3;
            }

            health = maxHealth;
        }

        public override void Update(float elapsedTime, World world)
        {
            if (IsDead == false)
            {
                // growl timer
                growlTimer -= elapsedTime;
                if (growlTimer <= 0.0f)
                {
                    growlTimer = Helpers.RandFloat(7.0f, 10.0f);
                    Assets.screenManager.audiomanager.PlaySound("superzombie");
                    // Building damage is tied to the growl, which repeats every 7 to 10 units of
                    // elapsed time.
                    DoBuildingDamage(world);
                }

                // footstep timer
                footstepTimer -= elapsedTime;
                if (footstepTimer <= 0.0f)
                {
                    footstepTimer = Helpers.RandFloat(0.8f, 1.0f);
                    Assets.screenManager.audiomanager.PlaySound("footstep", Helpers.RandFloat(0.9f, 1.1f));
                    Assets.screenManager.particlemanager.DoSuperzombieRing(Position.X, Position.Y, 5.0f);
                }
            }
            // The base update runs whether or not it is dead.
            base.Update(elapsedTime, world);
        }

        private void DoBuildingDamage(World world)
        {
            List<Point> directions = new List<Point>();
            // Only cross offsets that point at in-bounds tiles that are not free are kept, so
            // Detonate is aimed only at occupied neighbours.
            for (int i = 0; i < Helpers.Get3x3Cross.Length; i++)
            {
                Point checkPoint = new Point(TilePosition.X, TilePosition.Y) + Helpers.Get3x3Cross[i];
                if (checkPoint.X < 0 || checkPoint.X > world.Width - 1 || checkPoint.Y < 0 || checkPoint.Y > world.Height - 1)
                {
                    continue;
                }
                if (world.PositionIsFree(checkPoint) == true)
                {
                    continue;
                }
                directions.Add(Helpers.Get3x3Cross[i]);
            }
            world.Detonate(TilePosition.X, TilePosition.Y, directions.ToArray(), 500); // apply damage to seiged buildings around
        }

        /// <summary>
        /// Empty override, so bullet hits do nothing here; only Kill spends health.
        /// </summary>
        public override void HitByBullet(World world)
        {
        }

        public override void Kill(World world, bool showBlood)
        {
            if (IsDead == true)
            {
                return;
            }

            // With 3 health, the first two Kill calls spray blood and growl, and the third plays
            // the death sounds and marks it dead.
            health--;
            if (health > 0)
            {
                for (int i = 0; i < 8; i++)
                {
                    float x = Helpers.RandFloat(-12.0f, 12.0f);
                    float y = Helpers.RandFloat(-12.0f, 12.0f);
                    world.animmanager.AddBloodAnim(Position.X + x, Position.Y + y, Constants.SUPERZOMBIEHEIGHT + 4, Constants.ZOMBIEBLOODSPURTCOLOR);
                }
                Assets.screenManager.audiomanager.PlaySound("superzombie", 2.0f);
                return;
            }
            Assets.screenManager.audiomanager.PlaySound("superzombie", 0.7f);
            Assets.screenManager.audiomanager.PlaySound("gore");
            personType = PersonType.dead;
            Assets.screenManager.particlemanager.DoSuperzombieDeath(Position.X, Position.Y);
        }

        public override void Draw3D(float elapsedTime)
        {
            if (IsDead == true)
                return;
            Color drawColor;
            if (health >= maxHealth)
            {
                drawColor = Constants.ZOMBIECOLOR;
            }
            else
            {
                // The pulse rate rises as health falls: at 2 of 3 health it is Lerp(24, 2, 0.667),
                // about 9.3, and at 1 of 3 about 16.7.
                float healthpercentage = (float)health / (float)maxHealth;
                float pulserate = Helpers.Lerp(24.0f, 2.0f, healthpercentage);
                drawColor = Helpers.Lerp(Constants.ZOMBIECOLOR, Color.White, 0.5f + Helpers.Pulse(0.49f, pulserate));
            }
            Assets.screenManager.drawmanager.DrawPerson(Constants.SUPERZOMBIEWIDTH, Position.X, Position.Y, 1.0f, Constants.SUPERZOMBIEHEIGHT, drawColor.R, drawColor.G, drawColor.B);
        }
    }
}
