/*
 * Shows eight small black labels around the selected control and turns mouse drags into changes of
 * that control's Bounds. The labels are placed in the control's parent. A mouse-down on the
 * control or on a handle records a screen start point and the starting bounds. Each later
 * left-button move rebuilds the bounds from those, not from the previous move. The first move
 * raises BeginDraging and the next mouse-up raises EndDraging.
 */
namespace MobileRobot.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Selects a wired control on click, moves it by dragging and resizes it by the eight handles
    /// shown around it. BeginDraging and EndDraging are raised with the dragged control as sender.
    /// </summary>
    public class PickBox : Component
    {
        private const int BoxSize = 7;
        /// <summary>
        /// Resizing never brings a moving side closer than 21 pixels, three handle widths, to the
        /// opposite side.
        /// </summary>
        private const int MinimumSize = 3 * BoxSize;

        // Handles clockwise from the top left corner; which edges each one moves
        private static readonly Cursor[] HandleCursors = new Cursor[] {
            Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE,
            Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE };
        /// <summary>
        /// Indexed by handle number: handle 0 (top left) moves left and top, handle 4 (bottom
        /// right) moves right and bottom, handle 7 (left middle) only the left edge.
        /// </summary>
        private static readonly bool[] MovesLeft = { true, false, false, false, false, false, true, true };
        private static readonly bool[] MovesTop = { true, true, true, false, false, false, false, false };
        private static readonly bool[] MovesRight = { false, false, true, true, true, false, false, false };
        private static readonly bool[] MovesBottom = { false, false, false, false, true, true, true, false };

        public event EventHandler BeginDraging;
        public event EventHandler EndDraging;

        private Label[] _handles;
        private Control _selected;
        private Point _start;
        private Rectangle _startBounds;
        private bool _draging;
        /// <summary>
        /// -1 while the control itself is dragged, otherwise the index of the grabbed handle taken
        /// from its Tag.
        /// </summary>
        private int _handle;

        public PickBox()
        {
            _handles = new Label[8];
            for (int i = 0; i < _handles.Length; i++)
            {
                _handles[i] = new Label();
                _handles[i].Size = new Size(BoxSize, BoxSize);
                _handles[i].BackColor = Color.Black;
                _handles[i].Cursor = HandleCursors[i];
                _handles[i].Tag = i;
                _handles[i].MouseDown += new MouseEventHandler(OnHandleMouseDown);
                _handles[i].MouseMove += new MouseEventHandler(OnMouseMove);
                _handles[i].MouseUp += new MouseEventHandler(OnMouseUp);
            }
        }

        /// <summary>
        /// Wiring a control again replaces its earlier wiring.
        /// </summary>
        public void WireControl(Control control)
        {
            // Removing before adding means a control wired twice still gets each handler once;
            // removing a handler that was never added does nothing.
            control.Click -= new EventHandler(OnControlClick);
            control.Click += new EventHandler(OnControlClick);
            control.MouseDown -= new MouseEventHandler(OnControlMouseDown);
            control.MouseDown += new MouseEventHandler(OnControlMouseDown);
            control.MouseMove -= new MouseEventHandler(OnMouseMove);
            control.MouseMove += new MouseEventHandler(OnMouseMove);
            control.MouseUp -= new MouseEventHandler(OnMouseUp);
            control.MouseUp += new MouseEventHandler(OnMouseUp);
            control.ParentChanged -= new EventHandler(OnControlParentChanged);
            control.ParentChanged += new EventHandler(OnControlParentChanged);
        }

        // The handles go with a selected control that is cut or deleted
        private void OnControlParentChanged(object sender, EventArgs e)
        {
            // Only a selected control whose Parent became null takes the handles away; a move to
            // another parent leaves them until the next Select.
            if (sender != _selected || _selected.Parent != null)
                return;
            foreach (Label handle in _handles)
                if (handle.Parent != null) handle.Parent.Controls.Remove(handle);
        }

        private void Select(Control control)
        {
            _selected = control;
            foreach (Label handle in _handles)
            {
                // Handles must be siblings of the control so their Location shares coordinates
                // with its Bounds; BringToFront keeps them drawn above it.
                if (handle.Parent != control.Parent)
                {
                    if (handle.Parent != null) handle.Parent.Controls.Remove(handle);
                    control.Parent.Controls.Add(handle);
                }
                handle.BringToFront();
            }
            MoveHandles();
        }

        private void MoveHandles()
        {
            Rectangle r = _selected.Bounds;
            // Three positions per axis: just outside the near edge, centred, and at the far edge;
            // Left 100 and Width 50 give x 93, 121 and 150.
            int[] x = { r.Left - BoxSize, r.Left + (r.Width - BoxSize) / 2, r.Right };
            int[] y = { r.Top - BoxSize, r.Top + (r.Height - BoxSize) / 2, r.Bottom };
            // Column and row of each handle, clockwise from the top left, in the same order as
            // HandleCursors and the Moves arrays.
            int[] column = { 0, 1, 2, 2, 2, 1, 0, 0 };
            int[] row = { 0, 0, 0, 1, 2, 2, 2, 1 };
            for (int i = 0; i < _handles.Length; i++)
                _handles[i].Location = new Point(x[column[i]], y[row[i]]);
        }

        private void OnControlClick(object sender, EventArgs e)
        {
            Select((Control)sender);
        }

        private void OnControlMouseDown(object sender, MouseEventArgs e)
        {
            Select((Control)sender);
            // Select must run first, since StartDrag reads the bounds of _selected.
            StartDrag(-1, ((Control)sender).PointToScreen(e.Location));
        }

        private void OnHandleMouseDown(object sender, MouseEventArgs e)
        {
            // A handle drag keeps the current selection, which the handles surround.
            StartDrag((int)((Label)sender).Tag, ((Control)sender).PointToScreen(e.Location));
        }

        private void StartDrag(int handle, Point start)
        {
            _handle = handle;
            _start = start;
            _startBounds = _selected.Bounds;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Moves reported by other wired controls are ignored; any Label sender is taken as a
            // handle.
            if (e.Button != MouseButtons.Left || _selected == null || (sender != _selected && !(sender is Label)))
                return;

            if (!_draging)
            {
                _draging = true;
                if (BeginDraging != null) BeginDraging(_selected, EventArgs.Empty);
            }

            // Screen coordinates stay fixed while the control moves under the pointer, unlike its
            // client coordinates.
            Point position = ((Control)sender).PointToScreen(e.Location);
            int dx = position.X - _start.X;
            int dy = position.Y - _start.Y;
            Rectangle r = _startBounds;
            if (_handle < 0)
                r.Offset(dx, dy);
            else
            {
                // The left edge can move right by at most Width - 21; Width 50 and dx 40 on handle
                // 0 move it by 29, leaving width 21.
                int left = r.Left + (MovesLeft[_handle] ? Math.Min(dx, r.Width - MinimumSize) : 0);
                int top = r.Top + (MovesTop[_handle] ? Math.Min(dy, r.Height - MinimumSize) : 0);
                int right = r.Right + (MovesRight[_handle] ? Math.Max(dx, MinimumSize - r.Width) : 0);
                int bottom = r.Bottom + (MovesBottom[_handle] ? Math.Max(dy, MinimumSize - r.Height) : 0);
                r = Rectangle.FromLTRB(left, top, right, bottom);
            }
            _selected.Bounds = r;
            MoveHandles();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // A click with no movement never set _draging, so it raises no EndDraging.
            if (!_draging)
                return;
            _draging = false;
            if (EndDraging != null) EndDraging(_selected, EventArgs.Empty);
        }
    }
}
