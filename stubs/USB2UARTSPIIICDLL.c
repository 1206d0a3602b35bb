/*
 * Stand-in for USB2UARTSPIIICDLL.dll, the native DLL of the USB-to-UART/SPI/I2C adapter, which is
 * a device and a Windows binary that can't be had here. It exports the functions that Driver.cs
 * declares and acts as adapters 0 to 9, each wired to itself: UART TX to RX, the SPI and I2C
 * masters to the adapter's own slaves, GPIO pins that keep the level they were set to. Every
 * answer is computed from what the caller sent. Adapter.targets builds it with gcc.
 */
#include <string.h>

#define ADAPTERS 10
#define MAX_LEN 4096

typedef struct
{
    unsigned char data[MAX_LEN];
    unsigned int len, pos;
} Buffer;

typedef struct
{
    int open;
    int iicSlave; /* address at which the adapter's own I2C slave answers, -1 for none */
    Buffer uart, spiToSlave, spiReply, iicToSlave, iicReply;
    unsigned int io[8];
} Adapter;

static Adapter adapters[ADAPTERS];

/* The adapter, or 0 when it isn't open or len is over the maximum. */
static Adapter *get(int UsbIndex, unsigned int len)
{
    if (UsbIndex < 0 || UsbIndex >= ADAPTERS || !adapters[UsbIndex].open || len > MAX_LEN)
        return 0;
    return &adapters[UsbIndex];
}

/* Queues len bytes; fails when they don't fit. */
static int put(Buffer *b, const unsigned char *src, unsigned int len)
{
    if (len > MAX_LEN - b->len)
        return 0;
    memcpy(b->data + b->len, src, len);
    b->len += len;
    return 1;
}

/* Hands back up to len queued bytes and returns their count. */
static int take(Buffer *b, unsigned char *dst, unsigned int len)
{
    if (len > b->len)
        len = b->len;
    memcpy(dst, b->data, len);
    memmove(b->data, b->data + len, b->len - len);
    b->len -= len;
    return (int)len;
}

/* Sets the reply that the master reads next. */
static int preload(Buffer *b, const unsigned char *src, unsigned int len)
{
    memcpy(b->data, src, len);
    b->len = len;
    b->pos = 0;
    return 1;
}

/* Clocks len bytes of the preloaded reply in, 0xFF past its end. */
static int clockIn(Buffer *b, unsigned char *dst, unsigned int len)
{
    for (unsigned int i = 0; i < len; i++)
        dst[i] = b->pos < b->len ? b->data[b->pos++] : 0xFF;
    return 1;
}

static int acks(Adapter *a, unsigned int addr)
{
    return a->iicSlave >= 0 && addr == (unsigned int)a->iicSlave;
}

int OpenUsb(int UsbIndex)
{
    if (UsbIndex < 0 || UsbIndex >= ADAPTERS)
        return 0;
    memset(&adapters[UsbIndex], 0, sizeof(Adapter));
    adapters[UsbIndex].open = 1;
    adapters[UsbIndex].iicSlave = -1;
    return 1;
}

int CloseUsb(int UsbIndex)
{
    Adapter *a = get(UsbIndex, 0);
    if (a)
        memset(a, 0, sizeof(Adapter));
    return a != 0;
}

int ConfigUARTParam(unsigned int baudRate, unsigned int parity, unsigned int stopBits, int UsbIndex)
{
    return get(UsbIndex, 0) != 0;
}

int ConfigSPIParam(unsigned int rate, unsigned int firstBit, unsigned int subMode, int UsbIndex)
{
    return get(UsbIndex, 0) != 0;
}

int ConfigSPIParamSlave(unsigned int CSEn, unsigned int firstBit, unsigned int subMode, int UsbIndex)
{
    return get(UsbIndex, 0) != 0;
}

int ConfigIICParam(unsigned int rate, int UsbIndex)
{
    return get(UsbIndex, 0) != 0;
}

int ConfigIICParamSlave(unsigned char addr, int UsbIndex)
{
    Adapter *a = get(UsbIndex, 0);
    if (a)
        a->iicSlave = addr;
    return a != 0;
}

int UARTSendData(unsigned char *sendBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a && put(&a->uart, sendBuf, len);
}

int UARTRcvData(unsigned char *rcvBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a ? take(&a->uart, rcvBuf, len) : -1;
}

int SPISendData(unsigned int startCS, unsigned int endCS, unsigned char *sendBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a && put(&a->spiToSlave, sendBuf, len);
}

int SPIRcvData(unsigned int startCS, unsigned int endCS, unsigned char *rcvBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a && clockIn(&a->spiReply, rcvBuf, len);
}

int SPISendDataSlave(unsigned char *sendBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a && preload(&a->spiReply, sendBuf, len);
}

int SPIRcvDataSlave(unsigned char *rcvBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a ? take(&a->spiToSlave, rcvBuf, len) : -1;
}

/* With startBit the first byte is the address byte: the 7-bit address shifted left, R/W bit 0. */
int IICSendData(int startBit, int stopBit, unsigned char *sendBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    if (!a)
        return 0;
    if (startBit)
    {
        if (len == 0 || !acks(a, sendBuf[0] >> 1))
            return 0;
        sendBuf++;
        len--;
    }
    return put(&a->iicToSlave, sendBuf, len);
}

int IICRcvData(int stopBit, unsigned char *rcvBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a && clockIn(&a->iicReply, rcvBuf, len);
}

int IICSendDataSlave(unsigned char *sendBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a && preload(&a->iicReply, sendBuf, len);
}

int IICRcvDataSlave(unsigned char *rcvBuf, unsigned int len, int UsbIndex)
{
    Adapter *a = get(UsbIndex, len);
    return a ? take(&a->iicToSlave, rcvBuf, len) : -1;
}

int IICGetSlaveAck(unsigned char addrMod, unsigned int addr, int UsbIndex)
{
    Adapter *a = get(UsbIndex, 0);
    return a && acks(a, addr);
}

int IICDirectSend(unsigned char addrMod, unsigned int addr, unsigned char *sendBuf, unsigned int slen, int UsbIndex)
{
    Adapter *a = get(UsbIndex, slen);
    return a && acks(a, addr) && put(&a->iicToSlave, sendBuf, slen);
}

int IICDirectRead(unsigned char addrMod, unsigned int addr, unsigned char *rcvBuf, unsigned int rlen, int UsbIndex)
{
    Adapter *a = get(UsbIndex, rlen);
    return a && acks(a, addr) && clockIn(&a->iicReply, rcvBuf, rlen);
}

/* IONum 0 to 7: an output (IODir 1) takes IOBit; an input returns the level the pin last held. */
int IOSetAndRead(unsigned int IONum, unsigned int IODir, unsigned int IOBit, int UsbIndex)
{
    Adapter *a = get(UsbIndex, 0);
    if (!a || IONum > 7)
        return 0;
    if (IODir == 1)
    {
        a->io[IONum] = IOBit != 0;
        return 1;
    }
    return (int)a->io[IONum];
}
