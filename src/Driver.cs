/*
 * Declares the managed entry points into the native USB2UARTSPIIICDLL library, so the rest of the
 * program can open a USB adapter, configure it for UART, SPI or IIC, move bytes and drive IO
 * lines. Each method is a static extern bound by DllImport to the native export of the same name.
 * Each one takes an UsbIndex that picks the adapter, so a caller passes the same index to OpenUsb,
 * then to the config and transfer calls, and finally to CloseUsb.
 */
using System.Runtime.InteropServices;

namespace WindowsFormsApp1
{
    /// <summary>
    /// Holds no state of its own; results come back only through the return values and the buffers
    /// the native side fills.
    /// </summary>
    public class Driver
    {
        /// <summary>
        /// With default marshalling the bool return maps to a four-byte Win32 BOOL, and the same
        /// holds for every bool-returning call here.
        /// </summary>
        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "OpenUsb")]
        public static extern bool OpenUsb(int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "CloseUsb")]
        public static extern bool CloseUsb(int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "ConfigUARTParam")]
        public static extern bool ConfigUARTParam(uint baudRate, uint parity, uint stopBits, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "ConfigSPIParam")]
        public static extern bool ConfigSPIParam(uint rate, uint firstBit, uint subMode, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "ConfigSPIParamSlave")]
        public static extern bool ConfigSPIParamSlave(uint CSEn, uint firstBit, uint subMode, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "ConfigIICParam")]
        public static extern bool ConfigIICParam(uint rate, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "ConfigIICParamSlave")]
        public static extern bool ConfigIICParamSlave(byte addr, int UsbIndex);

        /// <summary>
        /// The byte array is passed as a pointer with no length attached, so len is the only bound
        /// the native side gets and must not exceed sendBuf.Length.
        /// </summary>
        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "UARTSendData")]
        public static extern bool UARTSendData(byte[] sendBuf, uint len, int UsbIndex);

        /// <summary>
        /// Returns an int rather than a bool, as do SPIRcvDataSlave and IICRcvDataSlave; the caller
        /// allocates rcvBuf with at least len bytes.
        /// </summary>
        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "UARTRcvData")]
        public static extern int UARTRcvData(byte[] rcvBuf, uint len, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "SPISendData")]
        public static extern bool SPISendData(uint startCS, uint endCS, byte[] sendBuf, uint len, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "SPIRcvData")]
        public static extern bool SPIRcvData(uint startCS, uint endCS, byte[] rcvBuf, uint len, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "SPISendDataSlave")]
        public static extern bool SPISendDataSlave(byte[] sendBuf, uint len, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "SPIRcvDataSlave")]
        public static extern int SPIRcvDataSlave(byte[] rcvBuf, uint len, int UsbIndex);

        /// <summary>
        /// The bool startBit and stopBit parameters are also marshalled as four-byte BOOL values by
        /// default.
        /// </summary>
        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "IICSendData")]
        public static extern bool IICSendData(bool startBit, bool stopBit, byte[] sendBuf, uint len, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "IICRcvData")]
        public static extern bool IICRcvData(bool stopBit, byte[] rcvBuf, uint len, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "IICSendDataSlave")]
        public static extern bool IICSendDataSlave(byte[] sendBuf, uint len, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "IICRcvDataSlave")]
        public static extern int IICRcvDataSlave(byte[] rcvBuf, uint len, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "IICGetSlaveAck")]
        public static extern bool IICGetSlaveAck(byte addrMod, uint addr, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "IICDirectSend")]
        public static extern bool IICDirectSend(byte addrMod, uint addr, byte[] sendBuf, uint slen, int UsbIndex);

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "IICDirectRead")]
        public static extern bool IICDirectRead(byte addrMod, uint addr, byte[] rcvBuf, uint rlen, int UsbIndex);        

        [DllImport("USB2UARTSPIIICDLL.dll", EntryPoint = "IOSetAndRead")]
        public static extern bool IOSetAndRead(uint IONum, uint IODir, uint IOBit, int UsbIndex);
    }
}
