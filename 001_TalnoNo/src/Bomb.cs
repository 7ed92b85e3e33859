/*
 * A single placed artillery strike, kept in a pool by BombManager. PlaceBomb arms it at a tile
 * with a fuse time and a list of impact points. Update fills the fuse using gameTime; the glow and
 * pop-in visuals use elapsedTime. When the fuse is full, the bomb switches to barraging and calls
 * bombManager.BombDetonated. From then on it strikes impact points one at a time, one
 * GAME_BARRAGEGAP apart, until Detonate reports none are left. It then returns itself to the ready
 * pool. Draw shows the clock-style marker only while the fuse is ticking.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    class Bomb
    {
        public enum BombState
        {
            ready,
            tickingDown,
            barraging
        }
        
        /// <summary>
        /// bombState and isActive change together. PlaceBomb sets tickingDown/active, and both
        /// Reset and the end of the barrage set ready/inactive.
        /// </summary>
        BombState bombState;
        bool isActive;
        int damage;
        int tileX;
        int tileY;
        
        float timerAmount;
        /// <summary>
        /// This field does two jobs: it tracks fuse progress while tickingDown, then progress
        /// toward the next impact while barraging.
        /// </summary>
        float timeTransition;
        float activateTransition = 0f;
        float glowTransition;
        
        /// <summary>
        /// barrageIndex is advanced by Detonate and compared to barrageMax, which is the length of
        /// impactPoints.
        /// </summary>
        int barrageMax = 0;
        int barrageIndex = 0;
        Point[] impactPoints;
        
        /// <summary>
        /// Raised once per impact with the number of zombies that impact killed.
        /// </summary>
        private event EventHandler<GenericArgs> onZombiesKilled;
        
        public Bomb(EventHandler<GenericArgs> killEvent)
        {
            damage = 15;
            onZombiesKilled = killEvent;
        }
        
        public BombState bombstate
        {
            get { return bombState; }
        }
        
        public bool IsActive
        {
            get { return isActive; }
        }
        
        public bool isReady
        {
            get { return bombState == BombState.ready; }
        }
        
        public float TimerAmount
        {
            get { return timerAmount; }
        }
        
        public float TimeTransition
        {
            get { return timeTransition; }
        }
        
        public int TileX
        {
            get { return tileX; }
        }
        
        public int TileY
        {
            get { return tileY; }
        }
        
        /// <summary>
        /// This only clears the state flags. Timers and barrage indices are reset by PlaceBomb when
        /// the bomb is reused.
        /// </summary>
        public void Reset()
        {
            bombState = BombState.ready;
            isActive = false;
        }
        
        /// <summary>
        /// points must not be null. Its length decides how many impacts can happen. BombManager
        /// passes one more point than the barrage size.
        /// </summary>
        public void PlaceBomb(int x, int y, float time, Point[] points)
        {
            bombState = BombState.tickingDown;
            isActive = true;
            tileX = x;
            tileY = y;
            timeTransition = 0f;
            activateTransition = 0f;
            timerAmount = time;
            
            barrageIndex = 0;
            barrageMax = points.Length;
            impactPoints = points;
        }
        
        public bool Update(float elapsedTime, float gameTime, World world, BombManager bombManager)
        {

            if(!isActive)
            {
                return false;
            }
            
            // The glow cycles, snapping back to 0 each time it reaches 1, to pulse the marker.
            glowTransition = Helpers.Clamp(glowTransition + Helpers.GetDelta(elapsedTime, 0.75f));

            if(glowTransition >= 1f)
            {
                glowTransition = 0f;
            }
            
            if(activateTransition < 1f)
            {
                activateTransition = Helpers.Clamp(activateTransition + Helpers.GetDelta(elapsedTime, 0.4f), 0f, 1f);
            }
            
            if(bombState == BombState.tickingDown)
            {
                timeTransition = Helpers.Clamp(timeTransition + Helpers.GetDelta(gameTime, timerAmount), 0f, 1f);
                
                // When the fuse fills, the bomb starts barraging and the manager is told, so the
                // cannon can re-aim at another bomb.
                if(timeTransition >= 1f)
                {
                    bombState = BombState.barraging;
                    bombManager.BombDetonated();
                }
                
                // A bomb that was ticking down returns here, so barrage handling starts on the
                // next update.
                return true;
            }
            
            if(bombstate == BombState.barraging)
            {
                // timeTransition is still 1 from the fuse, so the first impact lands on the next
                // update. Later impacts come one GAME_BARRAGEGAP apart.
                timeTransition = Helpers.Clamp(timeTransition + Helpers.GetDelta(gameTime, Constants.GAME_BARRAGEGAP));
                
                if(timeTransition >= 1f)
                {
                    timeTransition = 0f;
                    
                    // Once Detonate finds no points left, the bomb becomes ready and
                    // findAvailableBomb can hand it out again.
                    if(!Detonate(world, impactPoints[barrageIndex].X, impactPoints[barrageIndex].Y))
                    {
                        isActive = false;
                        bombState = BombState.ready;
                    }
                }
                
                return true;
            }

            return true;
        }

        /// <summary>
        /// barrageIndex is raised before the range check, so the last impact point never strikes;
        /// with N points only points 0..N-2 hit (BombManager makes one point more for that).
        /// </summary>
        bool Detonate(World world, int x, int y)
        {
            barrageIndex++;
            if(barrageIndex >= barrageMax)
            {
                return false;
            }
            
            float height = 10f;
            
            // Out-of-range impact tiles are moved onto the map edge. For example, x = -2 strikes
            // column 0 and x = Width + 1 strikes Width − 1.
            if(x < 0)
            {
                x = 0;
            }
            if(x > world.Width-1)
            {
                x = world.Width-1;
            }
            
            if(y < 0)
            {
                y = 0;
            }
            if(y > world.Height-1)
            {
                y = world.Height-1;
            }
            
            int bldIndex = world.BuildingTiles[x,y];
            
            // A tile with a building index of 0 or more raises the explosion to that building's
            // height plus 5. Otherwise it stays at 10.
            if(bldIndex >= 0)
            {
                height = world.Buildings[bldIndex].Height + 5;
            }
            
            Assets.screenManager.particlemanager.DoBombExplosion(x * Constants.TILESIZE, y * Constants.TILESIZE, height);
            Assets.screenManager.audiomanager.PlaySound("explosion");
            // World.Detonate applies damage over a 5x5 footprint around the tile and returns the
            // kill count that is sent with the event.
            int zeds = world.Detonate(x, y, Helpers.Get5x5Footprint, damage);
            world.decalmanager.AddCrater(x, y);

            GenericArgs e = new GenericArgs();
            e.int01 = zeds;
            
            if(onZombiesKilled != null)
            {
                onZombiesKilled(null, e);
            }
            
            return true;
        }
        
        public void Draw()
        {
            if(!isActive)
            {
                return;
            }
            
            // Nothing is drawn while barraging; the impacts are shown by the explosion particles.
            if(bombState != BombState.tickingDown)
            {
                return;
            }
            
            float worldX = tileX * Constants.TILESIZE;
            float worldY = tileY * Constants.TILESIZE;
            
            Vector2 pos = Helpers.GetCoordsFromWorld(worldX, worldY);
            
            float donutSize = Helpers.Lerp(1.8f, 4f, glowTransition);
            Color donutColor = Helpers.Lerp(Constants.BOMBCOLOR, Helpers.fadeColor(Constants.BOMBCOLOR), glowTransition);
            
            Assets.screenManager.drawmanager.Draw(Sprites.particles.lightdonut64, pos, donutColor, 0f, donutSize, BlendMode.Add);
            
            float circleInSize = Helpers.PopLerp(0f, 1.5f, 1.3f, activateTransition);
            
            // A half-transparent dark disc, 0.6 larger than the cursor circle, is drawn under it.
            Assets.screenManager.drawmanager.Draw(Sprites.particles.lightdonut64, pos, new Color(0, 0, 0, 128), 0f, circleInSize + 0.6f);
            Assets.screenManager.drawmanager.Draw(Sprites.bomb.cursorCircle, pos, new Color(255, 170, 0), Constants.worldTimer * -1f, circleInSize);

            // The hand sweeps a full circle as the fuse fills, starting at -90°. At a
            // timeTransition of 0.5 it points to +90°.
            float handAngle = (-90f * Constants.DEG2RAD) + Helpers.Lerp(0f, 360f * Constants.DEG2RAD, timeTransition);
            float handOffset = Helpers.PopLerp(1f, 50f, 40f, activateTransition);
            Vector2 handPos = pos + Helpers.GetAngledVector(handOffset, handAngle);
            
            float pulseSize = 3f + Helpers.Pulse(1.5f, 8f);
            Assets.screenManager.drawmanager.Draw(Sprites.particles.glow16, handPos, new Color(255, 170, 0), 0f, pulseSize);
            Assets.screenManager.drawmanager.Draw(Sprites.line, handPos, Constants.BOMBCOLOR, -handAngle, 2f, SFML.Graphics.BlendMode.Add);
        }
    }
}
