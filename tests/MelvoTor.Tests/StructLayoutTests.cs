using System.Runtime.InteropServices;
using MelvoTor;
using Xunit;

namespace MelvoTor.Tests
{
    public class StructLayoutTests
    {
        // The native wrapper reads these records byte for byte: the sizes the comments demand.
        [Fact]
        public void MarshalledSizesMatchTheNativeRecords()
        {
            Assert.Equal(72, Marshal.SizeOf(typeof(LeaderboardEntry)));
            Assert.Equal(1372, Marshal.SizeOf(typeof(LeaderboardEntries)));
        }
    }
}
