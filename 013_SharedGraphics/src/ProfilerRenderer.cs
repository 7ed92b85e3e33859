using System;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework.Graphics;

using Shared.Utils;

namespace Shared.Graphics
{
    #region ProfilerRenderer
    public class ProfilerRenderer
    {
        public const float idealTickTime = 16.666666f;

        Profiler profiler;

        ProfilerRendererParams parameters = new ProfilerRendererParams();
        public ProfilerRenderer()
        {
            profiler = Profiler.Instance;

            parameters.MaxDepthLevel = 10;
            parameters.ShowProfilerByDepth = true;
        }

        public ProfilerRendererParams Parameters
        {
            get { return parameters; }
        }

        public void Render(DrawHelper drawer)
        {
            ReadOnlyCollection<ProfilerItem> items = profiler.Items;

            Microsoft.Xna.Framework.Vector2 pos =
                new Microsoft.Xna.Framework.Vector2(0.005f + parameters.XOffset,
                                                    0.015f + parameters.YOffset);

            Microsoft.Xna.Framework.Vector2 barSize =
                new Microsoft.Xna.Framework.Vector2(1.2f, 0.04f);

            RenderMainTickBar(drawer, pos, barSize);

            pos.Y += barSize.Y + 0.006f;

            if (parameters.ShowProfilerByDepth)
            {
                profiler.SortItemsByDepth();
            }

            foreach (ProfilerItem item in items)
            {
                if (parameters.MaxDepthLevel < item.DepthLevel)
                {
                    continue;
                }

                float valueToColor = 0.0f;
                int memoryAllocated = 0;
                float tickTimeSingleCall = 0.0f;

                switch(parameters.Metrics)
                {
                    case ProfilerMetrics.LastTickTime:
                    {
                        valueToColor = (float)(item.LastTickTime);
                        memoryAllocated = item.LastMemoryAllocated;
                        tickTimeSingleCall = (float)(item.LastTickTimeSingleCall);
                        break;
                    }
                    case ProfilerMetrics.AverageTime:
                    {
                        valueToColor = (float)(item.AverageTime);
                        memoryAllocated = item.AverageMemoryAllocated;
                        tickTimeSingleCall = (float)(item.AverageTimePerCall);
                        break;
                    }
                    case ProfilerMetrics.MinTime:
                    {
                        valueToColor = (float)(item.MinTime);
                        memoryAllocated = item.MinMemoryAllocated;
                        break;
                    }
                    case ProfilerMetrics.MaxTime:
                    {
                        valueToColor = (float)(item.MaxTime);
                        memoryAllocated = item.MaxMemoryAllocated;
                        break;
                    }

                    #if DEBUG
                    default:
                    {
                        System.Diagnostics.Debug.Assert(false, "Unknown metrics");
                        break;
                    }
                    #endif
                }

                int indent = Math.Max(0, item.DepthLevel * 2);
                string indentString = "";
                for(int i=0; i<indent; ++i)
                {
                    indentString += ' ';
                }

                string textOutput = string.Format(
                    "{0}{1:0.00} ({2}: {3:0.00}): {4} ({5})",
                    indentString,
                    valueToColor,
                    item.TimesCalledLastTick,
                    tickTimeSingleCall,
                    item.Name,
                    memoryAllocated);

                float barValue = Math.Min(1.0f, valueToColor / idealTickTime);

                DebugHudGUIHelper.DrawHorizontalBarWithText(
                    drawer,
                    pos,
                    barSize,
                    barValue,
                    Microsoft.Xna.Framework.Color.Gray,
                    Microsoft.Xna.Framework.Color.Red,
                    textOutput,
                    true,
                    item.Color);

                pos.Y += barSize.Y;
            }
        }

        void RenderMainTickBar(DrawHelper drawer, Microsoft.Xna.Framework.Vector2 pos, Microsoft.Xna.Framework.Vector2 barSize)
        {
            float tickTime = (float)profiler.LastTickTime;
            long memoryAllocatedDuringTick = 0;

            switch(parameters.Metrics)
            {
                case ProfilerMetrics.LastTickTime:
                {
                    memoryAllocatedDuringTick = profiler.LastMemoryAllocation;
                    break;
                }
                case ProfilerMetrics.AverageTime:
                {
                    memoryAllocatedDuringTick = profiler.AvgMemoryAllocationInTicks;
                    break;
                }
                case ProfilerMetrics.MinTime:
                {
                    memoryAllocatedDuringTick = profiler.MinMemoryAllocationInTicks;
                    break;
                }
                case ProfilerMetrics.MaxTime:
                {
                    memoryAllocatedDuringTick = profiler.MaxMemoryAllocationInTicks;
                    break;
                }

                #if DEBUG
                default:
                {
                    System.Diagnostics.Debug.Assert(false, "Unknown metrics");
                    break;
                }
                #endif
            }

            string tempTickTimeString = string.Format("Tick Time: {0:0.00} ({1})",
                profiler.LastTickTime,
                memoryAllocatedDuringTick);

            float barValue = Math.Min( ((float)profiler.LastTickTime) / idealTickTime, 1.0f);

            DebugHudGUIHelper.DrawHorizontalBarWithText(
                drawer,
                pos,
                barSize,
                barValue,
                Microsoft.Xna.Framework.Color.Gray,
                Microsoft.Xna.Framework.Color.Red,
                tempTickTimeString,
                true);
        }
    }
    #endregion
}
