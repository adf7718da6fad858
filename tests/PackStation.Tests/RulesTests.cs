/*
 * Checks the static rules of TID_Helper, MissionTagList and MilliSecondTimer against fixed inputs.
 * TIDs are given as lists or arrays of 16-bit words, and EPCs as hex strings.
 */
using System.Collections.Generic;
using System.Threading;
using FenbeTra;
using PackStation;
using Xunit;

namespace PackStation.Tests
{
    public class RulesTests
    {
        private static List<ushort> Words(params ushort[] words)
        {
            return new List<ushort>(words);
        }

        [Fact]
        public void TidHeadersAreSortedIntoTheirSets()
        {
            // Both header words count: 0xE280 with 0x1105 is a 32-word TID, but 0xE280 with 0x9999
            // is not.
            Assert.True(TID_Helper.Is32WordTID(Words(0xE280, 0x1105)));
            Assert.True(TID_Helper.Is32WordTID(Words(0xE200, 0x3412)));
            Assert.False(TID_Helper.Is32WordTID(Words(0xE280, 0x9999)));
            Assert.True(TID_Helper.Is8WordTID(Words(0xE200, 0x3414)));
            Assert.False(TID_Helper.Is8WordTID(Words(0xE280, 0x1105)));
        }

        [Fact]
        public void SerializedTidMustHaveItsFamilysLength()
        {
            // Length is checked per family and includes the two header words. For 0xE280 0x1100,
            // seven words pass and eight fail. 0xE200 0x3412 passes with five, 0xE280 0x6894 with
            // ten, and an unknown header with three.
            Assert.True(TID_Helper.VerifySerializedTID(new ushort[] { 0xE280, 0x1100, 1, 2, 3, 4, 5 }));
            Assert.False(TID_Helper.VerifySerializedTID(new ushort[] { 0xE280, 0x1100, 1, 2, 3, 4, 5, 6 }));
            Assert.True(TID_Helper.VerifySerializedTID(Words(0xE200, 0x3412, 1, 2, 3)));
            Assert.True(TID_Helper.VerifySerializedTID(Words(0xE280, 0x6894, 1, 2, 3, 4, 5, 6, 7, 8)));
            Assert.True(TID_Helper.VerifySerializedTID(Words(0x1234, 0x5678, 1)));
            Assert.False(TID_Helper.VerifySerializedTID(Words(0x1234, 0x5678, 1, 2)));
        }

        [Fact]
        public void ShortOrMissingTidsMatchNothing()
        {
            // Null input, and lists shorter than the two header words, give false instead of
            // throwing, for both overloads.
            Assert.False(TID_Helper.Is32WordTID(null));
            Assert.False(TID_Helper.Is32WordTID(Words(0xE280)));
            Assert.False(TID_Helper.Is8WordTID(Words(0xE200)));
            Assert.False(TID_Helper.VerifySerializedTID((ushort[])null));
            Assert.False(TID_Helper.VerifySerializedTID(new ushort[] { 0xE200, 0x3414 }));
            Assert.False(TID_Helper.VerifySerializedTID((List<ushort>)null));
        }

        [Fact]
        public void TimerExpiresOnlyAfterItsTimeout()
        {
            MilliSecondTimer timer = new MilliSecondTimer();
            // Expired depends on the TimeOutMS in force when it is read: setting it to 60000 right
            // after construction makes a new timer unexpired.
            Assert.True(timer.Expired);
            timer.TimeOutMS = 60000;
            Assert.False(timer.Expired);
            timer.TimeOutMS = 0;
            Thread.Sleep(20);
            Assert.True(timer.Expired);
        }

        [Fact]
        public void EpcHeaderTellsProductFromShippingTags()
        {
            // The first string counts as a product tag only, the second as a shipping tag only,
            // and the third, which starts with E2, as neither.
            Assert.True(MissionTagList.IsProductTag("3034257BF7194E4000001A85"));
            Assert.False(MissionTagList.IsShippingTag("3034257BF7194E4000001A85"));
            Assert.True(MissionTagList.IsShippingTag("3114257BF700000000000001"));
            Assert.False(MissionTagList.IsProductTag("3114257BF700000000000001"));
            Assert.False(MissionTagList.IsProductTag("E2801105200074C0A1B2C3D4"));
            Assert.False(MissionTagList.IsShippingTag("E2801105200074C0A1B2C3D4"));
        }
    }
}
