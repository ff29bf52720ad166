using System.IO.Ports;

namespace MobileRobot.Can
{
    /******************************************************************************************************************************
    ******************************************************************************************************************************/
    /** CanDataTransmittedEventHandler
    *******************************************************************************************************************************/
    public delegate void CanDataTransmittedEventHandler(CanDataTransmittedEventArgs e);

    /// <summary>
    /// Data transmitted to the CAN adapter
    /// </summary>
    public class CanDataTransmittedEventArgs : System.EventArgs
    {
    }
}
