using System;

namespace WindowsFormsApp1
{
    /// <summary>
    /// Reads the flow sensor over I2C through adapter 0, whose own I2C slave stands in for the
    /// sensor: each argument is a raw reading (0 to 65535) that the slave answers with.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Sensor sensor = new Sensor();
            UserAppliacation app = new UserAppliacation();

            sensor.isopened = Driver.OpenUsb(0);
            if (!sensor.isopened)
            {
                Console.WriteLine("The adapter could not be opened.");
                return;
            }
            Driver.ConfigIICParam((uint)sensor.rate, 0);
            Driver.ConfigIICParamSlave((byte)sensor.addr, 0);

            foreach (string arg in args)
            {
                // The sensor answers high byte first, followed by the CRC-8 of the two bytes.
                ushort raw = ushort.Parse(arg);
                byte[] reply = { (byte)(raw >> 8), (byte)raw, 0 };
                reply[2] = Sensor.Crc8sfm3119(reply, 0, 2);
                Driver.IICSendDataSlave(reply, 3, 0);

                byte[] rcv = new byte[3];
                if (!Driver.IICGetSlaveAck((byte)sensor.addrmod, sensor.addr, 0)
                    || !Driver.IICDirectRead((byte)sensor.addrmod, sensor.addr, rcv, 3, 0))
                {
                    Console.WriteLine("{0}: the sensor does not answer.", arg);
                    continue;
                }
                if (rcv[2] != Sensor.Crc8sfm3119(rcv, 0, 2))
                {
                    Console.WriteLine("{0}: CRC mismatch, reading skipped.", arg);
                    continue;
                }
                ushort value = Sensor.SwapUInt16(BitConverter.ToUInt16(rcv, 0));
                Console.WriteLine("{0} {1}", value, app.SoftAverageX(value, 3));
            }

            Driver.CloseUsb(0);
        }
    }
}
