namespace MobileRobot.Can
{
    /// <summary>
    /// CanMessageType
    /// </summary>
    public enum CanMessageType
    {
        /// <summary>
        /// Ready
        /// </summary>
        Ready = 0,

        /// <summary>
        /// Init
        /// </summary>
        Init = 1,

        /// <summary>
        /// InitMC0_7
        /// </summary>
        InitMC0_7 = 2,
        
        /// <summary>
        /// InitMC8_14
        /// </summary>
        InitMC8_14 = 3,

        /// <summary>
        /// InitTime
        /// </summary>
        InitTime = 4,

        /// <summary>
        /// Disable
        /// </summary>
        Disable = 6,

        /// <summary>
        /// Pause
        /// </summary>
        Pause = 10,

        /// <summary>
        /// Receive
        /// </summary>
        Receive = 11,

        /// <summary>
        /// Transceive
        /// </summary>
        Transceive = 12,

        /// <summary>
        /// Error
        /// </summary>
        Error = 13
    }
}
