namespace MobileRobot.Can
{
    /// <summary>
    /// Serial port speed
    /// </summary>
    public enum PortSpeed { LowSpeed=1, HighSpeed  = 2}
}
