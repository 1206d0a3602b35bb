/*
 * Checks Sensor's checksum, CRC-8 and byte-swap helpers with fixed numbers, and the running
 * average that UserAppliacation keeps across SoftAverageX calls.
 */
using System.Linq;
using Xunit;

namespace WindowsFormsApp1.Tests
{
    public class SensorTests
    {
        [Fact]
        public void CheckSumAddsFirstLenBytesModulo65536()
        {
            byte[] bytes = Enumerable.Repeat((byte)0xFF, 300).ToArray();
            // 258 * 255 = 65790, which wraps to 254; the bytes past len are left out.
            Assert.Equal(254, Sensor.CheckSum(bytes, 258));
        }

        [Fact]
        public void Crc8sfm3119OfWholeBufferAndOfRange()
        {
            Assert.Equal(0x92, Sensor.Crc8sfm3119(new byte[] { 0xBE, 0xEF }));
            byte[] longer = { 0x00, 0xBE, 0xEF, 0x00 };
            // Only bytes 1 and 2 are checked, so the zero padding around them leaves the result at
            // 0x92.
            Assert.Equal(0x92, Sensor.Crc8sfm3119(longer, 1, 2));
            // Given only a start offset, the CRC runs to the end of the buffer.
            Assert.Equal(Sensor.Crc8sfm3119(new byte[] { 0xBE, 0xEF, 0x00 }), Sensor.Crc8sfm3119(longer, 1));
        }

        [Fact]
        public void Crc8sfm3119ReturnsZeroOnBadInput()
        {
            byte[] buffer = { 0xBE, 0xEF };
            Assert.Equal(0, Sensor.Crc8sfm3119(null));
            Assert.Equal(0, Sensor.Crc8sfm3119(new byte[0]));
            Assert.Equal(0, Sensor.Crc8sfm3119(buffer, -1, 1));
            // A range past the end, 1 + 2 > 2 bytes, gives 0 rather than throwing, as do null,
            // empty and a negative offset.
            Assert.Equal(0, Sensor.Crc8sfm3119(buffer, 1, 2));
        }

        [Fact]
        public void SwapsReverseTheBytes()
        {
            Assert.Equal(0x3412, Sensor.SwapUInt16(0x1234));
            Assert.Equal(0x44332211u, Sensor.SwapUInt32(0x11223344));
        }

        [Fact]
        public void SoftAverageXWarmsUpThenAveragesLastNum()
        {
            UserAppliacation app = new UserAppliacation();
            Assert.Equal(3f, app.SoftAverageX(3, 3));
            // Until num values have come in, it averages all seen so far, (3 + 6) / 2 = 4.5; after
            // that only the last three, (6 + 9 + 12) / 3 = 9.
            Assert.Equal(4.5f, app.SoftAverageX(6, 3));
            Assert.Equal(6f, app.SoftAverageX(9, 3));
            Assert.Equal(9f, app.SoftAverageX(12, 3));
            Assert.Equal(12f, app.SoftAverageX(15, 3));
        }
    }
}
