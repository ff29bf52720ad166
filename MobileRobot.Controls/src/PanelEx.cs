namespace MobileRobot.Controls
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// A panel whose double buffering can be set from outside
    /// </summary>
    public class PanelEx : Panel
    {
        public PanelEx(IContainer container)
        {
            container.Add(this);
        }

        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }
    }
}
