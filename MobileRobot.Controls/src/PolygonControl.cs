/*
 * Lets a user view and edit one polygon inside a WinForms control whose clipping region is the
 * polygon's own shape. Two copies are kept: _polygon holds source coordinates with Y pointing up,
 * and _showPolygon holds pixel coordinates with Y pointing down, inset by an _inflat margin and
 * scaled by _zoomX/_zoomY. CreateShowPolygon and UpdateShowPolygon map source to pixels, and
 * RefreshSourcePolygon maps pixels back. RegionUpdate must follow any change to the pixel polygon,
 * because painting reads only the point arrays it caches. Mouse handlers drag single vertices, the
 * context menu adds, removes and rotates vertices, and cut, copy, paste, edit, enable and delete
 * are raised as events for the host.
 */
namespace MobileRobot.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using MobileRobot.LinearAlgebra;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Control that draws a filled polygon with optional vertex handles and clips itself to that
    /// shape so the parent shows through elsewhere.
    /// </summary>
    public class PolygonControl : Control
    {
        // Field
        public const string CLIPBOARD_FORMAT = "PolygonControlInstance";
        /// <summary>
        /// Polygon in source coordinates; set through the Polygon property and rewritten from the
        /// pixel copy by RefreshSourcePolygon.
        /// </summary>
        private Polygon _polygon;
        /// <summary>
        /// Pixel-space copy of _polygon that mouse drags, rotation and refitting edit directly; its
        /// vertex order matches _polygon index for index.
        /// </summary>
        private Polygon _showPolygon;
        /// <summary>
        /// Control location captured when Polygon is assigned; StartOffset measures later movement
        /// from it.
        /// </summary>
        private Point _startLocation;
        /// <summary>
        /// Pixels per source unit on X, computed as (Width - 2 * _inflat) / _polygon.Width.
        /// </summary>
        private double _zoomX;
        private double _zoomY;
        private double _startZoomX;
        private double _startZoomY;
        /// <summary>
        /// Source X that maps to pixel X equal to _inflat (the polygon's MinX when the mapping was
        /// built).
        /// </summary>
        private double _originX;
        /// <summary>
        /// Source Y that maps to pixel Y equal to _inflat (the polygon's MaxY), which flips the Y
        /// axis.
        /// </summary>
        private double _originY;
        /// <summary>
        /// Margin in pixels between the polygon's bounds and the control edge; it also sets the
        /// vertex hit-test half-width and the clip radius of the handles.
        /// </summary>
        private double _inflat;
        private double _handleSize;

        private bool _showHandles;
        /// <summary>
        /// While true, resizing the control rescales the polygon and an outline of the live pixel
        /// polygon is painted.
        /// </summary>
        private bool _draging;
        private bool _enableObject;
        private bool _enableContextMenu;
        private bool _enableRegionUpdate;
        /// <summary>
        /// True between a left press on a vertex and mouse up or leave; the region is then the
        /// whole client rectangle so the vertex can move outside the current shape.
        /// </summary>
        private bool _moveActive;

        /// <summary>
        /// Index of the vertex under the cursor as found by PointSearch, or -1 for none.
        /// </summary>
        private int _movePoint;
        /// <summary>
        /// Vertex that the open context menu acts on, copied from _movePoint when the menu opens
        /// because _movePoint is reset on mouse up and leave.
        /// </summary>
        private int _selectedPoint;

        private Color _colorBack;
        private Color _colorBorder;
        private Color _colorFocus;
        private Color _colorMove;

        private System.Windows.Forms.ContextMenuStrip _menu;
        protected ToolStripMenuItem _tsAddPointNext;
        protected ToolStripMenuItem _tsAddPointBefore;
        protected ToolStripMenuItem _tsRemovePoint;
        protected ToolStripMenuItem _tsRotateRight;
        protected ToolStripMenuItem _tsRotateLeft;
        protected ToolStripMenuItem _tsRefreshObject;
        protected ToolStripMenuItem _tsCut;
        protected ToolStripMenuItem _tsCopy;
        protected ToolStripMenuItem _tsPaste;
        protected ToolStripMenuItem _tsDelete;
        protected ToolStripMenuItem _tsEdit;
        protected ToolStripMenuItem _tsEnable;

        /// <summary>
        /// Pixel points of _showPolygon cached by RegionUpdate; OnPaint fills and outlines these,
        /// so they lag during a vertex drag until the next RegionUpdate.
        /// </summary>
        protected PointF[] polyBack;
        /// <summary>
        /// One 12-sided handle outline per vertex, rebuilt by RegionUpdate only while handles are
        /// shown; OnPaint indexes it by vertex number.
        /// </summary>
        private List<PointF[]> handlePoints;
        private System.ComponentModel.IContainer _components;
        
        // Event
        public event EventHandler PolyCut;
        public event EventHandler PolyCopy;
        public event EventHandler PolyPaste;
        public event EventHandler PolyEdit;
        public event EventHandler PolyDelete;
        public event EventHandler PolyEnable;

        // Property
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        public Polygon Polygon
        {
            // Write pixel edits back first so callers get coordinates that match what is on
            // screen.
            get { RefreshSourcePolygon(); return _polygon; }
            // Assigning builds a fresh pixel polygon at the current control size, round-trips it
            // to the source, reclips, and snapshots location and zoom as the new start state.
            set
            {
                _polygon = value;
                CreateShowPolygon();
                RefreshSourcePolygon();
                RegionUpdate();
                _startLocation = this.Location;
                _startZoomX = _zoomX;
                _startZoomY = _zoomY;
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        public Polygon ShowPolygon
        {
            get { return _showPolygon; }
        }

        public double Inflat
        {
            get { return _inflat; }
            set { _inflat = value; }
        }

        public Point StartLocation
        {
            get { return _startLocation; }
        }

        public double StartZoomX
        {
            get { return _startZoomX; }
        }

        public double StartZoomY
        {
            get { return _startZoomY; }
        }

        /// <summary>
        /// Pixel distance the control has moved since the polygon was last assigned.
        /// </summary>
        public Point StartOffset
        {
            get
            {
                return new Point(this.Location.X - _startLocation.X,
                    this.Location.Y - _startLocation.Y);
            }
        }

        public Point Center
        {
            get
            {
                return new Point(this.Location.X + this.Width / 2,
                    this.Location.Y + this.Height / 2);
            }
        }

        [System.ComponentModel.Category("Polygon")]
        public Color ColorBorder
        {
            get { return _colorBorder; }
            set { _colorBorder = value; }
        }

        [System.ComponentModel.Category("Polygon")]
        public Color ColorFocus
        {
            get { return _colorFocus; }
            set { _colorFocus = value; }
        }

        [System.ComponentModel.Category("Polygon")]
        public Color ColorBack
        {
            get { return _colorBack; }
            set { _colorBack = value; }
        }

        [System.ComponentModel.Category("Polygon")]
        public Color ColorMove
        {
            get { return _colorMove; }
            set { _colorMove = value; }
        }

        [System.ComponentModel.Category("Polygon")]
        public bool ShowHandles
        {
            get { return _showHandles; }
            // Changing handle visibility changes the clip region, so the region is rebuilt
            // immediately.
            set { _showHandles = value; RegionUpdate(); }
        }

        [System.ComponentModel.Category("Polygon")]
        public bool Draging
        {
            get { return _draging; }
            // Ending or starting a drag syncs pixel edits back to the source and repaints so the
            // live outline appears or disappears.
            set { _draging = value; RefreshSourcePolygon(); this.Invalidate(); }
        }

        [System.ComponentModel.Category("Polygon")]
        public bool EnableObject
        {
            get { return _enableObject; }
            set { _enableObject = value; this.Invalidate(); }
        }

        [System.ComponentModel.Category("Polygon")]
        public bool EnableContextMenu
        {
            get { return _enableContextMenu; }
            set { _enableContextMenu = value; }
        }

        [System.ComponentModel.Category("Polygon")]
        public bool EnableRegionUpdate
        {
            // When false, RegionUpdate leaves the control's Region alone but still refreshes the
            // cached paint points.
            get { return _enableRegionUpdate; }
            set { _enableRegionUpdate = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public double ZoomX
        { get { return _zoomX; } }

        [System.ComponentModel.Browsable(false)]
        public double ZoomY
        { get { return _zoomY; } }

        // Constructor
        public PolygonControl()
        {
            // Styles are set before anything else so the transparent background and double
            // buffering apply from the first paint.
            OnSetStyle();
            _inflat = 5;
            _handleSize = 5;
            // -1 means no vertex is under the cursor.
            _movePoint = -1;
            _zoomX = 1;
            _zoomY = 1;

            _enableObject = true;
            _showHandles = true;
            _enableContextMenu = true;
            _enableRegionUpdate = true;

            _colorBack = System.Drawing.Color.Yellow;
            _colorBorder = System.Drawing.Color.Black;
            _colorFocus = System.Drawing.Color.Red;
            _colorMove = System.Drawing.Color.Green;
            
            this.SuspendLayout();

            // Create context menu
            _components = new System.ComponentModel.Container();
            // The handle list must exist before any RegionUpdate, which the Polygon setter calls.
            this.handlePoints = new List<PointF[]>();
            _menu = new ContextMenuStrip(_components);

            // Every menu item is created once here; menu_Opening decides which of them appear each
            // time the menu opens.
            _tsAddPointNext = new ToolStripMenuItem("Add next point", Properties.Resources.add, new EventHandler(OnAddNext));
            _tsAddPointBefore = new ToolStripMenuItem("Add before point", Properties.Resources.add, new EventHandler(OnAddBefore));
            _tsRemovePoint = new ToolStripMenuItem("Remove point", Properties.Resources.remove, new EventHandler(OnRemove));
            _tsRotateRight = new ToolStripMenuItem("Rotate Right", Properties.Resources.rotate, new EventHandler(OnRotateRight), Keys.Control | Keys.R);
            _tsRotateLeft = new ToolStripMenuItem("Rotate Left", Properties.Resources.rotate2, new EventHandler(OnRotateLeft), Keys.Control | Keys.L);
            _tsRefreshObject = new ToolStripMenuItem("Resfresh object", Properties.Resources.refresh, new EventHandler(OnRefreshObject));
            _tsCut = new ToolStripMenuItem("Cut", Properties.Resources.cut, new EventHandler(OnCut), Keys.Control | Keys.X);
            _tsCopy = new ToolStripMenuItem("Copy", Properties.Resources.copy, new EventHandler(OnCopy), Keys.Control | Keys.C);
            _tsPaste = new ToolStripMenuItem("Paste", Properties.Resources.paste, new EventHandler(OnPaste), Keys.Control | Keys.V);
            _tsDelete = new ToolStripMenuItem("Delete", Properties.Resources.delete, new EventHandler(OnDelete), Keys.Delete);
            _tsEdit = new ToolStripMenuItem("Edit", Properties.Resources.edit, new EventHandler(OnEdit));
            _tsEnable = new ToolStripMenuItem("Enabled", Properties.Resources.show, new EventHandler(OnEnableObject));

            _menu.Items.Add(_tsAddPointNext);
            _menu.Items.Add(_tsAddPointBefore);
            _menu.Items.Add(new ToolStripSeparator());
            _menu.Items.Add(_tsRemovePoint);
            // The items added above are only an initial set; the Opening handler clears and
            // rebuilds the list.
            _menu.Opening += new System.ComponentModel.CancelEventHandler(menu_Opening);

            this.ContextMenuStrip = _menu;

            this.ResumeLayout();
        }

        // Menu event
        private void menu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A disabled menu is cancelled, yet the item list below is still rebuilt.
            if (!_enableContextMenu)
                e.Cancel = true;

            _menu.Items.Clear();

            // Item text and enabled states follow the current flags, so rotation is only available
            // while handles are shown.
            _tsEdit.Text = _showHandles ? "Disable edit" : "Enable edit";
            _tsEnable.Checked = _enableObject;
            _tsRotateLeft.Enabled = _showHandles;
            _tsRotateRight.Enabled = _showHandles;

            // A vertex under the cursor gives vertex commands; otherwise object-level commands are
            // shown.
            if (_movePoint >= 0)
            {
                _selectedPoint = _movePoint;
                // Removal stays disabled at three vertices so the shape never drops below a
                // triangle.
                _tsRemovePoint.Enabled = _showPolygon.Count > 3;
                _menu.Items.Add(_tsAddPointNext);
                _menu.Items.Add(_tsAddPointBefore);
                _menu.Items.Add(new ToolStripSeparator());
                _menu.Items.Add(_tsRemovePoint);
            }
            else
            {
                _menu.Items.Add(_tsEnable);
                _menu.Items.Add(new ToolStripSeparator());
                _menu.Items.Add(_tsRotateRight);
                _menu.Items.Add(_tsRotateLeft);
                _menu.Items.Add(new ToolStripSeparator());
                _menu.Items.Add(_tsRefreshObject);
                _menu.Items.Add(_tsEdit);
                _menu.Items.Add(new ToolStripSeparator());
                _menu.Items.Add(_tsCut);
                _menu.Items.Add(_tsCopy);
                _menu.Items.Add(_tsPaste);
                _menu.Items.Add(new ToolStripSeparator());
                _menu.Items.Add(_tsDelete);
            }
            _menu.Refresh();
        }

        private void OnAddNext(object sender, EventArgs e)
        {
            // The vertex is inserted in the source polygon, so the pixel polygon must be rebuilt
            // from scratch because its count no longer matches.
            _polygon.SeparateSegmentAtPoint(_selectedPoint, true);
            this.CreateShowPolygon();
            this.RegionUpdate();
        }

        private void OnAddBefore(object sender, EventArgs e)
        {
            _polygon.SeparateSegmentAtPoint(_selectedPoint, false);
            this.CreateShowPolygon();
            this.RegionUpdate();
        }

        private void OnRemove(object sender, EventArgs e)
        {
            // Rechecked here because the menu state may be stale; a triangle keeps all three
            // vertices.
            if (_showPolygon.Count > 3)
            {
                _polygon.RemoveAt(_selectedPoint);
                CreateShowPolygon();
                RegionUpdate();
            }

            // After a removal that leaves three vertices, the menu item is disabled for the next
            // opening.
            if (_showPolygon.Count <= 3)
                _tsRemovePoint.Enabled = false;
        }

        public void OnRotateRight(object sender, EventArgs e)
        {
            if (_showPolygon != null)
            {
                // Rotates the pixel polygon by pi/24 (7.5 degrees) per call; OnRefreshObject then
                // refits the control to the rotated bounds.
                _showPolygon.Rotate(Math.PI / 24);
                OnRefreshObject(null, null);
            }
        }

        public void OnRotateLeft(object sender, EventArgs e)
        {
            if (_showPolygon != null)
            {
                _showPolygon.Rotate(-Math.PI / 24);
                OnRefreshObject(null, null);
            }
        }

        // Methods

        // Set style
        protected virtual void OnSetStyle()
        {
            // SupportsTransparentBackColor lets OnPaintBackground set a transparent BackColor; the
            // other two flags give flicker-free double-buffered painting.
            this.SetStyle(
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Refits the control to the pixel polygon's bounding box plus the margin without moving
        /// the shape on screen.
        /// </summary>
        public void OnRefreshObject(object sender, EventArgs e)
        {
            if (_showPolygon == null)
                return;
            // Shift that puts the polygon's minimum at _inflat; for MinX 20 and _inflat 5, deltaX
            // is -15.
            double deltaX = _inflat - _showPolygon.MinX;
            double deltaY = _inflat - _showPolygon.MinY;
            _showPolygon.Move(deltaX, deltaY);
            // The control moves the opposite way (15 pixels right in that example), so the polygon
            // stays at the same place in the parent.
            this.Location = new System.Drawing.Point((int)(this.Location.X - deltaX), (int)(this.Location.Y - deltaY));
            // New size is the polygon's pixel extent plus the margin on both sides.
            this.Size = new System.Drawing.Size((int)(_showPolygon.Width + 2 * _inflat), (int)(_showPolygon.Height + 2 * _inflat));
            // Pixels are mapped back with the unchanged zoom and origin, so the source coordinates
            // take on the shift.
            RefreshSourcePolygon();
            RegionUpdate();
        }

        public void OnDelete(object sender, EventArgs e)
        {
            // The control removes itself from its parent before notifying listeners.
            this.Parent.Controls.Remove(this);
            if (PolyDelete != null) PolyDelete(this, EventArgs.Empty);
        }

        public void OnEdit(object sender, EventArgs e)
        {
            // Toggles handle display; the region changes because handles add to the clip shape
            // when focused.
            _showHandles = !_showHandles;
            if (PolyEdit != null) PolyEdit(this, EventArgs.Empty);
            RegionUpdate();
        }

        public void OnEnableObject(object sender, EventArgs e)
        {
            // Disabled objects paint faded, so only a repaint is needed here.
            _enableObject = !_enableObject;
            this.Invalidate();
            if (PolyEnable != null) PolyEnable(this, EventArgs.Empty);
        }

        public virtual void OnCut(object sender, EventArgs e)
        {
            // Cut, copy and paste only raise events; the host decides what to do with the
            // clipboard.
            if (PolyCut != null) PolyCut(this, EventArgs.Empty);
        }

        public virtual void OnCopy(object sender, EventArgs e)
        {
            if (PolyCopy != null) PolyCopy(this, EventArgs.Empty);
        }

        public virtual void OnPaste(object sender, EventArgs e)
        {
            if (PolyPaste != null) PolyPaste(this, EventArgs.Empty);
        }

        /// <summary>
        /// Builds a new pixel polygon from the source, scaling it to fill the control minus the
        /// margin.
        /// </summary>
        private void CreateShowPolygon()
        {
            if (_polygon == null)
                return;

            _showPolygon = new Polygon();
            // Example: Width 110, _inflat 5 and polygon width 50 give a zoom of 2, so MinX maps to
            // pixel 5 and MaxX to pixel 105.
            _zoomX = (this.Width - 2 * _inflat) / _polygon.Width;
            _zoomY = (this.Height - 2 * _inflat) / _polygon.Height;
            double minX = -_polygon.MinX;
            double minY = -_polygon.MinY;
            // Origin values are kept for RefreshSourcePolygon, which inverts this mapping.
            _originX = _polygon.MinX;
            _originY = _polygon.MaxY;

            for (int i = 0; i < _polygon.Count; ++i)
            {
                // X is shifted to start at zero, scaled and inset; Y is shifted, scaled and
                // subtracted from Height so that larger source Y sits higher on screen.
                _showPolygon.Add(
                    (minX + _polygon[i].X) * _zoomX + _inflat,
                    this.Height - (minY + _polygon[i].Y) * _zoomY - _inflat);
            }
        }

        /// <summary>
        /// Inverse of the mapping in CreateShowPolygon, written into the existing source points.
        /// </summary>
        private void RefreshSourcePolygon()
        {
            // Skipped when the counts differ, as right after a vertex is added or removed, because
            // the indices would no longer line up.
            if (_showPolygon == null || _showPolygon.Count < 3 || _showPolygon.Count != _polygon.Count)
                return;

            for (int i = 0; i < _polygon.Count; ++i)
            {
                _polygon[i].X = (_showPolygon[i].X - _inflat) / _zoomX + _originX;
                // Because zoomY was (Height - 2 * _inflat) / polygon Height, a pixel Y of Height -
                // _inflat comes back as MaxY minus that Height, the source's lowest Y.
                _polygon[i].Y = _originY - (_showPolygon[i].Y - _inflat) / _zoomY;
            }
        }

        /// <summary>
        /// Like CreateShowPolygon but recomputes zoom for the current size and updates points in
        /// place; used while resizing during a drag.
        /// </summary>
        private void UpdateShowPolygon()
        {
            if (_showPolygon == null || _showPolygon.Count < 3)
                return;

            _zoomX = (this.Width - 2 * _inflat) / _polygon.Width;
            _zoomY = (this.Height - 2 * _inflat) / _polygon.Height;
            double minX = -_polygon.MinX;
            double minY = -_polygon.MinY;
            _originX = _polygon.MinX;
            _originY = _polygon.MaxY;

            for (int i = 0; i < _polygon.Count; ++i)
            {
                _showPolygon[i].X = (minX + _polygon[i].X) * _zoomX + _inflat;
                _showPolygon[i].Y = this.Height - (minY + _polygon[i].Y) * _zoomY - _inflat;
            }
        }

        /// <summary>
        /// Rebuilds the clip region, the cached fill points and the handle outlines, then repaints.
        /// </summary>
        private void RegionUpdate()
        {
            if (_showPolygon == null)
                return;

            if (_enableRegionUpdate)
            {
                if (_polygon == null)
                    return;

                // During a vertex drag the whole client area is kept so the vertex remains
                // reachable outside the polygon.
                if (_moveActive)
                {
                    this.Region = new Region(this.ClientRectangle);
                    return;
                }
                Region otherRegion = new Region(_showPolygon.GraphicsPath);
                if (Focused && _showHandles)
                {
                    for (int i = 0; i < _showPolygon.Count; ++i)
                    {
                        // Handles are 12-sided shapes of radius _inflat - 1 added to the clip
                        // region, so they stay visible around vertices that sit in the margin.
                        Polygon handle = Polygon.CreatePolygonFromPoint(_showPolygon[i], 12, _inflat - 1, 0);
                        otherRegion.Union(handle.GraphicsPath);
                    }
                }
                this.Region = otherRegion;
            }

            // Painting reads only this cached array, so the shape drawn follows the last
            // RegionUpdate.
            this.polyBack = _showPolygon.SystemPoints;

            foreach (PointF point in polyBack)
            { 
                if (point.X == float.NaN || point.Y == float.NaN)
                    throw new Exception("err");
            }

            // Handle outlines use _handleSize; with handles hidden the old list is kept but not
            // drawn.
            if (_showHandles)
            {
                handlePoints.Clear();
                foreach (MobileRobot.LinearAlgebra.Point point in _showPolygon)
                    handlePoints.Add(Polygon.CreatePolygonFromPoint(point, 12, _handleSize, 0).SystemPoints);
            }

            this.Invalidate();
        }

        /// <summary>
        /// Hit-tests the vertices against a square of half-width _inflat around the point; the
        /// first vertex in polygon order wins.
        /// </summary>
        private void PointSearch(double x, double y)
        {
            _movePoint = -1;
            if (_showPolygon == null)
                return;
            // Vertices can only be picked while the control is focused and showing handles; the
            // cursor shows a move arrow there and a hand over a vertex.
            if (Focused && _showHandles)
            {
                this.Cursor = System.Windows.Forms.Cursors.SizeAll;

                for (int i = 0; i < _showPolygon.Count; ++i)
                {
                    if (
                        x + _inflat > _showPolygon[i].X &&
                        x - _inflat < _showPolygon[i].X &&
                        y + _inflat > _showPolygon[i].Y &&
                        y - _inflat < _showPolygon[i].Y)
                    {
                        _movePoint = i;
                        this.Cursor = System.Windows.Forms.Cursors.Hand;
                        break;
                    }
                }
            }
        }
        #region Events

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Outside a drag, resizing does not rescale the polygon.
            if (_draging)
            {
                UpdateShowPolygon();
                RegionUpdate();
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Double-click refits the control to the polygon's current bounds.
            OnRefreshObject(null, e);
        }

        // On got/lost focus
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus changes decide whether handles are part of the region and which pen colour is
            // used.
            RegionUpdate();
        }
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            RegionUpdate();                
        }

        // On mouse down
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Focus is taken first because PointSearch only finds vertices on a focused control.
            Focus();
            _movePoint = -1;
            PointSearch(e.X, e.Y);

            // Clicks off a vertex go to the base handler; only a left press on a vertex starts a
            // drag, so a right press just leaves the vertex for the menu.
            if (_movePoint == -1)
                base.OnMouseDown(e);
            else
            {
                if (e.Button == MouseButtons.Left)
                    _moveActive = true;
            }
            
            RegionUpdate();
        }

        // On mouse move
        protected override void OnMouseMove(MouseEventArgs e)
        {
            double x = e.X;
            double y = e.Y;

            // Hover tracking runs only when no drag is active, so the dragged vertex stays
            // selected even if the cursor leaves its square.
            if (!_moveActive)
                PointSearch(e.X, e.Y);
            if (_moveActive && _movePoint >= 0)
            {
                // Clamp keeps the vertex inside the margin: for Width 110 and _inflat 5, X stays
                // between 5 and 104.
                if (e.X > Width - _inflat - 1) x = Width - _inflat - 1;
                if (e.Y > Height - _inflat - 1) y = Height - _inflat - 1;
                if (e.X < _inflat) x = _inflat;
                if (e.Y < _inflat) y = _inflat;

                // The move is tried on a copy and applied only if CollisionDetection accepts the
                // resulting polygon; otherwise the vertex stays put.
                Polygon newShowPolygon = new Polygon(_showPolygon);
                newShowPolygon[_movePoint].X = x;
                newShowPolygon[_movePoint].Y = y;                
                if (CollisionDetection.IsPolygonValid(newShowPolygon))
                {
                    _showPolygon[_movePoint].X = x;
                    _showPolygon[_movePoint].Y = y;
                }                
                
                // Only repaints; the new position is shown by the live outline, and the source and
                // region are updated on mouse up.
                this.Invalidate();
            }
            else
            {
                base.OnMouseMove(e);
            }
        }

        // On mouse up
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _movePoint = -1;
            _moveActive = false;            
            // The source is synced before the region is rebuilt so both reflect the finished drag.
            RefreshSourcePolygon();
            RegionUpdate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the control ends any drag without writing back to the source; the next sync
            // happens on a later mouse up, Draging change or Polygon read.
            _movePoint = -1;
            _moveActive = false;
            RegionUpdate();
        }

        protected override void OnMove(EventArgs e)
        {            
            base.OnMove(e);
            // Styles are reapplied after every move, which makes the control repaint with its
            // transparent background.
            UpdateStyles();
        }

        /// <summary>
        /// The Move methods shift the control by whole pixels and clamp it to the parent's bounds;
        /// only the left and top edges are clamped at zero.
        /// </summary>
        public void MoveLeft(int step)
        {
            this.Left -= step;
            if (this.Left < 0)
                this.Left = 0;
        }
        public void MoveRight(int step)
        {
            this.Left += step;
            // When the right edge passes the parent's width, the control is placed flush against
            // it.
            if (this.Right > this.Parent.Width)
                this.Left = this.Parent.Width - this.Width;
        }
        public void MoveUp(int step)
        {
            this.Top -= step;
            if (this.Top < 0)
                this.Top = 0;
        }
        public void MoveDown(int step)
        {
            this.Top += step;
            if (this.Bottom > this.Parent.Height)
                this.Top = this.Parent.Height - this.Height;
        }

        // On key down
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // These shortcuts are handled here directly, separately from the menu items' shortcut
            // keys, and only while the matching item is enabled.
            if (_tsCopy.Enabled && e.Control && e.KeyCode == Keys.C)
                OnCopy(null, EventArgs.Empty);
            if (_tsCut.Enabled && e.Control && e.KeyCode == Keys.X)
                OnCut(null, EventArgs.Empty);
            if (_tsPaste.Enabled && e.Control && e.KeyCode == Keys.V)
                OnPaste(null, EventArgs.Empty);

            // Delete takes priority; arrow moves are checked only when Delete did not run.
            if (_tsDelete.Enabled && e.KeyData == Keys.Delete)
            {
                OnDelete(null, EventArgs.Empty);                
            }
            else
            {
                if (_showHandles)
                {
                    // Ctrl+arrow moves the control 5 pixels, Ctrl+Shift+arrow 1 pixel, and only
                    // while handles are shown.
                    if (e.Control && e.KeyCode == Keys.Left)
                        MoveLeft((e.Shift) ? 1 : 5);
                    if (e.Control && e.KeyCode == Keys.Right)
                        MoveRight((e.Shift) ? 1 : 5);
                    if (e.Control && e.KeyCode == Keys.Up)
                        MoveUp((e.Shift) ? 1 : 5);
                    if (e.Control && e.KeyCode == Keys.Down)
                        MoveDown((e.Shift) ? 1 : 5);                    
                }
            }
        }

        // On key up
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Forces an immediate repaint after keyboard moves.
            this.Refresh();
        }

        // OnPaintBackground
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // BackColor is forced to transparent before every background paint so only the clipped
            // polygon is visible.
            base.BackColor = System.Drawing.Color.Transparent;
            base.OnPaintBackground(pevent);
        }

        // On paint control
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // A disabled object uses the same colours at alpha 50, and its fill becomes a 25
            // percent hatch.
            Color penColor = (_enableObject) ? _colorFocus : Color.FromArgb(50, _colorFocus);
            Color penColor2 = (_enableObject) ? _colorBorder : Color.FromArgb(50, _colorBorder);

            // The focus colour outlines the polygon while focused; otherwise the border colour
            // does.
            Pen pen = new Pen((Focused) ? penColor : penColor2, 2);
            Pen pen2 = new Pen(_colorMove, 1);

            Brush brush = null;
            if (_enableObject)
                brush = new SolidBrush(_colorBack);
            else brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent25, _colorBack, this.BackColor);

            // With no polygon assigned the whole client area is painted black.
            if (_polygon == null || pen == null || brush == null)
                g.FillRectangle(Brushes.Black, this.ClientRectangle);
            else
            {
                g.FillPolygon(brush, polyBack);
                g.DrawPolygon(pen, polyBack);

                if (Focused && _showHandles)
                {
                    Brush focusBrush = new SolidBrush(_colorFocus);
                    Brush moveBrush = new SolidBrush(_colorMove);

                    // handlePoints is indexed by vertex number, so it must hold one entry per
                    // vertex of _showPolygon; the vertex under the cursor uses the move colour.
                    for (int i = 0; i < _showPolygon.Count; ++i)
                        g.FillPolygon((_movePoint == i) ? moveBrush : focusBrush, handlePoints[i]);

                    focusBrush.Dispose();
                    moveBrush.Dispose();
                }

                // During a vertex drag or a resize drag, the live pixel polygon is outlined on top
                // of the cached fill.
                if (_moveActive || _draging)
                {
                    g.DrawPolygon(pen2, _showPolygon.SystemPoints);
                }
            }

            pen.Dispose();
            pen2.Dispose();
            brush.Dispose();
        }
        #endregion
           
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // The container owns the context menu, so disposing it releases the menu.
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
