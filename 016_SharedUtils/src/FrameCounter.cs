/*
 * Tracks frame timing with a 100-entry ring buffer of seconds between RenderCall calls, and counts
 * UpdateCall calls against RenderCall calls. A single shared instance is made by Create and
 * cleared by Destroy, though the constructor is also public.
 */
using System.Diagnostics;

namespace Shared.Utils
{
    public class FrameCounter
    {
        public const int FramesBufferSize = 100;

        private static FrameCounter instance;
        public static FrameCounter Instance { get { return instance; } }

        public float AvgFrameRate { get { return avgFrameRate; } }
        public float LastFrameTime { get { return lastFrameTimes[lastFrameIndex]; } }
        public float LastFrameRate { get { return 1f / lastFrameTimes[lastFrameIndex]; } }

        public int MissedFrames { get { return missedFrames; } }

        private Stopwatch timer = new Stopwatch();
        private float[] lastFrameTimes = new float[FramesBufferSize];
        private int lastFrameIndex;
        private float avgFrameRate;
        private int missedFrames;
        /// <summary>
        /// The field initializer runs before the constructor, so the parameterless constructor and
        /// Reset() use 1/60 s until Reset(float) changes it.
        /// </summary>
        private float targetTickTime = 1f / 60f;

        public FrameCounter()
        {
            Reset();
        }

        public FrameCounter(float defaultTickTime)
        {
            Reset(defaultTickTime);
        }

        public void Reset()
        {
            Reset(targetTickTime);
        }

        public void Reset(float defaultTickTime)
        {
            targetTickTime = defaultTickTime;
            missedFrames = 0;
            for (int i = 0; i < lastFrameTimes.Length; ++i)
            {
                // Filling the buffer with the target tick makes the average start at its rate,
                // e.g. 60 for 1/60 s, instead of being skewed by empty slots.
                lastFrameTimes[i] = defaultTickTime;
            }
            avgFrameRate = 1f / defaultTickTime;
            
            // Set to the last slot so the first RenderCall advances the index to 0.
            lastFrameIndex = lastFrameTimes.Length - 1;
            timer.Reset();
            timer.Start();
        }

        public void RenderCall()
        {
            // missedFrames holds updates minus renders since the last reset: UpdateCall adds one
            // and RenderCall takes one away.
            missedFrames--;
            timer.Stop();
            lastFrameIndex = (lastFrameIndex + 1) % lastFrameTimes.Length;
            lastFrameTimes[lastFrameIndex] = (float)timer.Elapsed.TotalSeconds;
            timer.Reset();
            timer.Start();
            // calculate the avg 
            avgFrameRate = 0;
            foreach (var t in lastFrameTimes)
            {
                float tt = (float)t;
                avgFrameRate += tt;
            }
            avgFrameRate /= lastFrameTimes.Length;
            // Averages the stored times and then inverts the mean; e.g. 99 slots of 1/60 s and one
            // of 0.1 s give a mean of 0.0175 s, about 57.1 frames per second.
            avgFrameRate = 1f / avgFrameRate;
        }

        public void UpdateCall()
        {
            missedFrames++;
        }

        public static FrameCounter Create()
        {
            Debug.Assert(instance == null, "Trying to create twice the FrameCounter singleton?!");
            if (instance == null)
            {
                instance = new FrameCounter();
            }
            return instance;
        }

        public static void Destroy()
        {
            instance = null;
        }
    }
}
