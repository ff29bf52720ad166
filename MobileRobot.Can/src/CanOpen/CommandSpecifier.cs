namespace MobileRobot.Can.CanOpen
{
    /// <summary>
    /// CanOpen CommandSpecifier
    /// </summary>
    public enum CommandSpecifier
    {
        /// <summary>
        /// Start remote node
        /// </summary>
        StartRemoteNode = 1,//Start remote node

        /// <summary>
        /// Stop remote node
        /// </summary>
        StopRemoteNode = 2,//Stop remote node

        /// <summary>
        /// Enter pre-operational
        /// </summary>
        EnterPreOperational = 128,//Enter pre-operational

        /// <summary>
        /// Reset node
        /// </summary>
        ResetNode = 129,//Reset node
        
        /// <summary>
        /// Reset communication
        /// </summary>
        ResetCommunication = 130//Reset communication
    }
}
