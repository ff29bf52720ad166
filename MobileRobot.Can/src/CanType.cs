namespace MobileRobot.Can
{
    /// <summary>
    /// CanType
    /// </summary>
    public enum CanType { CAN20A = 0, CAN20B = 16 }
}
