using System.Collections.Generic;
using System.Linq;
using oblaDor;
using Xunit;

namespace Tests.OblaDor
{
    /// <summary>oblaDor.Mathematics.</summary>
    public class MathematicsTests
    {
        [Fact]
        public void WordsBitsAndNetShare()
        {
            Assert.Equal(0x1234, Mathematics.Bytes2Word(0x12, 0x34));
            Assert.Equal(0x8001, Mathematics.Bytes2Word(0x80, 0x01));
            Assert.Equal("1010", Mathematics.Int32ToBin(10));
            Assert.Equal("0", Mathematics.Int32ToBin(0));
            Assert.Equal(new List<int> { 1, 3 }, Mathematics.GetActiveDigitsIndizes("1010"));
            Assert.Equal(50.0, Mathematics.Netto19(100, 13));   // halb zu 19 %, halb zu 7 %
            Assert.Equal(100.0, Mathematics.Netto19(100, 19.005));
            Assert.Equal(0.0, Mathematics.Netto19(100, 7));
        }

        [Fact]
        public void GetRandom_StaysInRange()
        {
            int[] values = Enumerable.Range(0, 200).Select(i => Mathematics.GetRandom(1, 6)).ToArray();
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, values.Distinct().OrderBy(v => v));
        }
    }
}
