using System;
using LORDELIN.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void BitMapCountsAndFindsOnesFromTheRight()
        {
            byte[] b = { 0x24, 0x00, 0x80 };
            Assert.Equal(3, BitMap.BitMap2NumBits(b));
            Assert.Equal(21, BitMap.LeftMostOne(b).Index);
            Assert.Equal(7, BitMap.RightMostOne(b).Index);
            Assert.Same(IndexFromRight.NOT_FOUND, BitMap.LeftMostOne(new byte[2]));
            Assert.Same(IndexFromRight.NOT_FOUND, BitMap.RightMostOne(new byte[2]));
        }

        [Fact]
        public void StrLengthUsesBerForms()
        {
            TLV tlv = new TLV();
            tlv.Length = 5;
            Assert.Equal("05", tlv.strLength);
            tlv.Length = 0xC8;
            Assert.Equal("81C8", tlv.strLength);
            tlv.Length = 0x100;
            Assert.Equal("820100", tlv.strLength);
        }

        [Fact]
        public void CompositeTlvFindsTagInNestedTree()
        {
            TLV leaf = new TLV { Tag = new byte[] { 0x9F, 0x02 }, Value = new byte[] { 1, 2 } };
            CompositeTLV inner = new CompositeTLV { Tag = new byte[] { 0x70 } };
            inner.InnerObjects.Add(new TLV { Tag = new byte[] { 0x5A }, Value = new byte[] { 3 } });
            inner.InnerObjects.Add(leaf);
            CompositeTLV root = new CompositeTLV { Tag = new byte[] { 0x6F } };
            root.InnerObjects.Add(inner);

            Assert.Same(leaf, root[0x9F]);
            Assert.Same(leaf, root["0.1"]);
            Assert.Null(root[0x84]);
            Assert.Equal(new byte[] { 3, 1, 2 }, root.Value);
        }

        [Fact]
        public void AccurateTimeAdvances()
        {
            DateTime first = AccurateTime.Now;
            System.Threading.Thread.Sleep(20);
            TimeSpan passed = AccurateTime.Now - first;
            Assert.InRange(passed.TotalMilliseconds, 15, 2000);
        }
    }
}
