/*
 * Writes a Sample with four number fields to a temporary file and checks that each field's name is
 * followed by its quoted value.
 */
using System.IO;
using Shared.Utils;
using Xunit;

namespace Shared.Tests
{
    public class AsciiSerializerTests
    {
        public class Sample
        {
            public double Ratio = 2.5;
            public long Ticks = 1234567890123;
            public short Small = -7;
            public byte Level = 9;
        }

        [Fact]
        public void EveryNumberMemberIsWrittenWithItsValue()
        {
            string file = Path.GetTempFileName();
            new AsciiSerializer().Serialize(new Sample(), file);
            string text = File.ReadAllText(file);
            File.Delete(file);

            // The expected double is formatted with the current culture, as 2.5.ToString() does,
            // not with a fixed decimal separator.
            Assert.Contains("Ratio \"" + 2.5.ToString() + "\"", text);
            Assert.Contains("Ticks \"1234567890123\"", text);
            Assert.Contains("Small \"-7\"", text);
            Assert.Contains("Level \"9\"", text);
        }
    }
}
