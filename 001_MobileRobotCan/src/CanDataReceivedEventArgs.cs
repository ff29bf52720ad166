using System.IO.Ports;

namespace MobileRobot.Can
{
    /******************************************************************************************************************************
    ******************************************************************************************************************************/
    /** CanDataReceivedEventHandler
    *******************************************************************************************************************************/
    public delegate void CanDataReceivedEventHandler(CanDataReceivedEventArgs e);

    /// <summary>
    /// Data received from the CAN adapter
    /// </summary>
    public class CanDataReceivedEventArgs : System.EventArgs
    {
    }
}
