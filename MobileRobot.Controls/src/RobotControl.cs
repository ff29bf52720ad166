namespace MobileRobot.Controls
{
    /// <summary>
    /// The polygon control of the robot's start or end outline. Like WorldControl it offers no
    /// cut, copy, delete or disable, since the project needs both outlines.
    /// </summary>
    public class RobotControl : PolygonControl
    {
        public RobotControl() : base()
        {
            _tsCopy.Enabled = false;
            _tsCut.Enabled = false;
            _tsDelete.Enabled = false;
            _tsEnable.Enabled = false;
        }
    }
}
