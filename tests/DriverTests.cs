/*
 * Exercises Driver against adapter 0 by sending on one side and reading on the other: UART
 * loopback, SPI and I2C between the adapter's master and slave, and a GPIO pin. Every test opens
 * adapter 0 first and closes it last, so the next test starts from a closed adapter.
 */
using Xunit;

namespace WindowsFormsApp1.Tests
{
    /// <summary>
    /// Round trips through Driver on adapter 0, whose stand-in in stubs/ is wired to itself.
    /// One class, so the tests that share the adapter run one after another.
    /// </summary>
    public class DriverTests
    {
        [Fact]
        public void OpenAndCloseGateTheCalls()
        {
            // Index 9 was never opened, so configuring fails and the receive call returns -1
            // instead of a byte count.
            Assert.False(Driver.ConfigUARTParam(9600, 0, 1, 9));
            Assert.Equal(-1, Driver.UARTRcvData(new byte[1], 1, 9));
            Assert.True(Driver.OpenUsb(0));
            Assert.True(Driver.ConfigUARTParam(9600, 0, 1, 0));
            Assert.True(Driver.CloseUsb(0));
            // After CloseUsb the same call on adapter 0 fails again, so closing undoes the open.
            Assert.False(Driver.ConfigUARTParam(9600, 0, 1, 0));
        }

        [Fact]
        public void UartReceivesWhatItSent()
        {
            Assert.True(Driver.OpenUsb(0));
            Assert.True(Driver.ConfigUARTParam(9600, 0, 1, 0));
            Assert.True(Driver.UARTSendData(new byte[] { 1, 2, 3 }, 3, 0));
            byte[] rcv = new byte[8];
            // The 8-byte buffer is only an upper bound; the call returns the 3 bytes actually
            // sent.
            Assert.Equal(3, Driver.UARTRcvData(rcv, 8, 0));
            Assert.Equal(new byte[] { 1, 2, 3 }, new[] { rcv[0], rcv[1], rcv[2] });
            Assert.True(Driver.CloseUsb(0));
        }

        [Fact]
        public void SpiMasterAndSlaveExchange()
        {
            Assert.True(Driver.OpenUsb(0));
            Assert.True(Driver.ConfigSPIParam(0, 0, 0, 0));
            Assert.True(Driver.ConfigSPIParamSlave(1, 0, 0, 0));
            Assert.True(Driver.SPISendData(1, 1, new byte[] { 0x10, 0x20 }, 2, 0));
            byte[] slaveRcv = new byte[4];
            // The slave gets both bytes the master sent and returns 2 for its 4-byte buffer.
            Assert.Equal(2, Driver.SPIRcvDataSlave(slaveRcv, 4, 0));
            Assert.Equal(0x20, slaveRcv[1]);

            Assert.True(Driver.SPISendDataSlave(new byte[] { 0xA5 }, 1, 0));
            byte[] masterRcv = new byte[2];
            Assert.True(Driver.SPIRcvData(1, 1, masterRcv, 2, 0));
            // The slave queued only 0xA5, so the master's second byte reads 0xFF.
            Assert.Equal(new byte[] { 0xA5, 0xFF }, masterRcv);
            Assert.True(Driver.CloseUsb(0));
        }

        [Fact]
        public void IicDirectTransfersReachTheSlaveThatAcks()
        {
            byte addrmod = (byte)I2cAddrmod.IIC_ADDRMOD_7BIT;
            Assert.True(Driver.OpenUsb(0));
            Assert.True(Driver.ConfigIICParam((uint)I2cRate.IIC_Rate_100K, 0));
            Assert.True(Driver.ConfigIICParamSlave(0x40, 0));
            Assert.True(Driver.IICGetSlaveAck(addrmod, 0x40, 0));
            // Only the address given to ConfigIICParamSlave acks; 0x41 gets none, and a direct
            // send to it fails.
            Assert.False(Driver.IICGetSlaveAck(addrmod, 0x41, 0));
            Assert.False(Driver.IICDirectSend(addrmod, 0x41, new byte[] { 7 }, 1, 0));

            Assert.True(Driver.IICDirectSend(addrmod, 0x40, new byte[] { 7, 8 }, 2, 0));
            byte[] slaveRcv = new byte[4];
            Assert.Equal(2, Driver.IICRcvDataSlave(slaveRcv, 4, 0));
            Assert.Equal(8, slaveRcv[1]);

            Assert.True(Driver.IICSendDataSlave(new byte[] { 0x12, 0x34 }, 2, 0));
            byte[] masterRcv = new byte[2];
            Assert.True(Driver.IICDirectRead(addrmod, 0x40, masterRcv, 2, 0));
            Assert.Equal(new byte[] { 0x12, 0x34 }, masterRcv);
            Assert.True(Driver.CloseUsb(0));
        }

        [Fact]
        public void IicTransactionSplitByStartAndStopFlags()
        {
            Assert.True(Driver.OpenUsb(0));
            Assert.True(Driver.ConfigIICParamSlave(0x40, 0));
            // The first byte is the 7-bit address shifted left one bit, 0x41 << 1 = 0x82; nothing
            // acks it, so this opening chunk fails.
            Assert.False(Driver.IICSendData(true, false, new byte[] { 0x41 << 1, 1 }, 2, 0));
            Assert.True(Driver.IICSendData(true, false, new byte[] { 0x40 << 1, 1 }, 2, 0));
            // With start false and stop true, this chunk continues the open transfer to 0x40 and
            // ends it.
            Assert.True(Driver.IICSendData(false, true, new byte[] { 2 }, 1, 0));
            byte[] slaveRcv = new byte[4];
            Assert.Equal(2, Driver.IICRcvDataSlave(slaveRcv, 4, 0));
            // The slave sees the data of both chunks joined, without the address byte.
            Assert.Equal(new byte[] { 1, 2 }, new[] { slaveRcv[0], slaveRcv[1] });

            Assert.True(Driver.IICSendDataSlave(new byte[] { 0x55 }, 1, 0));
            byte[] masterRcv = new byte[1];
            Assert.True(Driver.IICRcvData(true, masterRcv, 1, 0));
            Assert.Equal(0x55, masterRcv[0]);
            Assert.True(Driver.CloseUsb(0));
        }

        [Fact]
        public void GpioInputReadsTheLevelLastSet()
        {
            Assert.True(Driver.OpenUsb(0));
            // Before any level is set, reading pin 3 with the second argument 0 returns false.
            Assert.False(Driver.IOSetAndRead(3, 0, 0, 0));
            // With the second argument 1 the call sets pin 3 to the third argument and returns
            // true, even when that level is 0, as at 179.
            Assert.True(Driver.IOSetAndRead(3, 1, 1, 0));
            Assert.True(Driver.IOSetAndRead(3, 0, 0, 0));
            Assert.True(Driver.IOSetAndRead(3, 1, 0, 0));
            // Reading again returns the low level set just before.
            Assert.False(Driver.IOSetAndRead(3, 0, 0, 0));
            Assert.True(Driver.CloseUsb(0));
        }
    }
}
