/*
 * Exposes the range, position, enabled and visible settings of the panel's horizontal and vertical
 * scroll bars as plain properties. Each property reads and writes straight through to the base
 * class's HorizontalScroll or VerticalScroll object. The panel stores nothing itself.
 */
namespace MobileRobot.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// A panel whose scroll bars are set through its own properties
    /// </summary>
    public class ScrollablePanel : Panel
    {
        public int AutoScrollHorizontalMaximum
        {
            get { return HorizontalScroll.Maximum; }
            set { HorizontalScroll.Maximum = value; }
        }

        public int AutoScrollHorizontalMinimum
        {
            get { return HorizontalScroll.Minimum; }
            set { HorizontalScroll.Minimum = value; }
        }

        public int AutoScrollHPos
        {
            get { return HorizontalScroll.Value; }
            // Setting a value outside the bar's Minimum to Maximum range makes the scroll
            // properties throw ArgumentOutOfRangeException, so set the range before the position.
            set { HorizontalScroll.Value = value; }
        }

        public int AutoScrollVerticalMaximum
        {
            get { return VerticalScroll.Maximum; }
            set { VerticalScroll.Maximum = value; }
        }

        public int AutoScrollVerticalMinimum
        {
            get { return VerticalScroll.Minimum; }
            set { VerticalScroll.Minimum = value; }
        }

        public int AutoScrollVPos
        {
            get { return VerticalScroll.Value; }
            // The same range rule as the horizontal position applies here, against the vertical
            // bar's Minimum and Maximum.
            set { VerticalScroll.Value = value; }
        }

        public bool EnableAutoScrollHorizontal
        {
            get { return HorizontalScroll.Enabled; }
            set { HorizontalScroll.Enabled = value; }
        }

        public bool EnableAutoScrollVertical
        {
            get { return VerticalScroll.Enabled; }
            set { VerticalScroll.Enabled = value; }
        }

        /// <summary>
        /// When AutoScroll is on, the panel's own layout also sets scroll bar visibility and range,
        /// and can replace what is written through these properties.
        /// </summary>
        public bool VisibleAutoScrollHorizontal
        {
            get { return HorizontalScroll.Visible; }
            set { HorizontalScroll.Visible = value; }
        }

        public bool VisibleAutoScrollVertical
        {
            get { return VerticalScroll.Visible; }
            set { VerticalScroll.Visible = value; }
        }
    }
}
