/*
 * Mirrors fixed-size native leaderboard structs so the marshaller can copy fields in declared
 * order.
 */
using System;
using System.Runtime.InteropServices;

namespace MelvoTor
{
    /// <summary>
    /// The size of 72 is 64 one-byte ANSI name characters plus two 4-byte ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = (72))]
    [Serializable]
    public struct LeaderboardEntry
    {
        /// char[64]
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string name;

        /// Int32
        public int position;

        /// Int32
        public int score;
    }

    /// <summary>
    /// The size of 1372 is 19 entries of 72 bytes (1368) plus the 4-byte int after them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = (1372))]
    [Serializable]
    public struct LeaderboardEntries
    {
        /// LeaderboardEntry[19]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = (19))]
        public LeaderboardEntry[] entries;

        /// int
        public int numValidEntries;
    }
}
