using System;
using System.Diagnostics;
using System.Linq;

using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    public class ProfilerItem
    {
        public const int NUM_STORED_TICKS = 120;
        public const int NUM_TICKS_NOT_CALLED_TO_REMOVE_ITEM = 30;

        #region Properties

        public string Name { get; private set; }
        public Color Color { get; private set; }

        public int DepthLevel { get; internal set; }
        public int TimesCalledLastTick
        {
            get
            {
                if (nextTickIndex > 0)
                    return timesCalled[nextTickIndex - 1];
                else
                    return timesCalled[(NUM_STORED_TICKS - 1)];
            }
        }

        public double LastTickTime
        {
            get
            {
                if (nextTickIndex > 0)
                    return times[nextTickIndex - 1];
                else
                    return times[(NUM_STORED_TICKS - 1)];
            }
        }

        public double LastTickTimeSingleCall
        {
            get
            {
                if (nextTickIndex > 0)
                    return times[nextTickIndex - 1] / timesCalled[nextTickIndex - 1];
                else
                    return times[(NUM_STORED_TICKS - 1)] / timesCalled[(NUM_STORED_TICKS - 1)];
            }
        }

        public double AverageTime
        {
            get
            {
                double total = 0;

                foreach (double time in times)
                {
                    total += (double)time;
                }

                return total / NUM_STORED_TICKS;
            }
        }

        public double AverageTimePerCall
        {
            get
            {
                double total = 0;
                int accum = 0;

                for (int i = 0; i < NUM_STORED_TICKS; ++i)
                {
                    total += times[i];
                    accum += timesCalled[i];                    
                }

                return total / accum;
            }
        }

        public double MaxTime
        {
            get
            {
                double max = 0;

                foreach (double time in times)
                {
                    max = Math.Max(max, (double)time);
                }

                return max;
            }
        }

        public double MinTime
        {
            get
            {
                double min = times[0];

                foreach (double time in times)
                {
                    min = Math.Min(min, (double)time);
                }

                return min;
            }
        }

        public int LastMemoryAllocated
        {
            get
            {
                if (nextTickIndex > 0)
                    return memoryAllocations[nextTickIndex - 1];
                else
                    return memoryAllocations[(NUM_STORED_TICKS - 1)];
            }
        }

        public int AverageMemoryAllocated
        {
            get
            {
                int sum = 0;

                foreach (int mem in memoryAllocations)
                {
                    sum += mem;
                }

                return sum / NUM_STORED_TICKS;
            }
        }

        public int MinMemoryAllocated
        {
            get
            {
                int min = int.MaxValue;

                foreach (int mem in memoryAllocations)
                {
                    if (mem < min)
                        min = mem;
                }

                return min;
            }
        }

        public int MaxMemoryAllocated
        {
            get
            {
                int max = -1;

                foreach (int mem in memoryAllocations)
                {
                    if (mem > max)
                        max = mem;
                }

                return max;
            }
        }

        public bool NeglectedItem
        {
            get { return numTicksNotCalled >= NUM_TICKS_NOT_CALLED_TO_REMOVE_ITEM; }
        }

        #endregion Properties

        #region Attributes

        Stopwatch timer;
        long highPerfCounterTimeOfStart;
        long memoryAllocatedAtStart;
        int numTicksNotCalled = 0;

        int nextTickIndex = 0;
        double[] times = new double[NUM_STORED_TICKS];
        int[] timesCalled = new int[NUM_STORED_TICKS];
        int[] memoryAllocations = new int[NUM_STORED_TICKS];

        #endregion Attributes

        #region Constructors

        public ProfilerItem(string name, Stopwatch timer)
        {
            Name = name;
            this.timer = timer;
            this.Color = Color.White;
        }

        public ProfilerItem(string name, Stopwatch timer, Color color)
        {
            Name = name;
            this.timer = timer;
            this.Color = color;
        }

        #endregion Constructors

        #region Methods

        public void TickFinished()
        {
#if DEBUG
            Debug.Assert(highPerfCounterTimeOfStart == 0, "The tick has finished but this profiling item: "
                                                         + Name + " hasn't ended!");
#endif

            if (timesCalled[nextTickIndex] == 0)
                ++numTicksNotCalled;
            else
                numTicksNotCalled = 0;

            nextTickIndex = (nextTickIndex + 1) % NUM_STORED_TICKS;

            times[nextTickIndex] = 0;
            memoryAllocations[nextTickIndex] = 0;
            timesCalled[nextTickIndex] = 0;
        }

        public void Start()
        {
#if DEBUG
            Debug.Assert(highPerfCounterTimeOfStart == 0, "For each Start() function there must be an End() one "
                                                        + "before calling the next Start(). Item = " + Name);
#endif

            memoryAllocatedAtStart = GC.GetTotalMemory(false);
            highPerfCounterTimeOfStart = timer.ElapsedTicks;
        }

        public void End()
        {
            ++timesCalled[nextTickIndex];

            long memoryAllocatedNow = GC.GetTotalMemory(false);
            int memAllocated = (int)(memoryAllocatedNow - memoryAllocatedAtStart);
            memoryAllocations[nextTickIndex] += memAllocated;

            long counterElapsed = timer.ElapsedTicks - highPerfCounterTimeOfStart;
            counterElapsed *= 1000; // To Milliseconds
            double elapsedMilliseconds = (double)counterElapsed / Stopwatch.Frequency;

            times[nextTickIndex] += elapsedMilliseconds;
            highPerfCounterTimeOfStart = 0;
        }

        #endregion Methods
    }
}
