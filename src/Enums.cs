namespace WindowsFormsApp1
{
    /// <summary>
    /// I2C clock rate as the adapter's DLL takes it in ConfigIICParam.
    /// </summary>
    public enum I2cRate
    {
        IIC_Rate_100K = 6,
    }

    /// <summary>
    /// I2C addressing mode as the adapter's DLL takes it in the addrMod argument.
    /// </summary>
    public enum I2cAddrmod
    {
        IIC_ADDRMOD_7BIT = 0,
    }

    public enum SensorType
    {
        HAF2x,
    }
}
