namespace MobileRobot.Can
{
    /******************************************************************************************************************************
    ******************************************************************************************************************************/
    /** CanErrorReceivedEventHandler
    *******************************************************************************************************************************/
    public delegate void CanErrorReceivedEventHandler(CanErrorReceivedEventArgs e);

    /// <summary>
    /// Error reported by the CAN adapter
    /// </summary>
    public class CanErrorReceivedEventArgs : System.EventArgs
    {
    }
}
