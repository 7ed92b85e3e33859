/*
 * Measures time with Stopwatch timestamps. Now gives raw ticks, Frequency gives ticks per second,
 * and Elapsed gives the seconds since the previous Elapsed read or since construction.
 */
using System;
using System.Diagnostics;

namespace Shared.Utils
{
    public class HighPerformanceTimer
    {
        // The performance counter through Stopwatch (kernel32 is not there on Linux/Mono).
        protected static bool QueryPerformanceCounter(ref Int64 lpPerformanceCount)
        {
            lpPerformanceCount = Stopwatch.GetTimestamp();
            return true;
        }

        protected static bool QueryPerformanceFrequency(ref Int64 lpFrequency)
        {
            lpFrequency = Stopwatch.Frequency;
            return true;
        }

        protected Int64 m_counterStart = 0;
        protected Int64 m_counterElapsed = 0;
        protected Int64 m_counterFrequency = 0;

        public HighPerformanceTimer()
        {
            HighPerformanceTimer.QueryPerformanceCounter(ref m_counterStart);
            // m_counterElapsed is the mark Elapsed measures from; starting it at construction
            // makes the first read cover the timer's lifetime so far.
            m_counterElapsed = m_counterStart;
            HighPerformanceTimer.QueryPerformanceFrequency(ref m_counterFrequency);
        }

        public double Elapsed
        {
            get
            {
                Int64 counterNow = 0;
                HighPerformanceTimer.QueryPerformanceCounter(ref counterNow);

                Int64 counterElapsed = counterNow - m_counterElapsed;
                // E.g. 5,000,000 ticks at 10,000,000 per second gives 0.5 s.
                double ret = ((double)counterElapsed / (double)m_counterFrequency);
                // Reading Elapsed moves the mark to now, so two back-to-back reads give the full
                // interval and then almost zero.
                m_counterElapsed = counterNow;
                return ret;
            }
        }

        public Int64 Frequency
        {
            get { return m_counterFrequency; }
        }

        public Int64 Now
        {
            get
            {
                Int64 counterNow = 0;
                HighPerformanceTimer.QueryPerformanceCounter(ref counterNow);
                return counterNow;
            }
            
        }
    }
}
