/*
 * A pool of 128 birds is drawn as flocks crossing the scene. BirdManager.Update counts down a
 * random wave timer. When it runs out, SpawnSquad takes free birds from the pool and places them
 * in a V around a point offset from the centre, then sends each one the same distance in a shared
 * direction. Each Bird then moves along its path by its own moveTransition, cycles its wing frames
 * and fades in and out at the ends. A bird whose transition reaches 1 goes inactive, and
 * GetFreeIndex can hand it out again. Netbook mode turns off both spawning and drawing.
 */
using System;
using SFML.Graphics;

namespace TalnoNo
{
    /// <summary>
    /// One pooled bird. BirdManager writes its public fields directly when it spawns it; the
    /// constructor only sets up the animation.
    /// </summary>
    class Bird
    {
        /// <summary>
        /// Fixed z value passed to DrawPoly, so every bird is drawn at the same depth.
        /// </summary>
        const int POSITIONZ = 900;
        
        public bool active = false;
        public int size;
        public float moveSpeed;
        public Color color;
        public float rotation;
        public float swayXdistance;
        public float swayYdistance;
        public float swayXspeed;
        public float swayYspeed;
        /// <summary>
        /// Flight progress. 0 is at startPos; reaching 1 ends the flight and sets active to false.
        /// </summary>
        public float moveTransition = 0f;
        public Vector2 startPos;
        public Vector2 targetPos;
        
        const float MINFRAMETIME = 0.07f;
        const float MAXFRAMETIME = 0.1f;
        
        private float frameTimer = 0f;
        private float frameTime;

        private SpriteData[] frames;
        private int curFrame;
        
        public Bird()
        {
            frames = new SpriteData[5] {
            Sprites.Bird.bird1,
            Sprites.Bird.bird2,
            Sprites.Bird.bird3,
            Sprites.Bird.bird4,
            Sprites.Bird.bird5 
            };
            
            // Each bird gets a random starting frame and its own frame time between 0.07 and 0.1,
            // so the birds of one squad do not flap in step.
            curFrame = Helpers.RandInt(0, frames.Length);
            frameTime = Helpers.RandFloat(MINFRAMETIME, MAXFRAMETIME);
        }
        
        public void Update(float elapsedTime)
        {
            if(!active)
            {
                return;
            }
            
            moveTransition = Helpers.Transition(elapsedTime, moveTransition, moveSpeed);
            
            if(moveTransition >= 1f)
            {
                active = false;
            }
            
            // The wing animation runs only while the bird is active. Each time frameTimer reaches
            // 1 it resets and the frame steps on, cycling 0 to 4 and back to 0.
            frameTimer = Helpers.Transition(elapsedTime, frameTimer, frameTime);
            
            if(frameTimer >= 1f)
            {
                frameTimer = 0f;
                curFrame++;
                if(curFrame > frames.Length-1)
                {
                    curFrame = 0;
                }
            }
        }
        
        public void Draw()
        {
            if(!active)
            {
                return;
            }
            
            // The position lies on the straight line from startPos to targetPos. Two separate
            // sways, set at spawn with their own distance and speed, are added on X and Y.
            Vector2 pos = Helpers.Lerp(startPos, targetPos, moveTransition);
            pos.X += Helpers.Pulse(swayXdistance, swayXspeed);
            pos.Y += Helpers.Pulse(swayYdistance, swayYspeed);
            
            int frame = curFrame;
            // Clamping keeps the index inside frames before it is used.
            frame = Helpers.Clamp(frame, 0, frames.Length-1);
            
            Assets.screenManager.drawmanager.DrawPoly(
                pos.X, pos.Y, POSITIONZ, 0, 0,
                size, size, rotation, frames[frame], Cardinal.north, GetColor()
            );
        }
        
        /// <summary>
        /// Alpha follows moveTransition. It ramps up over the first 0.15 and down over the last
        /// 0.15. For example, a transition of 0.075 gives fadeTime 0.075 × (1/0.15) = 0.5 and alpha
        /// 0.5. A transition of 0.925 gives (0.925 − 0.85) × (1/0.15) = 0.5, and Lerp(1, 0, 0.5) =
        /// 0.5.
        /// </summary>
        private Color GetColor()
        {
            float alpha = 1f;
            float fadeTime = moveTransition;
            
            float FADEINBOUNDARY = 0.15f;
            
            if(moveTransition < FADEINBOUNDARY)
            {
                float mult = 1f / FADEINBOUNDARY;
                fadeTime = moveTransition * mult;
                alpha = Helpers.Lerp(0f, 1f, fadeTime);
            }
            
            float FADEOUTBOUNDARY = 0.85f;
            
            if(moveTransition > FADEOUTBOUNDARY)
            {
                fadeTime = moveTransition - FADEOUTBOUNDARY;
                float mult = 1f / (1f-FADEOUTBOUNDARY);
                fadeTime = fadeTime * mult;
                alpha = Helpers.Lerp(1f, 0f, fadeTime);
            }
            
            // Between 0.15 and 0.85 alpha stays 1, so the stored color is returned unchanged.
            if(alpha >= 1f)
            {
                return color;
            }

            // The fade blends from the same RGB at alpha 0 toward the full color, so only
            // transparency changes.
            return Helpers.Lerp(new Color(color.R, color.G, color.B, 0), color, alpha);
        }
    }
    
    public class BirdManager
    {
        const int MAXBIRDS = 128;
        
        const float MINWAVETIME = 4f;
        const float MAXWAVETIME = 9f;
        
        Bird[] birdArray;
        
        int centerX;
        int centerY;
        /// <summary>
        /// This starts at 0, so the first Update while active spawns a squad immediately. After
        /// that, each wave waits a random 4 to 9.
        /// </summary>
        float waveTimer = 0f;
        bool active = true;
        
        public BirdManager(int centerx, int centery)
        {
            centerX = centerx;
            centerY = centery;
            
            birdArray = new Bird[MAXBIRDS];
            
            for(int i = 0; i < birdArray.Length; i++)
            {
                birdArray[i] = new Bird();
            }
        }
        
        public void Kill()
        {
            active = false;
        }
        
        public void Update(float elapsedTime)
        {

            // Birds are updated before the active check. After Kill, birds already in flight
            // finish their path and fade out, but no new squads spawn.
            for(int i = 0; i < birdArray.Length; i++)
            {
                birdArray[i].Update(elapsedTime);
            }
            
            if(!active)
            {
                return;
            }
            
            waveTimer -= elapsedTime;
            
            if(waveTimer <= 0f)
            {
                waveTimer = Helpers.RandFloat(MINWAVETIME, MAXWAVETIME);
                SpawnSquad();
            }
        }
        
        void SpawnSquad()
        {
            if(Constants.optionsData.isNetbookMode)
            {
                return;
            }
            
            Vector2 squadPos = new Vector2(centerX, centerY);
            
            // The squad's base point lies centerX away from the centre, at a random angle taken
            // between -0.1 and -1.57 radians.
            squadPos = squadPos + Helpers.GetAngledVector(centerX, Helpers.RandFloat(-0.1f, -1.57f));
            
            int squadSize = Helpers.RandInt(7, 16);
            
            // Flight length is 2.1 × centerX. With centerX 640, each bird travels 1344 before the
            // ±20 jitter.
            int squadDist = (int)(centerX * 2.1f);
            
            float squadDir = 2.355f + Helpers.RandFloat(-0.4f, 0.4f);
            
            float speed = Helpers.RandFloat(20f, 40f);
            float wingDiff = Helpers.RandFloat(0.5f, 1f);
            
            // One random value sets both bird size and spacing, so larger birds fly farther apart.
            // A sizeHelper of 0.5 gives size 48 and offset 30.
            float sizeHelper = Helpers.RandFloat(0f, 1f);
            int size = (int)Helpers.Lerp(32f, 64f, sizeHelper);
            float offset = Helpers.Lerp(20f, 40f, sizeHelper);
            
            for(int i = 0; i < squadSize; i++)
            {
                int freeIndex = GetFreeIndex();
                
                // If the pool runs out, the squad is cut short and keeps only the birds already
                // placed.
                if(freeIndex < 0)
                {
                    return;
                }
            
                Vector2 birdStart = squadPos;
            
                // The first half lines up along one arm of the V and the rest along the other.
                // With squadSize 9 the half is 4. Birds 0 to 3 sit at 0, 1, 2 and 3 offsets, with
                // bird 0 at squadPos itself. Birds 4 to 8 get invert values 1 to 5 on the second
                // arm.
                if(i < squadSize/2)
                {
                    birdStart.Y += (float)Math.Sin(squadDir + wingDiff + 1.57f) * (i * offset);
                    birdStart.X += (float)Math.Cos(squadDir + wingDiff - 1.57f) * (i * offset);
                }
                else
                {
                    int invert = (1 + i - (squadSize/2));
                    birdStart.Y += (float)Math.Sin(squadDir - wingDiff + 1.57f) * (invert * offset);
                    birdStart.X += (float)Math.Cos(squadDir - wingDiff - 1.57f) * (invert * offset);
                }
                
                birdArray[freeIndex].active = true;
                birdArray[freeIndex].size = size;
                birdArray[freeIndex].moveSpeed = speed;
                // The transition must be reset here, because a reused bird was last left at 1 or
                // more.
                birdArray[freeIndex].moveTransition = 0f;
                birdArray[freeIndex].startPos = birdStart;
                // Start and target each get their own ±20 jitter, so the V is not perfectly rigid.
                birdArray[freeIndex].startPos.X += Helpers.RandFloat(-20f, 20f);
                birdArray[freeIndex].startPos.Y += Helpers.RandFloat(-20f, 20f);
                birdArray[freeIndex].targetPos = birdStart + Helpers.GetAngledVector(squadDist, squadDir);
                birdArray[freeIndex].targetPos.X += Helpers.RandFloat(-20f, 20f);
                birdArray[freeIndex].targetPos.Y += Helpers.RandFloat(-20f, 20f);
                birdArray[freeIndex].color = GetWingColor();
                // Every bird in the squad faces the shared flight direction.
                birdArray[freeIndex].rotation = squadDir;
                birdArray[freeIndex].swayXdistance = Helpers.RandFloat(-20f, 20f);
                birdArray[freeIndex].swayXspeed = Helpers.RandFloat(1f, 4f);
                birdArray[freeIndex].swayYdistance = Helpers.RandFloat(-20f, 20f);
                birdArray[freeIndex].swayYspeed = Helpers.RandFloat(1f, 4f);
            }
        }
        
        /// <summary>
        /// Returns the first inactive bird, or -1 when all 128 are in flight.
        /// </summary>
        int GetFreeIndex()
        {
            for(int i = 0; i < birdArray.Length; i++)
            {
                if(birdArray[i].active == false)
                {
                    return i;
                }
            }
            return -1;
        }
        
        Color GetWingColor()
        {
            // Any colorNo outside 0 to 2 falls through to the last color.
            int colorNo = Helpers.RandInt(0, 4);

            if(colorNo == 0)
            {
                return new Color(0, 0, 0);
            }
            
            if(colorNo == 1)
            {
                return new Color(80, 50, 0);
            }
         
            if(colorNo == 2)
            {
                return new Color(120, 110, 90);
            }
            
            return new Color(60, 80, 60);
        }

        public void Draw3D()
        {
            // Returns early in netbook mode, so no bird is drawn, even ones spawned before the
            // option changed.
            if(Constants.optionsData.isNetbookMode)
            {
                return;
            }
            
            for(int i = 0; i < birdArray.Length; i++)
            {
                birdArray[i].Draw();
            }
        }
    }
}
