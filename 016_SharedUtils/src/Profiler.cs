using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

using Microsoft.Xna.Framework;

namespace Shared.Utils
{
    public class Profiler
    {
        static Profiler instance = new Profiler();

        Profiler()
        {
            timer.Start();
            ReportLongTicks = false;
        }

        const int MEMORY_ALLOCATED_TICKS_LIST_SIZE = 120;
        const int ReportLongTickFrequency = 200;

        Stopwatch timer = new Stopwatch();
        List<ProfilerItem> items = new List<ProfilerItem>();

        // We use this value to hold on the depth level currently being searched
        int depthLevel = 0;

        // Holds on the memory allocation in each update
        long[] listMemoryAllocatedInTicks = new long[MEMORY_ALLOCATED_TICKS_LIST_SIZE];
        int nextTickListPos = 0;

        // Counts the long ticks between two reports
        int numLongTicks = 0;

        // The last profiling item to have started. Used when we profile a method without
        // passing the name to the it's End() method.
        string lastItemStarted;

        // Names of the profiling items currently started, innermost on top.
        Stack<string> startedItems = new Stack<string>();

        // Total memory allocated at last tick
        long totalMemoryAllocatedAtLastTick;

        #region Properties

        public bool ReportLongTicks { get; set; }

        public ReadOnlyCollection<ProfilerItem> Items
        {
            get { return new ReadOnlyCollection<ProfilerItem>(items); }
        }

        public double LastTickTime { get; private set; }

        public long LastMemoryAllocation { get; private set; }

        public long AvgMemoryAllocationInTicks
        {
            get
            {
                long allocated = 0;
                for (int i = 0; i < MEMORY_ALLOCATED_TICKS_LIST_SIZE; ++i)
                {
                    allocated += listMemoryAllocatedInTicks[i];
                }

                allocated /= MEMORY_ALLOCATED_TICKS_LIST_SIZE;

                return allocated;
            }
        }


        public long MinMemoryAllocationInTicks
        {
            get
            {
                long minimum = long.MaxValue;

                for (int i = 0; i < MEMORY_ALLOCATED_TICKS_LIST_SIZE; ++i)
                {
                    if (listMemoryAllocatedInTicks[i] < minimum)
                        minimum = listMemoryAllocatedInTicks[i];
                }

                return minimum;
            }
        }

        public long MaxMemoryAllocationInTicks
        {
            get
            {
                long maximum = long.MinValue;

                for (int i = 0; i < MEMORY_ALLOCATED_TICKS_LIST_SIZE; ++i)
                {
                    if (listMemoryAllocatedInTicks[i] > maximum)
                        maximum = listMemoryAllocatedInTicks[i];
                }

                return maximum;
            }
        }

        public static Profiler Instance
        {
            get { return instance; }
        }
        #endregion
        #region Methods

        public void Release()
        {
            items.Clear();
            items = null;
            timer = null;
        }

        public void StartProfiling(string name)
        {
            StartProfiling(name, Color.White);
        }

        public void StartProfiling(string name, Color color)
        {
            ProfilerItem item = items.Find((ProfilerItem other) => { return other.Name == name; });

            if (item == null)
            {
                item = new ProfilerItem(name, timer, color);
                items.Add(item);
            }

            item.Start();
            item.DepthLevel = depthLevel;
            ++depthLevel;

            lastItemStarted = name;
            startedItems.Push(name);
        }

        public void EndProfiling(string name)
        {
            ProfilerItem item = items.Find((ProfilerItem other) => { return other.Name == name; });

#if DEBUG
            Debug.Assert(item != null, "We are ending the profiling of an item that is not registered!?");
#endif

            if (item != null)
            {
                item.End();
            }

            if (startedItems.Count > 0)
                startedItems.Pop();

            --depthLevel;
        }

        public void EndProfiling()
        {
            EndProfiling(startedItems.Count > 0 ? startedItems.Peek() : lastItemStarted);
        }

        public void TickFinished()
        {
            long memoryAllocatedNow = GC.GetTotalMemory(false);
            LastMemoryAllocation = memoryAllocatedNow - totalMemoryAllocatedAtLastTick;
            totalMemoryAllocatedAtLastTick = memoryAllocatedNow;

            listMemoryAllocatedInTicks[nextTickListPos] = LastMemoryAllocation;
            nextTickListPos = (nextTickListPos + 1) % MEMORY_ALLOCATED_TICKS_LIST_SIZE;

            LastTickTime = timer.Elapsed.TotalMilliseconds;
            timer.Reset();
            timer.Start();

            for (int i = 0; i < items.Count; )
            {
                items[i].TickFinished();

                if (items[i].NeglectedItem)
                {
                    items.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }

            depthLevel = 0;
            startedItems.Clear();

#if DEBUG
            if(ReportLongTicks && LastTickTime > (1000.0/30) + 1)
            {
                numLongTicks = (numLongTicks + 1) % ReportLongTickFrequency;

                if (numLongTicks == 0)
                    LogProfilerToTTY();
            }
#endif
        }

        /// <summary>
        /// Simple exchange sorting algorithm, to sort items by their depth level so they're on a nice
        /// order whenever we try to print them or something alike.
        /// </summary>
        public void SortItemsByDepth()
        {
            for (int i = 0; i < items.Count; ++i)
            {
                ProfilerItem refItem = items[i];

                for (int j = i + 1; j < items.Count; ++j)
                {
                    ProfilerItem comparedItem = items[j];

                    if (comparedItem.DepthLevel < refItem.DepthLevel)
                    {
                        items[i] = comparedItem;
                        items[j] = refItem;

                        refItem = comparedItem;
                    }
                }
            }
        }


        /// <summary>
        /// Writes the profiling data of the last tick to the log.
        /// </summary>
        public void LogProfilerToTTY()
        {
            // Print the Info!
            Log.WriteLine("Last Tick Time = " + LastTickTime.ToString());
            string buffer;

            foreach(ProfilerItem item in items)
            {
                buffer = "";

                for(int i=0; i < item.DepthLevel; ++i)
                {
                    buffer += "  ";
                }

                string info = String.Format("{0}{1:0.000} ({2}:{3:0.000}) {4} ({5})",
                                            buffer,
                                            item.LastTickTime,
                                            item.TimesCalledLastTick, item.LastTickTimeSingleCall,
                                            item.Name, item.LastMemoryAllocated);

                Log.WriteLine(info);
            }
        }

        #endregion
    }
}
