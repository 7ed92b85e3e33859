/*
 * Drives the artillery piece that visually fires at placed bombs. BombManager calls
 * ShouldUpdateAimData when a bomb is placed or detonates. The next Update then picks the active
 * bomb furthest along its timer. It turns toward that bomb over the bomb's remaining time and
 * fires FIREDELAY before that time runs out. The think and adjusted-think transitions share that
 * timeline and move the state from aiming to spent. A separate reloadTransition follows
 * BombManager's reload flag and tints and grows the beacon lights at the building corners.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    class BombCannon
    {
        enum CannonState
        {
            ready,
            aiming,
            spent
        }

        const float FIREDELAY = 0.3f;
        
        CannonState cannonState;
        
        /// <summary>
        /// thinkTime is the time left until the target bomb's fuse runs out. adjustedThinkTime is
        /// the same minus FIREDELAY, so the turn finishes and the shot fires before the aim period
        /// ends.
        /// </summary>
        float thinkTime;
        /// <summary>
        /// Both start at 1 so the first aim request is not blocked by the busy check in
        /// UpdateAimData.
        /// </summary>
        float thinkTransition = 1f;
        
        float adjustedThinkTime;
        float adjustedThinkTransition = 1f;
        
        float startAngle;
        float targetAngle;
        float currentAngle;
        float feetAngleOffset;
        float positionX;
        float positionY;
        float positionZ;
        
        bool shouldUpdateAim = false;
        bool hasFired = false;
        
        /// <summary>
        /// Stays null until SetBuilding runs. DrawBeacons skips drawing until then.
        /// </summary>
        Point[] beaconPositions;
        
        float reloadTransition;
        
        
        public BombCannon()
        {

        }
        
        public void SetPosition(float x, float y, float z)
        {
            positionX = x;
            positionY = y;
            positionZ = z;
        }
        
        /// <summary>
        /// Uses positionX and positionY, so SetPosition must be called first.
        /// </summary>
        public void SetBuilding(int width, int height)
        {
            beaconPositions = Helpers.GetBuildingCorners(width, height, (int)positionX, (int)positionY, 24);
        }
        
        public void DoVictoryCleanup()
        {
            cannonState = CannonState.spent;
        }
        
        /// <summary>
        /// Gives each cannon a random foot rotation and a random starting barrel angle. All three
        /// angle fields are set the same, so no turn is in progress.
        /// </summary>
        public void SetAngleOffset()
        {
            feetAngleOffset = Helpers.RandFloat(-6f, 6f);
            
            float angle = Helpers.RandFloat(-0.5f, 0.5f);
            currentAngle = angle;
            targetAngle = angle;
            startAngle = angle;
        }
        
        public void ShouldUpdateAimData()
        {
            shouldUpdateAim = true;
        }
        
        private void UpdateAimData(Bomb[] bombs)
        {
            // While a previous aim is still running, the request has already been cleared by
            // Update and does nothing.
            if(thinkTransition < 1f)
            {
                return;
            }

            // Picks the active bomb with the largest TimeTransition. Starting at -1 means any
            // active bomb qualifies, and ties go to the lowest index because the comparison is
            // strict.
            float shortestTimer = -1f;
            int aimBomb = -1;
            
            for(int i = 0; i < bombs.Length; i++)
            {
                if(!bombs[i].IsActive)
                {
                    continue;
                }
                
                if(bombs[i].TimeTransition > shortestTimer)
                {
                    shortestTimer = bombs[i].TimeTransition;
                    aimBomb = i;
                }
            }
            
            // With no active bomb the cannon goes back to ready and the angles stay as they are.
            if(aimBomb < 0)
            {
                cannonState = CannonState.ready;
                return;
            }
            
            thinkTransition = 0f;
            // This is the fuse time still left. A bomb with TimerAmount 5 at TimeTransition 0.4
            // gives 5 − 2 = 3.
            thinkTime = bombs[aimBomb].TimerAmount - Helpers.Lerp(0f, bombs[aimBomb].TimerAmount, bombs[aimBomb].TimeTransition);
            
            adjustedThinkTransition = 0f;
            // With 3 left, the turn and shot take 2.7. With a remaining time of 0.2 the result
            // would be -0.1, so the floor of 0.1 is used.
            adjustedThinkTime = Math.Max(thinkTime - FIREDELAY, 0.1f);

            // The angle runs from the cannon to the bomb tile's world position, which is the tile
            // index × TILESIZE.
            float angle = Helpers.GetVectorAngle(
                new Vector2(positionX, positionY),
                new Vector2(bombs[aimBomb].TileX * Constants.TILESIZE, bombs[aimBomb].TileY * Constants.TILESIZE));
            
            targetAngle = angle;
            // The turn starts from the barrel's current angle, so re-aiming in mid-turn does not
            // snap.
            startAngle = currentAngle;
            hasFired = false;
            
            cannonState = CannonState.aiming;
        }
        
        public void Update(float gameTime, Bomb[] bombs, bool isReloading)
        {
            // The transitions move forward before CannonThink, so a new aim set below starts
            // turning on the next Update.
            adjustedThinkTransition = Helpers.Clamp(adjustedThinkTransition + Helpers.GetDelta(gameTime, adjustedThinkTime));
            thinkTransition = Helpers.Clamp(thinkTransition + Helpers.GetDelta(gameTime, thinkTime));

            CannonThink();
            
            if(shouldUpdateAim)
            {
                shouldUpdateAim = false;
                UpdateAimData(bombs);
            }
            
            //Reloading stuff
            
            if(isReloading)
            {
                reloadTransition = Helpers.Clamp(reloadTransition + Helpers.GetDelta(gameTime, 0.5f));
            }
            else
            {
                reloadTransition = Helpers.Clamp(reloadTransition - Helpers.GetDelta(gameTime, 0.3f));
            }
        }
        
        private void CannonThink()
        {
            if(cannonState != CannonState.aiming)
            {
                return;
            }
            
            // Smoothstep eases the turn in and out instead of rotating at a constant rate.
            float transition = Helpers.smoothstep(adjustedThinkTransition);
            
            currentAngle = Helpers.TurnToFaceTransition(startAngle, targetAngle, transition);
            
            // adjustedThinkTransition is only reset by UpdateAimData, so it stays full after this
            // point. hasFired keeps the shot to one per aim.
            if(adjustedThinkTransition >= 1f)
            {
                FireCannon();
            }
            
            // The cannon becomes spent once the full remaining time has passed, which is FIREDELAY
            // after the shot.
            if(thinkTransition >= 1f)
            {  
                cannonState = CannonState.spent;
            }
        }
        
        void FireCannon()
        {
            if(hasFired)
            {
                return;
            }
            
            hasFired = true;
            
            Assets.screenManager.audiomanager.PlaySound("artyfire");
            Assets.screenManager.particlemanager.DoArtilleryRing(positionX, positionY, positionZ + 2f);
            Assets.screenManager.particlemanager.DoArtilleryCannon(positionX, positionY, positionZ + 2f, currentAngle);
        }
        
        public void Draw(bool isPlaced)
        {
            float offsetLevel = 0f;
            float offsetAngle = 0f;
            
            // A cannon that is not yet placed bobs and sways.
            if(!isPlaced)
            {
                offsetLevel += Helpers.Pulse(8f, 4f);
                offsetAngle += Helpers.Pulse(0.1f, 2f);
            }

            
            Assets.screenManager.drawmanager.DrawPoly(
                positionX, positionY + offsetLevel, positionZ + 1f, 
                0, 0,
                96, 96, 
                offsetAngle + feetAngleOffset, 
                Sprites.bomb.feet, 
                Cardinal.north, Color.White
            );
            
            Assets.screenManager.drawmanager.DrawPoly(
                positionX, positionY + offsetLevel, positionZ + 4f, 
                -32f, 0f,
                128, 64, 
                offsetAngle + currentAngle, 
                Sprites.bomb.cannon, 
                Cardinal.north, Color.White
            );
            
            DrawBeacons();
        }
        
        void DrawBeacons()
        {
            if(beaconPositions == null)
            {
                return;
            }
            
            // Beacons fade from green to red as the reload progresses. The glow grows from the
            // pulsing dSize toward 224 and is drawn at alpha 96.
            Color sColor = Helpers.Lerp(Color.Green, new Color(255, 60, 60), reloadTransition);
            Color dColor = sColor;
            dColor.A = 96;
            
            int dSize = (int)Helpers.Lerp(48f, 96f, 0.5f + Helpers.Pulse(0.49f, 8f));
            int sSize = (int)Helpers.Lerp((float)dSize, 224f, reloadTransition);
            
            for(int i = 0; i < beaconPositions.Length; i++)
            {
                Assets.screenManager.drawmanager.DrawPoly((int)beaconPositions[i].X, (int)beaconPositions[i].Y, positionZ + 1f, 0f, 0f, 20, 20, 0f, Sprites.bomb.beacon, Cardinal.north, new Color(128, 128, 128));
                Assets.screenManager.drawmanager.DrawPoly((int)beaconPositions[i].X, (int)beaconPositions[i].Y, positionZ + 3f, 0f, 0f, 20, 20, 0f, Sprites.bomb.beaconlight, Cardinal.north, sColor);    
                Assets.screenManager.drawmanager.DrawPoly((int)beaconPositions[i].X, (int)beaconPositions[i].Y, positionZ + 2f, 0f, 0f, sSize, sSize, 0f, Sprites.particles.glow16, Cardinal.north, dColor);  
            }
        }
    }
}
