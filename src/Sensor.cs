/*
 * Provides byte-level helpers for sensor frames: an additive checksum, a CRC-8 and byte-order
 * swaps, plus a class holding per-sensor connection settings.
 */
using System.Windows.Forms;

namespace WindowsFormsApp1
{
    public class Sensor
    {
        /// <summary>
        /// Adds the first len bytes into a ushort that wraps modulo 65536, so {0xFF,0xFF,0x02}
        /// gives 0x0201; a len above bytes.Length throws IndexOutOfRangeException.
        /// </summary>
        public static ushort CheckSum(byte[] bytes, ushort len)
        {
            ushort sum = 0;
            for (int i = 0; i < len; ++i)
            {
                sum += bytes[i];
            }
            return sum;
        }

        public static byte Crc8sfm3119(byte[] buffer, int start = 0, int len = 0)
        {
            int end;
            byte crc;
            int index;
            byte result;

            if (buffer == null || buffer.Length == 0)
                result = 0;

            else if (start < 0)
                result = 0;

            else
            {
                // A len of zero means from start to the end of the buffer.
                if (len == 0)
                    len = buffer.Length - start;

                end = start + len;
                if (end > buffer.Length)
                    result = 0;

                else
                {
                    // Starts at 0xFF, shifts MSB first with feedback 49 (0x31) and applies no
                    // final XOR; the invalid-input cases above also return 0, which looks the same
                    // as a computed zero.
                    crc = byte.MaxValue;
                    for (index = start; index < end; ++index)
                    {
                        crc = (byte)(crc ^ buffer[index]);
                        for (int i = 0; i < 8; ++i)
                        {
                            if ((crc & 128) > 0)
                                crc = (byte)((crc << 1) ^ 49);
                            else
                                crc = (byte)(crc << 1);
                        }
                    }
                    result = crc;
                }
            }

            return result;
        }

        public static ushort SwapUInt16(ushort n)
        {
            return (ushort)(((n & 0xFF) << 8) | (n >> 8 & 0xFF));
        }

        public static uint SwapUInt32(uint n)
        {
            // Swaps the bytes of each half and exchanges the halves, so 0x12345678 becomes
            // 0x78563412.
            return (uint)SwapUInt16((ushort)n) << 16 | SwapUInt16((ushort)(n >> 16));
        }

        public bool factorymode = false;
        public bool continuemode = false;
        public bool isopened = false;
        public uint addr = 1;
        public I2cRate rate = I2cRate.IIC_Rate_100K;
        public I2cAddrmod addrmod = I2cAddrmod.IIC_ADDRMOD_7BIT;
        public int flowmin = 0;
        public int flowmax = 30;
        public SensorType sensortype = SensorType.HAF2x;
    };

}
