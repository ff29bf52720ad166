/*
 * Edits the world of a mobile robot project: the engine loads a project file, and the form turns
 * the wall, every block and the first robot's start and end shapes into controls on a scrollable
 * canvas. Control sizes and positions come from one scale, _zoomFactor (pixels per world unit),
 * with the world y axis flipped against screen y. Edits live only in the controls until
 * UpdateEngine converts their pixel offsets and zoom ratios back into model polygons. Saving and
 * zooming call UpdateEngine first, then rebuild every control from the model, so any change to the
 * conversion must be mirrored in both directions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MobileRobot.Controls;
using MobileRobot.Controls3d;
using MobileRobot.Core;
using MobileRobot.Core.World;
using MobileRobot.LinearAlgebra;
using MobileRobot.Studio.Properties;
using Polygon = MobileRobot.LinearAlgebra.Polygon;
using Point = System.Drawing.Point;

namespace MobileRobot.Studio.Editors
{
    /// <summary>
    /// Form that owns the engine and every editing control; toolbar buttons and menu items share
    /// one handler per action.
    /// </summary>
    public class WorldEditor : Form
    {
        /// <summary>
        /// Created once in the constructor and kept for the life of the form; each load replaces
        /// the model inside it.
        /// </summary>
        private MobileRobotEngine _engine = null;
        /// <summary>
        /// Pixels per world unit, set on each load and scaled by one eighth per zoom step; every
        /// conversion between control pixels and model coordinates divides or multiplies by it.
        /// </summary>
        private double _zoomFactor;
        /// <summary>
        /// Controls for the robot's start and end polygons, kept apart from the block controls so
        /// UpdateEngine can read them back into the robot's configurations.
        /// </summary>
        private RobotControl _robotStartControl = null;
        private RobotControl _robotEndControl = null;

        /// <summary>
        /// Designer container; Dispose releases it together with the components that were
        /// registered in it.
        /// </summary>
        private IContainer components = null;

        private ToolStripContainer container;
        private ToolStrip tsMain;
        private ToolStripButton tsNew;
        private ToolStripButton tsOpen;
        /// <summary>
        /// Every editable control is passed to WireControl; its BeginDraging and EndDraging events
        /// set that control's Draging flag, which mouse-move handlers read to pause status updates.
        /// </summary>
        private PickBox pickBox;
        private ToolStrip tsToolBox;
        private MenuStrip menuMain;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsTriangle;
        private ToolStripButton tsSquare;
        private ToolStripButton tsNGon;
        private ToolStripButton tsCircle;
        private ToolStripButton tsStar;
        private ToolStripMenuItem miNew;
        private ToolStripMenuItem miOpen;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem miSave;
        private ToolStripMenuItem miSaveAs;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem miExit;
        private ToolStripButton tsSave;
        private ToolStripButton tsCut;
        private ToolStripButton tsCopy;
        private ToolStripButton tsPaste;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsZoomMinus;
        private ToolStripButton tsZoomPlus;
        private StatusStrip statusStrip;
        private ScrollablePanel scrollablePanel;
        private ToolStripMenuItem miEdit;
        private ToolStripMenuItem miCut;
        private ToolStripMenuItem miCopy;
        private ToolStripMenuItem miPaste;
        private ToolStripMenuItem miObject;
        private ToolStrip tsObject;
        private ToolStripMenuItem miRefresh;
        private ToolStripMenuItem miEnableEdit;
        private ToolStripMenuItem miEnabled;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem miWorld;
        private ToolStripMenuItem miAddObject;
        private ToolStripMenuItem miTriangle;
        private ToolStripMenuItem miSquare;
        private ToolStripMenuItem miNGon;
        private ToolStripMenuItem miCircle;
        private ToolStripMenuItem miStar;
        private FormViewState viewState;
        /// <summary>
        /// Canvas for the wall polygon and parent of all block and robot controls, whose Left and
        /// Top are in its client pixels.
        /// </summary>
        private WorldControl worldControl;
        private ToolStripStatusLabel tsName;
        private ToolStripStatusLabel tsZoom;
        private ToolStripStatusLabel tsFileName;
        private ToolStripMenuItem miRotateLeft;
        private ToolStripMenuItem miRotateRight;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem miZoomMinus;
        private ToolStripMenuItem miZoomPlus;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem miMoveLeft;
        private ToolStripMenuItem miMoveRight;
        private ToolStripMenuItem miMoveUp;
        private ToolStripMenuItem miMoveDown;
        private ToolStripButton tsRotateLeft;
        private ToolStripButton tsRotateRight;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton tsRefresh;
        private ToolStripButton tsEnableEdit;
        private ToolStripButton tsEnabled;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripButton tsMoveLeft;
        private ToolStripButton tsMoveRight;
        private ToolStripButton tsMoveUp;
        private ToolStripButton tsMoveDown;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem miProjectInfo;
        private ToolStripStatusLabel tsLocation;
        private ToolStripStatusLabel tsMouseWorld;
        private ToolStripStatusLabel tsMouse;

        /// <summary>
        /// Returns the world control if it has focus, otherwise the first focused PolygonControl
        /// among its children (robot controls included), or null when nothing is focused. Object
        /// commands act on this result.
        /// </summary>
        public PolygonControl ActivePolygon
        {
            get
            {
                if (ActiveWorldControl)
                    return worldControl;
                foreach (Control control in worldControl.Controls)
                    if (control is PolygonControl && control.Focused)
                        return control as PolygonControl;
                return null;
            }
        }

        /// <summary>
        /// True only while the canvas itself, not one of its children, holds focus; used to disable
        /// cut, copy and enable toggles for the wall.
        /// </summary>
        public bool ActiveWorldControl
        {
            get { return worldControl.Focused; }
        }

        /// <summary>
        /// Builds the designer layout, applies saved toolbar visibility, then loads the given file;
        /// a missing file leads to the prompt in LoadProject(string).
        /// </summary>
        public WorldEditor(string fileName)
        {
            InitializeComponent();

            WorldEditorSettings settings = WorldEditorSettings.Default;
            tsObject.Visible = settings.visibleToolStripObject;
            tsToolBox.Visible = settings.visibleTooStripToolBox;
            tsMain.Visible = settings.visibleToolStripMain;

            // The engine must exist before LoadProject, which reads IsModelLoaded and the model
            // from it.
            _engine = new MobileRobotEngine();
            LoadProject(fileName);
        }

        /// <summary>
        /// Rebuilds once the form is on screen, so _zoomFactor is recomputed from the panel size at
        /// that moment rather than the size during construction.
        /// </summary>
        private void WorldEditor_Shown(object sender, EventArgs e)
        {
            LoadProject();
        }

        /// <summary>
        /// Enables or disables every model-dependent command from IsModelLoaded, then, if a model
        /// is loaded, computes the scale and recreates the wall, block and robot controls. With no
        /// model, only the commands are disabled and the canvas is left as it is.
        /// </summary>
        public void LoadProject()
        {
            tsObject.Enabled = _engine.IsModelLoaded;
            tsToolBox.Enabled = _engine.IsModelLoaded;
            miObject.Enabled = _engine.IsModelLoaded;
            miWorld.Enabled = _engine.IsModelLoaded;
            miEdit.Enabled = _engine.IsModelLoaded;
            tsCopy.Enabled = _engine.IsModelLoaded;
            tsCut.Enabled = _engine.IsModelLoaded;
            tsPaste.Enabled = _engine.IsModelLoaded;
            tsZoomMinus.Enabled = _engine.IsModelLoaded;
            tsZoomPlus.Enabled = _engine.IsModelLoaded;
            miSave.Enabled = _engine.IsModelLoaded;
            miSaveAs.Enabled = _engine.IsModelLoaded;
            tsSave.Enabled = _engine.IsModelLoaded;

            if (_engine.IsModelLoaded)
            {
                // The scale fits the wall's larger side into the panel's smaller side minus a 40
                // pixel border: a 557 by 344 panel and a 100 by 50 wall give min(517, 304) / 100 =
                // 3.04 pixels per unit.
                Wall wall = _engine.Model.Wall;
                _zoomFactor =
                    Math.Min(scrollablePanel.Width - 40, scrollablePanel.Height - 40)/
                    (double) Math.Max(wall.Polygon.Width, wall.Polygon.Height);
                // Layout is held while all children are added and resumed once at the end.
                worldControl.SuspendLayout();
                // Goes first because AddWorldControl clears the canvas's children and sets its
                // size, which the child placement formulas read.
                AddWorldControl(wall);

                foreach (Block block in _engine.Model.Objects)
                    AddPolygonControl(block, false);

                // Only the first robot of the robot model is edited; its start and end polygons
                // get separate controls told apart by colour.
                Robot robot = _engine.RobotModel.Robots[0];
                _robotStartControl = AddRobotControl(robot, robot.PolygonStart, Color.Cyan);
                _robotEndControl = AddRobotControl(robot, robot.PolygonEnd, Color.Olive);

                // Focusing the canvas makes it the ActivePolygon and fires its GotFocus status
                // update.
                worldControl.Focus();

                worldControl.ResumeLayout();

                miProjectInfo.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the file when it exists; otherwise asks whether to browse, and Yes opens the file
        /// dialog, which calls back into this method with the chosen name.
        /// </summary>
        public void LoadProject(string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                _engine.LoadProject(fileName);
                LoadProject();
            }
            else
                switch (MessageBox.Show("File \"" + fileName + "\" is not exist! Search file?", Text,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                {
                    case DialogResult.Yes:
                        miOpen_Click(miOpen, EventArgs.Empty);
                        break;
                    case DialogResult.No:
                        break;
                }
        }

        /// <summary>
        /// Writes the controls' geometry back into the engine model. The wall polygon is moved to
        /// the origin and scaled by how far the canvas zoom changed since load. Objects is cleared
        /// and refilled from the canvas children, so a block whose control is gone is dropped from
        /// the model and order follows the control collection.
        /// </summary>
        public void UpdateEngine()
        {
            Polygon poly = worldControl.Polygon.Clone();
            poly.MoveTo(0, 0);
            poly.Zoom(worldControl.ZoomX/worldControl.StartZoomX, worldControl.ZoomY/worldControl.StartZoomY);
            _engine.Model.Wall.Polygon = poly;

            _engine.Model.Objects.Clear();
            foreach (Control control in worldControl.Controls)
                if (control is PolygonControl && !(control is RobotControl))
                {
                    PolygonControl pc = control as PolygonControl;
                    // The block was stored in Tag when its control was created, so the same Block
                    // object is updated and re-added rather than a new one made.
                    Block block = pc.Tag as Block;
                    block.Polygon = GetTransformedPolygon(pc);
                    // The control's enable toggle becomes the block's Visible flag, the reverse of
                    // what AddPolygonControl does on load.
                    block.Visible = pc.EnableObject;
                    _engine.Model.Objects.Add(block);
                }
            Robot robot = _engine.RobotModel.Robots[0];
            Polygon start = GetTransformedPolygon(_robotStartControl);
            Polygon end = GetTransformedPolygon(_robotEndControl);

            // Both centres are read before the start polygon is rotated and moved, so the
            // configurations get the positions shown on the canvas.
            robot.ConfStart.Location = start.Center;
            robot.ConfEnd.Location = end.Center;

            // The robot's own shape is the start polygon turned by the start angle and placed at
            // the origin.
            start.Rotate(robot.ConfStart.Angle);
            start.MoveTo(0, 0);
            robot.Polygon = start;
        }

        /// <summary>
        /// Converts a control's polygon into model coordinates. The drag offset in pixels is
        /// divided by _zoomFactor and applied with y negated because screen y grows downwards. The
        /// scale is the control's current zoom over its zoom at creation. Example: width 10 and
        /// zoomX ratio 1.5 give dx = 15 − 10 = 5; after scaling, the polygon is moved to its
        /// earlier centre and then shifted 2.5 right, and in y by half the height growth the other
        /// way.
        /// </summary>
        public Polygon GetTransformedPolygon(PolygonControl pc)
        {
            Polygon poly = pc.Polygon.Clone();
            double trX = pc.StartOffset.X / _zoomFactor;
            double trY = pc.StartOffset.Y / _zoomFactor;
            double zoomX = pc.ZoomX / pc.StartZoomX;
            double zoomY = pc.ZoomY / pc.StartZoomY;
            poly.Move(trX, -trY);
            double cx = poly.CenterX;
            double cy = poly.CenterY;
            double dx = poly.Width * zoomX - poly.Width;
            double dy = poly.Height * zoomY - poly.Height;
            poly.Zoom(zoomX, zoomY);
            poly.MoveTo(cx, cy);
            poly.Move(dx / 2, -dy / 2);
            return poly;
        }

        /// <summary>
        /// Pushes the edits into the model, saves, then reloads the saved file, so the controls are
        /// rebuilt from the geometry just written.
        /// </summary>
        public void SaveProject(string fileName)
        {
            UpdateEngine();
            _engine.SaveProject(fileName);
            LoadProject(fileName);
        }

        /// <summary>
        /// Saves under the file name the engine holds from the last load or save.
        /// </summary>
        public void SaveProject()
        {
            SaveProject(_engine.ProjectFileName);
        }

        /// <summary>
        /// Resets the shared canvas for a wall. Handlers are removed before being added because
        /// this same control is reused on every load and zoom, and adding alone would stack
        /// duplicate handlers. The size is the wall in pixels plus the Inflat margin on each side:
        /// a 100 by 50 wall at 3.04 with Inflat 20 gives 344 by 192.
        /// </summary>
        private void AddWorldControl(Wall wall)
        {
            worldControl.Controls.Clear();
            worldControl.ShowHandles = false;
            worldControl.GotFocus -= pc_StatusUpdate;
            worldControl.GotFocus += pc_StatusUpdate;
            worldControl.PolyPaste -= pc_PolyPaste;
            worldControl.PolyPaste += pc_PolyPaste;
            worldControl.MouseMove -= worldControl_MouseMove;
            worldControl.MouseMove += worldControl_MouseMove;
            worldControl.MouseUp -= pc_StatusUpdate;
            worldControl.MouseUp += pc_StatusUpdate;
            worldControl.Tag = wall;
            pickBox.WireControl(worldControl);
            worldControl.Location = new Point(10, 10);
            worldControl.Size =
                new Size((int) (wall.Polygon.Width*_zoomFactor + worldControl.Inflat*2),
                         (int) (wall.Polygon.Height*_zoomFactor + worldControl.Inflat*2));
            worldControl.Polygon = wall.Polygon.Clone();
        }

        /// <summary>
        /// Creates a control for one block, sized like the world control and centred on the block's
        /// centre. Example: canvas width 344, centre X 10 at scale 3.04 and control width 70 give x
        /// = 172 + 30 − 35 = 167. Screen y subtracts the centre because world y points up. With
        /// focus set, the new control is raised and focused so commands act on it at once.
        /// </summary>
        private void AddPolygonControl(Block block, bool focus)
        {
            PolygonControl pc = new PolygonControl();

            pc.Tag = block;
            pc.GotFocus += pc_StatusUpdate;
            pc.MouseMove += pc_MouseMove;
            pc.MouseUp += pc_StatusUpdate;

            pc.PolyCut += pc_PolyCut;
            pc.PolyCopy += pc_PolyCopy;
            pc.PolyPaste += pc_PolyPaste;

            pc.Size =
                new Size((int) (block.Polygon.Width*_zoomFactor + pc.Inflat*2),
                         (int) (block.Polygon.Height*_zoomFactor + pc.Inflat*2));
            int x = worldControl.Width/2 + (int) (block.Polygon.CenterX*_zoomFactor) - pc.Width/2;
            int y = worldControl.Height/2 - (int) (block.Polygon.CenterY*_zoomFactor) - pc.Height/2;
            pc.Location = new Point(x, y);

            // The control edits a clone, so the block keeps its polygon until UpdateEngine writes
            // the transformed one back.
            pc.Polygon = block.Polygon.Clone();
            pc.EnableObject = block.Visible;
            pickBox.WireControl(pc);
            worldControl.Controls.Add(pc);
            if (focus)
            {
                pc.BringToFront();
                pc.Focus();
            }
        }

        /// <summary>
        /// Same sizing and centring as AddPolygonControl, but without cut, copy and paste handlers,
        /// so robot controls cannot be removed through the clipboard commands. The colour separates
        /// the start shape from the end shape.
        /// </summary>
        private RobotControl AddRobotControl(Robot robot, Polygon poly, Color color)
        {
            RobotControl pc = new RobotControl();

            pc.Tag = robot;
            pc.GotFocus += pc_StatusUpdate;
            pc.MouseMove += pc_MouseMove;
            pc.MouseUp += pc_StatusUpdate;
            pc.ColorBack = color;

            pc.Size =
                new Size((int) (poly.Width*_zoomFactor + pc.Inflat*2),
                         (int) (poly.Height*_zoomFactor + pc.Inflat*2));
            
            int x = worldControl.Width / 2 + (int)(poly.CenterX * _zoomFactor) - pc.Width / 2;
            int y = worldControl.Height / 2 - (int)(poly.CenterY * _zoomFactor) - pc.Height / 2;
            pc.Location = new Point(x, y);

            pc.Polygon = poly;
            pickBox.WireControl(pc);
            worldControl.Controls.Add(pc);
            return pc;
        }

        /// <summary>
        /// Reads the clipboard under the editor's own format name; when no data of that format is
        /// present the result is null and nothing happens. The pasted polygon becomes a new block
        /// in the model and a new focused control.
        /// </summary>
        private void pc_PolyPaste(object sender, EventArgs e)
        {
            object data = Clipboard.GetData("MRS_poly");
            if (data != null)
            {
                ClipboardData cd = (ClipboardData) data;
                Block block = _engine.Model.AddBlock(cd.Polygon);
                AddPolygonControl(block, true);
            }
        }

        /// <summary>
        /// Stores the control's polygon, location and size under the custom format; ClipboardData
        /// is serializable so the clipboard can hold it.
        /// </summary>
        private void pc_PolyCopy(object sender, EventArgs e)
        {
            PolygonControl pc = sender as PolygonControl;
            ClipboardData cd = new ClipboardData();
            cd.Location = pc.Location;
            cd.Size = pc.Size;
            cd.Polygon = pc.Polygon;
            Clipboard.SetData("MRS_poly", cd);
        }

        /// <summary>
        /// Same clipboard write as copy, then asks the control to delete itself; the model loses
        /// the block at the next UpdateEngine, which rebuilds Objects from the remaining controls.
        /// </summary>
        private void pc_PolyCut(object sender, EventArgs e)
        {
            PolygonControl pc = sender as PolygonControl;
            ClipboardData cd = new ClipboardData();
            cd.Location = pc.Location;
            cd.Size = pc.Size;
            cd.Polygon = pc.Polygon;
            Clipboard.SetData("MRS_poly", cd);
            pc.OnDelete(sender, e);
        }

        /// <summary>
        /// Refreshes the status bar and command states for the control that got focus or released
        /// the mouse. Copy, cut and enable toggles are off while the canvas is focused; rotate and
        /// refresh follow whether the control shows handles. Zoom is shown relative to _zoomFactor,
        /// so a control at creation scale reads about 1.00.
        /// </summary>
        private void pc_StatusUpdate(object sender, EventArgs e)
        {
            PolygonControl pc = sender as PolygonControl;
            Block block = pc.Tag as Block;
            tsName.Text = block.Name;
            tsFileName.Text = _engine.ProjectFileName; 
            
            tsCopy.Enabled = !ActiveWorldControl;
            tsCut.Enabled = !ActiveWorldControl;
            tsEnabled.Enabled = !ActiveWorldControl;

            miCopy.Enabled = !ActiveWorldControl;
            miCut.Enabled = !ActiveWorldControl;
            miEnabled.Enabled = !ActiveWorldControl;

            tsRotateLeft.Enabled = pc.ShowHandles;
            tsRotateRight.Enabled = pc.ShowHandles;
            tsRefresh.Enabled = pc.ShowHandles;

            miRotateLeft.Enabled = pc.ShowHandles;
            miRotateRight.Enabled = pc.ShowHandles;
            miRefresh.Enabled = pc.ShowHandles;
            tsZoom.Text = string.Format("ZoomX = {0:F2}; ZoomY = {1:F2}", pc.ZoomX / _zoomFactor, pc.ZoomY / _zoomFactor);

            // Location in world units: the wall's MinX plus the control centre divided by the
            // scale, and in y the negated sum. Example: MinX −50, centre X 152 pixels at 3.04
            // gives −50 + 50 = 0.
            if (worldControl.Polygon != null)
            {
                tsLocation.Text = string.Format("Loc.X = {0:F2}; Loc.Y = {1:F2}",
                                                worldControl.Polygon.MinX + pc.Center.X/_zoomFactor,
                                                -worldControl.Polygon.MinY - pc.Center.Y/_zoomFactor);
            }
        }

        /// <summary>
        /// Location formula shared with pc_StatusUpdate; both must change together to stay
        /// consistent.
        /// </summary>
        private void pc_LocationChanged(object sender, EventArgs e)
        {
            PolygonControl pc = sender as PolygonControl;
            if (worldControl.Polygon != null)
            {
                tsLocation.Text = string.Format("Loc.X = {0:F2}; Loc.Y = {1:F2}",
                                                worldControl.Polygon.MinX + pc.Center.X/_zoomFactor,
                                                -worldControl.Polygon.MinY - pc.Center.Y/_zoomFactor);
            }
        }

        /// <summary>
        /// Same relative zoom text as in pc_StatusUpdate.
        /// </summary>
        private void pc_Resize(object sender, EventArgs e)
        {
            PolygonControl pc = sender as PolygonControl;
            tsZoom.Text = string.Format("ZoomX = {0:F2}; ZoomY = {1:F2}", pc.ZoomX / _zoomFactor, pc.ZoomY / _zoomFactor);
        }

        /// <summary>
        /// The mouse position comes relative to the child control, so its Left and Top are added to
        /// get canvas pixels for the ruler lines.
        /// </summary>
        private void pc_MouseMove(object sender, MouseEventArgs e)
        {
            PolygonControl pc = sender as PolygonControl;

            worldControl.LineX = e.X + pc.Left;
            worldControl.LineY = e.Y + pc.Top;

            worldControl.InvalidateRule();

            // While a control is dragged the status text stays unchanged and only the ruler lines
            // move.
            if (!pc.Draging)
            {
                tsMouse.Text = string.Format("X={0:F2} Y={1:F2}",
                                             worldControl.LineX,
                                             worldControl.LineY);

                // Canvas pixels become world units through the canvas's own zoom and the wall's
                // minimum corner, with y negated for the upward world axis.
                tsMouseWorld.Text = string.Format("X={0:F2} Y={1:F2}",
                                              worldControl.LineX/worldControl.ZoomX + worldControl.Polygon.MinX,
                                              -worldControl.LineY/worldControl.ZoomY - worldControl.Polygon.MinY);
            }
        }

        /// <summary>
        /// Canvas counterpart of pc_MouseMove; it reads LineX and LineY from the canvas rather than
        /// from the event arguments.
        /// </summary>
        private void worldControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (!worldControl.Draging)
            {
                tsMouse.Text = string.Format("X={0:F2} Y={1:F2}",
                                             worldControl.LineX,
                                             worldControl.LineY);

                tsMouseWorld.Text = string.Format("X={0:F2} Y={1:F2}",
                                              worldControl.LineX/worldControl.ZoomX + worldControl.Polygon.MinX,
                                              -worldControl.LineY/worldControl.ZoomY - worldControl.Polygon.MinY);
            }
        }

        /// <summary>
        /// Sets the sender's Draging flag, which the mouse-move handlers check to pause status
        /// updates.
        /// </summary>
        private void pickBox_BeginDraging(object sender, EventArgs e)
        {
            (sender as PolygonControl).Draging = true;
        }

        /// <summary>
        /// Clears the flag so status updates resume when dragging ends.
        /// </summary>
        private void pickBox_EndDraging(object sender, EventArgs e)
        {
            (sender as PolygonControl).Draging = false;
        }

        /// <summary>
        /// Each shape command opens the same dialog, preset with a size derived from the wall width
        /// and a side count; on OK the shape is built at the origin, added to the model and shown
        /// as a focused control. Triangle and square fix the side count by disabling it.
        /// </summary>
        private void miTriangle_Click(object sender, EventArgs e)
        {
            if (_engine.IsModelLoaded)
            {
                WorldEditorNewPoly wepoly = new WorldEditorNewPoly();
                wepoly.Text = "New triangle";
                wepoly.RadiusLabel = "Side length:";
                wepoly.Radius = worldControl.Polygon.Width/4.0;
                wepoly.Sides = 3;
                wepoly.SidesEnable = false;
                if (wepoly.ShowDialog() == DialogResult.OK)
                {
                    Block block = _engine.Model.AddBlock(Polygon.MakeTriangle(wepoly.Radius));
                    AddPolygonControl(block, true);
                }
                wepoly.Dispose();
            }
        }

        private void miSquare_Click(object sender, EventArgs e)
        {
            if (_engine.IsModelLoaded)
            {
                WorldEditorNewPoly wepoly = new WorldEditorNewPoly();
                wepoly.Text = "New square";
                wepoly.RadiusLabel = "Side length:";
                wepoly.Radius = worldControl.Polygon.Width/4.0;
                wepoly.Sides = 4;
                wepoly.SidesEnable = false;
                if (wepoly.ShowDialog() == DialogResult.OK)
                {
                    Block block = _engine.Model.AddBlock(Polygon.MakeSquare(wepoly.Radius));
                    AddPolygonControl(block, true);
                }
                wepoly.Dispose();
            }
        }

        /// <summary>
        /// SidesEnable is not set here, so the dialog's own default decides whether the count of
        /// five can be changed.
        /// </summary>
        private void miNGon_Click(object sender, EventArgs e)
        {
            if (_engine.IsModelLoaded)
            {
                WorldEditorNewPoly wepoly = new WorldEditorNewPoly();
                wepoly.Text = "New n-gon";
                wepoly.Radius = worldControl.Polygon.Width/8.0;
                wepoly.Sides = 5;
                if (wepoly.ShowDialog() == DialogResult.OK)
                {
                    Block block = _engine.Model.AddBlock(Polygon.MakeNGon(wepoly.Radius, wepoly.Sides));
                    AddPolygonControl(block, true);
                }
                wepoly.Dispose();
            }
        }

        /// <summary>
        /// The dialog shows 24 sides with the field disabled, but MakeCircle receives only the
        /// radius.
        /// </summary>
        private void miCircle_Click(object sender, EventArgs e)
        {
            if (_engine.IsModelLoaded)
            {
                WorldEditorNewPoly wepoly = new WorldEditorNewPoly();
                wepoly.Text = "New circle";
                wepoly.Radius = worldControl.Polygon.Width/8.0;
                wepoly.Sides = 24;
                wepoly.SidesEnable = false;
                if (wepoly.ShowDialog() == DialogResult.OK)
                {
                    Block block = _engine.Model.AddBlock(Polygon.MakeCircle(wepoly.Radius));
                    AddPolygonControl(block, true);
                }
                wepoly.Dispose();
            }
        }

        /// <summary>
        /// The star is the one shape whose side count is explicitly enabled for editing, starting
        /// at five.
        /// </summary>
        private void miStar_Click(object sender, EventArgs e)
        {
            if (_engine.IsModelLoaded)
            {
                WorldEditorNewPoly wepoly = new WorldEditorNewPoly();
                wepoly.Text = "New star";
                wepoly.Radius = worldControl.Polygon.Width/8.0;
                wepoly.Sides = 5;
                wepoly.SidesEnable = true;
                if (wepoly.ShowDialog() == DialogResult.OK)
                {
                    Block block = _engine.Model.AddBlock(Polygon.MakeStar(wepoly.Radius, wepoly.Sides));
                    AddPolygonControl(block, true);
                }
                wepoly.Dispose();
            }
        }

        /// <summary>
        /// Offers only project files; the chosen path goes through LoadProject(string), which
        /// reloads the engine and rebuilds the canvas.
        /// </summary>
        private void miOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Open mobile robot project";
            dlg.Filter = "Mobile robot project(*.mrp)|*.mrp";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                LoadProject(dlg.FileName);
            }
        }

        private void miSave_Click(object sender, EventArgs e)
        {
            if (_engine.IsModelLoaded)
            {
                SaveProject();
            }
        }

        /// <summary>
        /// The extension is appended when the user omits it; saving reloads the new file, so later
        /// plain saves target it.
        /// </summary>
        private void miSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "mrp";
            dlg.Title = "Save mobile robot project";
            dlg.Filter = "Mobile robot project(*.mrp)|*.mrp";
            dlg.AddExtension = true;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SaveProject(dlg.FileName);
            }
        }

        /// <summary>
        /// This and the following object commands forward to the focused control and do nothing
        /// when none is focused.
        /// </summary>
        private void tsRotateLeft_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.OnRotateLeft(ActivePolygon, EventArgs.Empty);
            }
        }

        private void tsRotateRight_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.OnRotateRight(ActivePolygon, EventArgs.Empty);
            }
        }

        private void tsRefresh_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.OnRefreshObject(ActivePolygon, EventArgs.Empty);
            }
        }

        private void tsEnableEdit_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.OnEdit(ActivePolygon, EventArgs.Empty);
            }
        }

        private void tsEnabled_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.OnEnableObject(ActivePolygon, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Move commands shift the focused control by 5 units of whatever MoveLeft and its siblings
        /// take; the model sees the change only at the next UpdateEngine.
        /// </summary>
        private void tsMoveLeft_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.MoveLeft(5);
            }
        }

        private void tsMoveRight_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.MoveRight(5);
            }
        }

        private void tsMoveUp_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.MoveUp(5);
            }
        }

        private void tsMoveDown_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.MoveDown(5);
            }
        }

        private void tsCut_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.OnCut(ActivePolygon, EventArgs.Empty);
            }
        }

        private void tsCopy_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.OnCopy(ActivePolygon, EventArgs.Empty);
            }
        }

        private void tsPaste_Click(object sender, EventArgs e)
        {
            if (ActivePolygon != null)
            {
                ActivePolygon.OnPaste(ActivePolygon, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Edits are pushed into the model first because ZoomAll rebuilds every control from the
        /// model. Each step takes an eighth off the scale: 3.04 becomes 2.66.
        /// </summary>
        private void tsZoomMinus_Click(object sender, EventArgs e)
        {
            if (_engine.IsModelLoaded) UpdateEngine();
            double oldZoomFactor = _zoomFactor;
            _zoomFactor -= _zoomFactor / 8;
            double factor = _zoomFactor / oldZoomFactor;
            ZoomAll(factor);
        }

        /// <summary>
        /// Same as zoom out but adds an eighth: 3.04 becomes 3.42. Repeated steps compound, so plus
        /// then minus gives 0.984 of the start scale, not exactly the start.
        /// </summary>
        private void tsZoomPlus_Click(object sender, EventArgs e)
        {
            if (_engine.IsModelLoaded) UpdateEngine();
            double oldZoomFactor = _zoomFactor;
            _zoomFactor += _zoomFactor / 8;
            double factor = _zoomFactor / oldZoomFactor;
            ZoomAll(factor);
        }

        /// <summary>
        /// Rebuilds the wall, block and robot controls at the current _zoomFactor from the model,
        /// the same way LoadProject does but without focusing the canvas.
        /// </summary>
        private void ZoomAll(double scale)
        {
            if (_engine.IsModelLoaded)
            {
                AddWorldControl(_engine.Model.Wall);
                worldControl.Controls.Clear();

                worldControl.SuspendLayout();

                foreach (Block block in _engine.Model.Objects)
                    AddPolygonControl(block, false);

                Robot robot = _engine.RobotModel.Robots[0];
                _robotStartControl = AddRobotControl(robot, robot.PolygonStart, Color.Cyan);
                _robotEndControl = AddRobotControl(robot, robot.PolygonEnd, Color.Olive);
                
                worldControl.ResumeLayout();
            }
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows project details from the engine as a modal dialog centred on this form, and
        /// disposes it after it closes.
        /// </summary>
        private void miProjectInfo_Click(object sender, EventArgs e)
        {
            ProjectInfo dlg = new ProjectInfo(_engine);
            dlg.StartPosition = FormStartPosition.CenterParent;
			dlg.ShowDialog();
			dlg.Dispose();
        }

        /// <summary>
        /// Standard disposal: designer components are released only on explicit disposal, never
        /// from the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the layout. Toolbox buttons and menu items share the shape handlers,
        /// and both file menu and toolbar share open and save. The pick box drag events and the
        /// form's Shown event are hooked here. New is created but hidden with no handler, and
        /// Project info starts disabled until a model loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (WorldEditor));
            this.container = new System.Windows.Forms.ToolStripContainer();
            this.scrollablePanel = new MobileRobot.Controls.ScrollablePanel();
            this.worldControl = new MobileRobot.Controls.WorldControl();
            this.tsToolBox = new System.Windows.Forms.ToolStrip();
            this.tsTriangle = new System.Windows.Forms.ToolStripButton();
            this.tsSquare = new System.Windows.Forms.ToolStripButton();
            this.tsNGon = new System.Windows.Forms.ToolStripButton();
            this.tsCircle = new System.Windows.Forms.ToolStripButton();
            this.tsStar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miNew = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.miSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.miProjectInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miCut = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.miPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.miZoomMinus = new System.Windows.Forms.ToolStripMenuItem();
            this.miZoomPlus = new System.Windows.Forms.ToolStripMenuItem();
            this.miObject = new System.Windows.Forms.ToolStripMenuItem();
            this.miRotateLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.miRotateRight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnableEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.miMoveLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.miMoveRight = new System.Windows.Forms.ToolStripMenuItem();
            this.miMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.miMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.miWorld = new System.Windows.Forms.ToolStripMenuItem();
            this.miAddObject = new System.Windows.Forms.ToolStripMenuItem();
            this.miTriangle = new System.Windows.Forms.ToolStripMenuItem();
            this.miSquare = new System.Windows.Forms.ToolStripMenuItem();
            this.miNGon = new System.Windows.Forms.ToolStripMenuItem();
            this.miCircle = new System.Windows.Forms.ToolStripMenuItem();
            this.miStar = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.tsNew = new System.Windows.Forms.ToolStripButton();
            this.tsOpen = new System.Windows.Forms.ToolStripButton();
            this.tsSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCut = new System.Windows.Forms.ToolStripButton();
            this.tsCopy = new System.Windows.Forms.ToolStripButton();
            this.tsPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsZoomMinus = new System.Windows.Forms.ToolStripButton();
            this.tsZoomPlus = new System.Windows.Forms.ToolStripButton();
            this.tsObject = new System.Windows.Forms.ToolStrip();
            this.tsRotateLeft = new System.Windows.Forms.ToolStripButton();
            this.tsRotateRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsEnableEdit = new System.Windows.Forms.ToolStripButton();
            this.tsEnabled = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.tsMoveLeft = new System.Windows.Forms.ToolStripButton();
            this.tsMoveRight = new System.Windows.Forms.ToolStripButton();
            this.tsMoveUp = new System.Windows.Forms.ToolStripButton();
            this.tsMoveDown = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.tsName = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsLocation = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsZoom = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsMouse = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsMouseWorld = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsFileName = new System.Windows.Forms.ToolStripStatusLabel();
            this.pickBox = new MobileRobot.Controls.PickBox();
            this.viewState = new MobileRobot.Controls.FormViewState(this.components);
            this.container.ContentPanel.SuspendLayout();
            this.container.LeftToolStripPanel.SuspendLayout();
            this.container.TopToolStripPanel.SuspendLayout();
            this.container.SuspendLayout();
            this.scrollablePanel.SuspendLayout();
            this.tsToolBox.SuspendLayout();
            this.menuMain.SuspendLayout();
            this.tsMain.SuspendLayout();
            this.tsObject.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // container
            // 
            this.container.BottomToolStripPanelVisible = false;
            // 
            // container.ContentPanel
            // 
            this.container.ContentPanel.Controls.Add(this.scrollablePanel);
            this.container.ContentPanel.Size = new System.Drawing.Size(557, 344);
            this.container.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // container.LeftToolStripPanel
            // 
            this.container.LeftToolStripPanel.Controls.Add(this.tsToolBox);
            this.container.Location = new System.Drawing.Point(0, 0);
            this.container.Name = "container";
            this.container.Size = new System.Drawing.Size(607, 393);
            this.container.TabIndex = 0;
            this.container.Text = "toolStripContainer1";
            // 
            // container.TopToolStripPanel
            // 
            this.container.TopToolStripPanel.Controls.Add(this.menuMain);
            this.container.TopToolStripPanel.Controls.Add(this.tsMain);
            this.container.TopToolStripPanel.Controls.Add(this.tsObject);
            // 
            // scrollablePanel
            // 
            this.scrollablePanel.AutoScroll = true;
            this.scrollablePanel.AutoScrollHorizontalMaximum = 100;
            this.scrollablePanel.AutoScrollHorizontalMinimum = 0;
            this.scrollablePanel.AutoScrollHPos = 0;
            this.scrollablePanel.AutoScrollVerticalMaximum = 100;
            this.scrollablePanel.AutoScrollVerticalMinimum = 0;
            this.scrollablePanel.AutoScrollVPos = 0;
            this.scrollablePanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.scrollablePanel.Controls.Add(this.worldControl);
            this.scrollablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollablePanel.EnableAutoScrollHorizontal = true;
            this.scrollablePanel.EnableAutoScrollVertical = true;
            this.scrollablePanel.Location = new System.Drawing.Point(0, 0);
            this.scrollablePanel.Name = "scrollablePanel";
            this.scrollablePanel.Size = new System.Drawing.Size(557, 344);
            this.scrollablePanel.TabIndex = 3;
            this.scrollablePanel.VisibleAutoScrollHorizontal = true;
            this.scrollablePanel.VisibleAutoScrollVertical = true;
            // 
            // worldControl
            // 
            this.worldControl.ColorBack = System.Drawing.Color.Snow;
            this.worldControl.ColorBorder = System.Drawing.Color.Black;
            this.worldControl.ColorFocus = System.Drawing.Color.Red;
            this.worldControl.ColorMove = System.Drawing.Color.Green;
            this.worldControl.Draging = false;
            this.worldControl.EnableContextMenu = true;
            this.worldControl.EnableObject = true;
            this.worldControl.EnableRegionUpdate = false;
            this.worldControl.Inflat = 20D;
            this.worldControl.LineX = 0F;
            this.worldControl.LineY = 0F;
            this.worldControl.Location = new System.Drawing.Point(5, 5);
            this.worldControl.Margin = new System.Windows.Forms.Padding(10);
            this.worldControl.Name = "worldControl";
            this.worldControl.ShowHandles = true;
            this.worldControl.Size = new System.Drawing.Size(537, 277);
            this.worldControl.TabIndex = 0;
            this.worldControl.Text = "worldControl";
            // 
            // tsToolBox
            // 
            this.tsToolBox.Dock = System.Windows.Forms.DockStyle.None;
            this.tsToolBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsTriangle,
            this.tsSquare,
            this.tsNGon,
            this.tsCircle,
            this.tsStar,
            this.toolStripSeparator1});
            this.tsToolBox.Location = new System.Drawing.Point(0, 3);
            this.tsToolBox.Name = "tsToolBox";
            this.tsToolBox.Size = new System.Drawing.Size(50, 197);
            this.tsToolBox.TabIndex = 1;
            // 
            // tsTriangle
            // 
            this.tsTriangle.Image = global::MobileRobot.Studio.Properties.Resources.poly1;
            this.tsTriangle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsTriangle.Name = "tsTriangle";
            this.tsTriangle.Size = new System.Drawing.Size(48, 33);
            this.tsTriangle.Text = "Triangle";
            this.tsTriangle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsTriangle.Click += new System.EventHandler(this.miTriangle_Click);
            // 
            // tsSquare
            // 
            this.tsSquare.Image = global::MobileRobot.Studio.Properties.Resources.poly2;
            this.tsSquare.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSquare.Name = "tsSquare";
            this.tsSquare.Size = new System.Drawing.Size(48, 33);
            this.tsSquare.Text = "Square";
            this.tsSquare.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsSquare.Click += new System.EventHandler(this.miSquare_Click);
            // 
            // tsNGon
            // 
            this.tsNGon.Image = global::MobileRobot.Studio.Properties.Resources.poly3;
            this.tsNGon.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsNGon.Name = "tsNGon";
            this.tsNGon.Size = new System.Drawing.Size(48, 33);
            this.tsNGon.Text = "N-Gon";
            this.tsNGon.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsNGon.Click += new System.EventHandler(this.miNGon_Click);
            // 
            // tsCircle
            // 
            this.tsCircle.Image = global::MobileRobot.Studio.Properties.Resources.poly4;
            this.tsCircle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCircle.Name = "tsCircle";
            this.tsCircle.Size = new System.Drawing.Size(48, 33);
            this.tsCircle.Text = "Circle";
            this.tsCircle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsCircle.Click += new System.EventHandler(this.miCircle_Click);
            // 
            // tsStar
            // 
            this.tsStar.Image = global::MobileRobot.Studio.Properties.Resources.poly5;
            this.tsStar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStar.Name = "tsStar";
            this.tsStar.Size = new System.Drawing.Size(48, 33);
            this.tsStar.Text = "Star";
            this.tsStar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsStar.Click += new System.EventHandler(this.miStar_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(48, 6);
            // 
            // menuMain
            // 
            this.menuMain.Dock = System.Windows.Forms.DockStyle.None;
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.miEdit,
            this.miObject,
            this.miWorld});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(607, 24);
            this.menuMain.TabIndex = 2;
            this.menuMain.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNew,
            this.miOpen,
            this.toolStripSeparator2,
            this.miSave,
            this.miSaveAs,
            this.toolStripSeparator6,
            this.miProjectInfo,
            this.toolStripSeparator3,
            this.miExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // miNew
            // 
            this.miNew.Image = global::MobileRobot.Studio.Properties.Resources._new;
            this.miNew.Name = "miNew";
            this.miNew.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.miNew.Size = new System.Drawing.Size(188, 22);
            this.miNew.Text = "New...";
            this.miNew.Visible = false;
            // 
            // miOpen
            // 
            this.miOpen.Image = global::MobileRobot.Studio.Properties.Resources.open;
            this.miOpen.Name = "miOpen";
            this.miOpen.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.miOpen.Size = new System.Drawing.Size(188, 22);
            this.miOpen.Text = "Open...";
            this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(185, 6);
            // 
            // miSave
            // 
            this.miSave.Image = global::MobileRobot.Studio.Properties.Resources.save;
            this.miSave.Name = "miSave";
            this.miSave.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.miSave.Size = new System.Drawing.Size(188, 22);
            this.miSave.Text = "Save";
            this.miSave.Click += new System.EventHandler(this.miSave_Click);
            // 
            // miSaveAs
            // 
            this.miSaveAs.Name = "miSaveAs";
            this.miSaveAs.Size = new System.Drawing.Size(188, 22);
            this.miSaveAs.Text = "Save as...";
            this.miSaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(185, 6);
            // 
            // miProjectInfo
            // 
            this.miProjectInfo.Enabled = false;
            this.miProjectInfo.Image = global::MobileRobot.Studio.Properties.Resources.help;
            this.miProjectInfo.Name = "miProjectInfo";
            this.miProjectInfo.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
            this.miProjectInfo.Size = new System.Drawing.Size(188, 22);
            this.miProjectInfo.Text = "Project info...";
            this.miProjectInfo.Click += new System.EventHandler(this.miProjectInfo_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(185, 6);
            // 
            // miExit
            // 
            this.miExit.Image = global::MobileRobot.Studio.Properties.Resources.delete;
            this.miExit.Name = "miExit";
            this.miExit.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.miExit.Size = new System.Drawing.Size(188, 22);
            this.miExit.Text = "Exit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miEdit
            // 
            this.miEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCut,
            this.miCopy,
            this.miPaste,
            this.toolStripSeparator10,
            this.miZoomMinus,
            this.miZoomPlus});
            this.miEdit.Name = "miEdit";
            this.miEdit.Size = new System.Drawing.Size(37, 20);
            this.miEdit.Text = "Edit";
            // 
            // miCut
            // 
            this.miCut.Image = global::MobileRobot.Studio.Properties.Resources.cut;
            this.miCut.Name = "miCut";
            this.miCut.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.miCut.Size = new System.Drawing.Size(150, 22);
            this.miCut.Text = "Cut";
            this.miCut.Click += new System.EventHandler(this.tsCut_Click);
            // 
            // miCopy
            // 
            this.miCopy.Image = global::MobileRobot.Studio.Properties.Resources.copy;
            this.miCopy.Name = "miCopy";
            this.miCopy.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.miCopy.Size = new System.Drawing.Size(150, 22);
            this.miCopy.Text = "Copy";
            this.miCopy.Click += new System.EventHandler(this.tsCopy_Click);
            // 
            // miPaste
            // 
            this.miPaste.Image = global::MobileRobot.Studio.Properties.Resources.paste;
            this.miPaste.Name = "miPaste";
            this.miPaste.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.miPaste.Size = new System.Drawing.Size(150, 22);
            this.miPaste.Text = "Paste";
            this.miPaste.Click += new System.EventHandler(this.tsPaste_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(147, 6);
            // 
            // miZoomMinus
            // 
            this.miZoomMinus.Image = global::MobileRobot.Studio.Properties.Resources.zoom_minus;
            this.miZoomMinus.Name = "miZoomMinus";
            this.miZoomMinus.Size = new System.Drawing.Size(150, 22);
            this.miZoomMinus.Text = "Zoom -";
            this.miZoomMinus.Click += new System.EventHandler(this.tsZoomMinus_Click);
            // 
            // miZoomPlus
            // 
            this.miZoomPlus.Image = global::MobileRobot.Studio.Properties.Resources.zoom_plus;
            this.miZoomPlus.Name = "miZoomPlus";
            this.miZoomPlus.Size = new System.Drawing.Size(150, 22);
            this.miZoomPlus.Text = "Zoom +";
            this.miZoomPlus.Click += new System.EventHandler(this.tsZoomPlus_Click);
            // 
            // miObject
            // 
            this.miObject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRotateLeft,
            this.miRotateRight,
            this.toolStripSeparator12,
            this.miRefresh,
            this.miEnableEdit,
            this.miEnabled,
            this.toolStripSeparator15,
            this.miMoveLeft,
            this.miMoveRight,
            this.miMoveUp,
            this.miMoveDown});
            this.miObject.Name = "miObject";
            this.miObject.Size = new System.Drawing.Size(51, 20);
            this.miObject.Text = "Object";
            // 
            // miRotateLeft
            // 
            this.miRotateLeft.Image = global::MobileRobot.Studio.Properties.Resources.rotate2;
            this.miRotateLeft.Name = "miRotateLeft";
            this.miRotateLeft.Size = new System.Drawing.Size(143, 22);
            this.miRotateLeft.Text = "Rotate left";
            this.miRotateLeft.Click += new System.EventHandler(this.tsRotateLeft_Click);
            // 
            // miRotateRight
            // 
            this.miRotateRight.Image = global::MobileRobot.Studio.Properties.Resources.rotate;
            this.miRotateRight.Name = "miRotateRight";
            this.miRotateRight.Size = new System.Drawing.Size(143, 22);
            this.miRotateRight.Text = "Rotate right";
            this.miRotateRight.Click += new System.EventHandler(this.tsRotateRight_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(140, 6);
            // 
            // miRefresh
            // 
            this.miRefresh.Image = global::MobileRobot.Studio.Properties.Resources.refresh;
            this.miRefresh.Name = "miRefresh";
            this.miRefresh.Size = new System.Drawing.Size(143, 22);
            this.miRefresh.Text = "Refresh";
            this.miRefresh.Click += new System.EventHandler(this.tsRefresh_Click);
            // 
            // miEnableEdit
            // 
            this.miEnableEdit.Checked = true;
            this.miEnableEdit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miEnableEdit.Image = global::MobileRobot.Studio.Properties.Resources.edit;
            this.miEnableEdit.Name = "miEnableEdit";
            this.miEnableEdit.Size = new System.Drawing.Size(143, 22);
            this.miEnableEdit.Text = "Enable edit";
            this.miEnableEdit.Click += new System.EventHandler(this.tsEnableEdit_Click);
            // 
            // miEnabled
            // 
            this.miEnabled.Checked = true;
            this.miEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miEnabled.Image = global::MobileRobot.Studio.Properties.Resources.show;
            this.miEnabled.Name = "miEnabled";
            this.miEnabled.Size = new System.Drawing.Size(143, 22);
            this.miEnabled.Text = "Enabled";
            this.miEnabled.Click += new System.EventHandler(this.tsEnabled_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(140, 6);
            // 
            // miMoveLeft
            // 
            this.miMoveLeft.Image = global::MobileRobot.Studio.Properties.Resources.arrow_left;
            this.miMoveLeft.Name = "miMoveLeft";
            this.miMoveLeft.Size = new System.Drawing.Size(143, 22);
            this.miMoveLeft.Text = "Move left";
            this.miMoveLeft.Click += new System.EventHandler(this.tsMoveLeft_Click);
            // 
            // miMoveRight
            // 
            this.miMoveRight.Image = global::MobileRobot.Studio.Properties.Resources.arrow_right;
            this.miMoveRight.Name = "miMoveRight";
            this.miMoveRight.Size = new System.Drawing.Size(143, 22);
            this.miMoveRight.Text = "Move right";
            this.miMoveRight.Click += new System.EventHandler(this.tsMoveRight_Click);
            // 
            // miMoveUp
            // 
            this.miMoveUp.Image = global::MobileRobot.Studio.Properties.Resources.arrow_top;
            this.miMoveUp.Name = "miMoveUp";
            this.miMoveUp.Size = new System.Drawing.Size(143, 22);
            this.miMoveUp.Text = "Move up";
            this.miMoveUp.Click += new System.EventHandler(this.tsMoveUp_Click);
            // 
            // miMoveDown
            // 
            this.miMoveDown.Image = global::MobileRobot.Studio.Properties.Resources.arrow_bottom;
            this.miMoveDown.Name = "miMoveDown";
            this.miMoveDown.Size = new System.Drawing.Size(143, 22);
            this.miMoveDown.Text = "Move down";
            this.miMoveDown.Click += new System.EventHandler(this.tsMoveDown_Click);
            // 
            // miWorld
            // 
            this.miWorld.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddObject});
            this.miWorld.Name = "miWorld";
            this.miWorld.Size = new System.Drawing.Size(47, 20);
            this.miWorld.Text = "World";
            // 
            // miAddObject
            // 
            this.miAddObject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTriangle,
            this.miSquare,
            this.miNGon,
            this.miCircle,
            this.miStar});
            this.miAddObject.Image = global::MobileRobot.Studio.Properties.Resources.poly1;
            this.miAddObject.Name = "miAddObject";
            this.miAddObject.Size = new System.Drawing.Size(137, 22);
            this.miAddObject.Text = "Add object";
            // 
            // miTriangle
            // 
            this.miTriangle.Image = global::MobileRobot.Studio.Properties.Resources.poly1;
            this.miTriangle.Name = "miTriangle";
            this.miTriangle.Size = new System.Drawing.Size(123, 22);
            this.miTriangle.Text = "Triangle";
            this.miTriangle.Click += new System.EventHandler(this.miTriangle_Click);
            // 
            // miSquare
            // 
            this.miSquare.Image = global::MobileRobot.Studio.Properties.Resources.poly2;
            this.miSquare.Name = "miSquare";
            this.miSquare.Size = new System.Drawing.Size(123, 22);
            this.miSquare.Text = "Square";
            this.miSquare.Click += new System.EventHandler(this.miSquare_Click);
            // 
            // miNGon
            // 
            this.miNGon.Image = global::MobileRobot.Studio.Properties.Resources.poly3;
            this.miNGon.Name = "miNGon";
            this.miNGon.Size = new System.Drawing.Size(123, 22);
            this.miNGon.Text = "N-Gon";
            this.miNGon.Click += new System.EventHandler(this.miNGon_Click);
            // 
            // miCircle
            // 
            this.miCircle.Image = global::MobileRobot.Studio.Properties.Resources.poly4;
            this.miCircle.Name = "miCircle";
            this.miCircle.Size = new System.Drawing.Size(123, 22);
            this.miCircle.Text = "Circle";
            this.miCircle.Click += new System.EventHandler(this.miCircle_Click);
            // 
            // miStar
            // 
            this.miStar.Image = global::MobileRobot.Studio.Properties.Resources.poly5;
            this.miStar.Name = "miStar";
            this.miStar.Size = new System.Drawing.Size(123, 22);
            this.miStar.Text = "Star";
            this.miStar.Click += new System.EventHandler(this.miStar_Click);
            // 
            // tsMain
            // 
            this.tsMain.Dock = System.Windows.Forms.DockStyle.None;
            this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsNew,
            this.tsOpen,
            this.tsSave,
            this.toolStripSeparator4,
            this.tsCut,
            this.tsCopy,
            this.tsPaste,
            this.toolStripSeparator5,
            this.tsZoomMinus,
            this.tsZoomPlus});
            this.tsMain.Location = new System.Drawing.Point(3, 24);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new System.Drawing.Size(185, 25);
            this.tsMain.TabIndex = 0;
            // 
            // tsNew
            // 
            this.tsNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsNew.Image = global::MobileRobot.Studio.Properties.Resources._new;
            this.tsNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsNew.Name = "tsNew";
            this.tsNew.Size = new System.Drawing.Size(23, 22);
            this.tsNew.Text = "New";
            this.tsNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsNew.Visible = false;
            // 
            // tsOpen
            // 
            this.tsOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsOpen.Image = global::MobileRobot.Studio.Properties.Resources.open;
            this.tsOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsOpen.Name = "tsOpen";
            this.tsOpen.Size = new System.Drawing.Size(23, 22);
            this.tsOpen.Text = "Open";
            this.tsOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsOpen.Click += new System.EventHandler(this.miOpen_Click);
            // 
            // tsSave
            // 
            this.tsSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsSave.Image = global::MobileRobot.Studio.Properties.Resources.save;
            this.tsSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsSave.Name = "tsSave";
            this.tsSave.Size = new System.Drawing.Size(23, 22);
            this.tsSave.Text = "Save";
            this.tsSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsSave.Click += new System.EventHandler(this.miSave_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsCut
            // 
            this.tsCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCut.Image = global::MobileRobot.Studio.Properties.Resources.cut;
            this.tsCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCut.Name = "tsCut";
            this.tsCut.Size = new System.Drawing.Size(23, 22);
            this.tsCut.Text = "Cut";
            this.tsCut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsCut.Click += new System.EventHandler(this.tsCut_Click);
            // 
            // tsCopy
            // 
            this.tsCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsCopy.Image = global::MobileRobot.Studio.Properties.Resources.copy;
            this.tsCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsCopy.Name = "tsCopy";
            this.tsCopy.Size = new System.Drawing.Size(23, 22);
            this.tsCopy.Text = "Copy";
            this.tsCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsCopy.Click += new System.EventHandler(this.tsCopy_Click);
            // 
            // tsPaste
            // 
            this.tsPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsPaste.Image = global::MobileRobot.Studio.Properties.Resources.paste;
            this.tsPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsPaste.Name = "tsPaste";
            this.tsPaste.Size = new System.Drawing.Size(23, 22);
            this.tsPaste.Text = "Paste";
            this.tsPaste.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsPaste.Click += new System.EventHandler(this.tsPaste_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsZoomMinus
            // 
            this.tsZoomMinus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsZoomMinus.Image = global::MobileRobot.Studio.Properties.Resources.zoom_minus;
            this.tsZoomMinus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsZoomMinus.Name = "tsZoomMinus";
            this.tsZoomMinus.Size = new System.Drawing.Size(23, 22);
            this.tsZoomMinus.Text = "Zoom -";
            this.tsZoomMinus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsZoomMinus.Click += new System.EventHandler(this.tsZoomMinus_Click);
            // 
            // tsZoomPlus
            // 
            this.tsZoomPlus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsZoomPlus.Image = global::MobileRobot.Studio.Properties.Resources.zoom_plus;
            this.tsZoomPlus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsZoomPlus.Name = "tsZoomPlus";
            this.tsZoomPlus.Size = new System.Drawing.Size(23, 22);
            this.tsZoomPlus.Text = "Zoom +";
            this.tsZoomPlus.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsZoomPlus.Click += new System.EventHandler(this.tsZoomPlus_Click);
            // 
            // tsObject
            // 
            this.tsObject.Dock = System.Windows.Forms.DockStyle.None;
            this.tsObject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsRotateLeft,
            this.tsRotateRight,
            this.toolStripSeparator11,
            this.tsRefresh,
            this.tsEnableEdit,
            this.tsEnabled,
            this.toolStripSeparator16,
            this.tsMoveLeft,
            this.tsMoveRight,
            this.tsMoveUp,
            this.tsMoveDown});
            this.tsObject.Location = new System.Drawing.Point(191, 24);
            this.tsObject.Name = "tsObject";
            this.tsObject.Size = new System.Drawing.Size(262, 25);
            this.tsObject.TabIndex = 3;
            // 
            // tsRotateLeft
            // 
            this.tsRotateLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRotateLeft.Image = global::MobileRobot.Studio.Properties.Resources.rotate2;
            this.tsRotateLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRotateLeft.Name = "tsRotateLeft";
            this.tsRotateLeft.Size = new System.Drawing.Size(23, 22);
            this.tsRotateLeft.Text = "Rotate left";
            this.tsRotateLeft.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsRotateLeft.Click += new System.EventHandler(this.tsRotateLeft_Click);
            // 
            // tsRotateRight
            // 
            this.tsRotateRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRotateRight.Image = global::MobileRobot.Studio.Properties.Resources.rotate;
            this.tsRotateRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRotateRight.Name = "tsRotateRight";
            this.tsRotateRight.Size = new System.Drawing.Size(23, 22);
            this.tsRotateRight.Text = "Rotate right";
            this.tsRotateRight.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsRotateRight.Click += new System.EventHandler(this.tsRotateRight_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // tsRefresh
            // 
            this.tsRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsRefresh.Image = global::MobileRobot.Studio.Properties.Resources.refresh;
            this.tsRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsRefresh.Name = "tsRefresh";
            this.tsRefresh.Size = new System.Drawing.Size(23, 22);
            this.tsRefresh.Text = "Refresh";
            this.tsRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsRefresh.Click += new System.EventHandler(this.tsRefresh_Click);
            // 
            // tsEnableEdit
            // 
            this.tsEnableEdit.Checked = true;
            this.tsEnableEdit.CheckOnClick = true;
            this.tsEnableEdit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsEnableEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEnableEdit.Image = global::MobileRobot.Studio.Properties.Resources.edit;
            this.tsEnableEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEnableEdit.Name = "tsEnableEdit";
            this.tsEnableEdit.Size = new System.Drawing.Size(23, 22);
            this.tsEnableEdit.Text = "Enable edit";
            this.tsEnableEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsEnableEdit.Click += new System.EventHandler(this.tsEnableEdit_Click);
            // 
            // tsEnabled
            // 
            this.tsEnabled.Checked = true;
            this.tsEnabled.CheckOnClick = true;
            this.tsEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsEnabled.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsEnabled.Image = global::MobileRobot.Studio.Properties.Resources.show;
            this.tsEnabled.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsEnabled.Name = "tsEnabled";
            this.tsEnabled.Size = new System.Drawing.Size(23, 22);
            this.tsEnabled.Text = "Enabled";
            this.tsEnabled.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsEnabled.Click += new System.EventHandler(this.tsEnabled_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 25);
            // 
            // tsMoveLeft
            // 
            this.tsMoveLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMoveLeft.Image = global::MobileRobot.Studio.Properties.Resources.arrow_left;
            this.tsMoveLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsMoveLeft.Name = "tsMoveLeft";
            this.tsMoveLeft.Size = new System.Drawing.Size(23, 22);
            this.tsMoveLeft.Text = "Move left";
            this.tsMoveLeft.Click += new System.EventHandler(this.tsMoveLeft_Click);
            // 
            // tsMoveRight
            // 
            this.tsMoveRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMoveRight.Image = global::MobileRobot.Studio.Properties.Resources.arrow_right;
            this.tsMoveRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsMoveRight.Name = "tsMoveRight";
            this.tsMoveRight.Size = new System.Drawing.Size(23, 22);
            this.tsMoveRight.Text = "Move right";
            this.tsMoveRight.Click += new System.EventHandler(this.tsMoveRight_Click);
            // 
            // tsMoveUp
            // 
            this.tsMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMoveUp.Image = global::MobileRobot.Studio.Properties.Resources.arrow_top;
            this.tsMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsMoveUp.Name = "tsMoveUp";
            this.tsMoveUp.Size = new System.Drawing.Size(23, 22);
            this.tsMoveUp.Text = "Move up";
            this.tsMoveUp.Click += new System.EventHandler(this.tsMoveUp_Click);
            // 
            // tsMoveDown
            // 
            this.tsMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsMoveDown.Image = global::MobileRobot.Studio.Properties.Resources.arrow_bottom;
            this.tsMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsMoveDown.Name = "tsMoveDown";
            this.tsMoveDown.Size = new System.Drawing.Size(23, 22);
            this.tsMoveDown.Text = "Move down";
            this.tsMoveDown.Click += new System.EventHandler(this.tsMoveDown_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsName,
            this.tsLocation,
            this.tsZoom,
            this.tsMouse,
            this.tsMouseWorld,
            this.tsFileName});
            this.statusStrip.Location = new System.Drawing.Point(0, 393);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(607, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // tsName
            // 
            this.tsName.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsName.Name = "tsName";
            this.tsName.Size = new System.Drawing.Size(38, 17);
            this.tsName.Text = "Name";
            // 
            // tsLocation
            // 
            this.tsLocation.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsLocation.Name = "tsLocation";
            this.tsLocation.Size = new System.Drawing.Size(51, 17);
            this.tsLocation.Text = "Location";
            // 
            // tsZoom
            // 
            this.tsZoom.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsZoom.Name = "tsZoom";
            this.tsZoom.Size = new System.Drawing.Size(37, 17);
            this.tsZoom.Text = "Zoom";
            // 
            // tsMouse
            // 
            this.tsMouse.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsMouse.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsMouse.Name = "tsMouse";
            this.tsMouse.Size = new System.Drawing.Size(42, 17);
            this.tsMouse.Text = "Mouse";
            // 
            // tsMouseWorld
            // 
            this.tsMouseWorld.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsMouseWorld.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsMouseWorld.Name = "tsMouseWorld";
            this.tsMouseWorld.Size = new System.Drawing.Size(48, 17);
            this.tsMouseWorld.Text = "Mouse2";
            // 
            // tsFileName
            // 
            this.tsFileName.Name = "tsFileName";
            this.tsFileName.Size = new System.Drawing.Size(50, 17);
            this.tsFileName.Text = "FileName";
            // 
            // pickBox
            // 
            this.pickBox.BeginDraging += new System.EventHandler(this.pickBox_BeginDraging);
            this.pickBox.EndDraging += new System.EventHandler(this.pickBox_EndDraging);
            // 
            // viewState
            // 
            this.viewState.ParentForm = this;
            // 
            // WorldEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 415);
            this.Controls.Add(this.container);
            this.Controls.Add(this.statusStrip);
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuMain;
            this.Name = "WorldEditor";
            this.Text = "World editor";
            this.Shown += new System.EventHandler(this.WorldEditor_Shown);
            this.container.ContentPanel.ResumeLayout(false);
            this.container.LeftToolStripPanel.ResumeLayout(false);
            this.container.LeftToolStripPanel.PerformLayout();
            this.container.TopToolStripPanel.ResumeLayout(false);
            this.container.TopToolStripPanel.PerformLayout();
            this.container.ResumeLayout(false);
            this.container.PerformLayout();
            this.scrollablePanel.ResumeLayout(false);
            this.tsToolBox.ResumeLayout(false);
            this.tsToolBox.PerformLayout();
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.tsObject.ResumeLayout(false);
            this.tsObject.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Clipboard payload for cut, copy and paste; the Serializable attribute lets the clipboard
        /// store it under the custom format.
        /// </summary>
        [Serializable]
        public struct ClipboardData
        {
            /// <summary>
            /// Control size and location at copy time; paste rebuilds placement from the polygon
            /// alone.
            /// </summary>
            public Size Size;
            public Point Location;
            /// <summary>
            /// The polygon as the control held it, in control coordinates, not passed through
            /// GetTransformedPolygon.
            /// </summary>
            public Polygon Polygon;
        }
    }
}
