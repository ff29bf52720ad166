namespace MobileRobot.Can.CanOpen
{
    #region CanOpenEventHandler
    /// <summary>
    /// CanOpen received event handler
    /// </summary>
    /// <param name="e">CanOpen received data</param>
    public delegate void CanOpenEventHandler(CanOpenEventArgs e);
    #endregion

    #region CanOpenEventArgs
    /// <summary>
    /// CanOpen received data
    /// </summary>
    public class CanOpenEventArgs : System.EventArgs
    {
    }
    #endregion
}
