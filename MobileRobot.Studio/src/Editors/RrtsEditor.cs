/*
 * Lets the user set start and end robot configurations and planner settings for the engine's RRT,
 * run the search, and inspect the resulting path as a grid, a scaled drawing and a step-through
 * animation. The constructor copies values from the RRT and the first robot into the controls, and
 * Generate tree copies them back before calling BuildTree. BuildTree and OptimalizePath run on the
 * UI thread, so the BuildingTree and OptimalizingPath callbacks update labels, repaint and call
 * Application.DoEvents, which is what lets Abort be clicked. UpdateResults then refills the grid
 * and rearms the simulation. The zoom and offset fields computed by PreparePaintPanel are shared
 * by every Paint helper, and each text box's Tag holds its last validation result for
 * CheckAllTextBoxes.
 */
namespace MobileRobot.Studio.Editors
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using MobileRobot.LinearAlgebra;
    using MobileRobot.Core;
    using MobileRobot.Core.World;
    using MobileRobot.Core.Rrt;

    public partial class RrtsEditor : Form
    {
        /// <summary>
        /// InitializeComponent must run before anything touches a control, and the text boxes must
        /// get their initial Text here so their TextChanged validators set the Tag values that
        /// CheckAllTextBoxes unboxes.
        /// </summary>
        public RrtsEditor(MobileRobotEngine engine)
        {
            _engine = engine;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _rrt = _engine.RRT;
            // The RRT belongs to the engine and outlives this dialog, so each handler is removed
            // before it is added; opening the editor twice then still leaves one subscription of
            // each.
            _rrt.BuildingTree -= _rrt_BuildingTree;
            _rrt.BuildingTree += _rrt_BuildingTree;
            _rrt.OptimalizingPath -= _rrt_OptimalizingPath;
            _rrt.OptimalizingPath += _rrt_OptimalizingPath;

            simControl.OnUpdate += simControl_OnUpdate;

            // Only the first robot of the model is edited and planned for.
            _robot = _engine.RobotModel.Robots[0];
            // A clone, so moving the highlighted configuration through grid selection never
            // changes the robot's real start configuration.
            _selectedConfiguration = _robot.ConfStart.Clone();
            
            PreparePaintPanel();

            // Setting Text raises TextChanged, so validateDouble runs here and sets each box's Tag
            // and colour.
            start_X.Text = _robot.ConfStart.LocationX.ToString("F4", Utils.NumberProvider);
            start_Y.Text = _robot.ConfStart.LocationY.ToString("F4", Utils.NumberProvider);
            start_A.Text = _robot.ConfStart.Angle.ToString("F4", Utils.NumberProvider);

            end_X.Text = _robot.ConfEnd.LocationX.ToString("F4", Utils.NumberProvider);
            end_Y.Text = _robot.ConfEnd.LocationY.ToString("F4", Utils.NumberProvider);
            end_A.Text = _robot.ConfEnd.Angle.ToString("F4", Utils.NumberProvider);

            txtMaxTurnLeft.Text = _rrt.MaxTurnLeft.ToString("F4", Utils.NumberProvider);
            txtMaxTurnRight.Text = _rrt.MaxTurnRight.ToString("F4", Utils.NumberProvider);
            txtStepSize.Text = _rrt.StepSize.ToString("F4", Utils.NumberProvider);
            txtMaxTime.Text = _rrt.MaxTime.ToString();
            txtMaxInterations.Text = _rrt.MaxIterations.ToString();
            chUseModifyVector.Checked = _rrt.UseModifyVector;
            chUseRobotPolygon.Checked = _rrt.UseRobotPolygon;
            // NumericUpDown.Value throws ArgumentOutOfRangeException if the RRT value lies outside
            // the designer range of 1 to 10.
            useModifyVectorScale.Value = _rrt.UseModifyVectorScale;
            useRobotPolygonPrecision.Value = _rrt.UseRobotPolygonPrecision;
            chCheckEndRotation.Checked = _rrt.CheckEndRotation;
            chUseOverrideRandomPoint.Checked = _rrt.UseOverrideRandomPoint;

            // Shows whatever result the engine's RRT already holds, so a tree built earlier is
            // displayed again.
            UpdateResults();
        }

        /// <summary>
        /// Each animation frame selects the matching grid row; that selection raises
        /// treeData_SelectionChanged, which moves the green highlighted robot and repaints. Frame
        /// indices match row indices because both come from _rrt.Path.
        /// </summary>
        void simControl_OnUpdate(SimulationControl simControl, SimulationState state)
        {
            if (_rrt.PathFinded)
            {
                // Exceptions from clearing or selecting the row are swallowed so that a frame
                // update never ends in an error.
                try { treeData.ClearSelection(); treeData.Rows[simControl.CurrentFrame].Selected = true; }
                catch { }
            }
            // Pause enables every transport button, Play leaves only Pause and Stop, and Stop
            // leaves only Start.
            switch (state)
            {
                case SimulationState.Pause:
                    ts_simFirst.Enabled = true;
                    ts_simLast.Enabled = true;
                    ts_simNext.Enabled = true;
                    ts_simPause.Enabled = true;
                    ts_simPrevious.Enabled = true;
                    ts_simStart.Enabled = true;
                    ts_simStop.Enabled = true;
                    break;
                case SimulationState.Play:
                    ts_simFirst.Enabled = false;
                    ts_simLast.Enabled = false;
                    ts_simNext.Enabled = false;
                    ts_simPause.Enabled = true;
                    ts_simPrevious.Enabled = false;
                    ts_simStart.Enabled = false;
                    ts_simStop.Enabled = true;
                    break;
                case SimulationState.Stop:
                    ts_simFirst.Enabled = false;
                    ts_simLast.Enabled = false;
                    ts_simNext.Enabled = false;
                    ts_simPause.Enabled = false;
                    ts_simPrevious.Enabled = false;
                    ts_simStart.Enabled = true;
                    ts_simStop.Enabled = false;
                    break;
            }
        }

        #region Events list

        /// <summary>
        /// Called by the RRT during BuildTree. Labels update only on every 10th iteration, and the
        /// tree is redrawn every 25 iterations, or every 100 past 1000. For example, iteration 1050
        /// updates the labels without redrawing, since 1050 % 100 = 50, while 1100 does both.
        /// </summary>
        void _rrt_BuildingTree(RapidlyExploringRandomTree sender)
        {
            if (_rrt.CurrentInteration % 10 == 0)
            {
                lblInteration.Text = _rrt.CurrentInteration.ToString();
                lblTime.Text = _rrt.CurrentTime.ToString();
                // ProgressBar.Value throws when set above Maximum, so counts at or past the limit
                // are skipped.
                if (_rrt.CurrentInteration < progressBuilding.Maximum) progressBuilding.Value = _rrt.CurrentInteration;
                int drawEach = _rrt.CurrentInteration > 1000 ? 100 : 25;
                if (_rrt.CurrentInteration % drawEach == 0)
                {
                    PreparePaintPanel();
                    pnlView.Invalidate();
                }

                // BuildTree runs on the UI thread; without pumping messages here the form would
                // not repaint and the Abort click would never be handled.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Unlike the build callback, this runs on every optimisation step with no throttling, so
        /// each step redraws the panel.
        /// </summary>
        void _rrt_OptimalizingPath(RapidlyExploringRandomTree sender)
        {
            lblInteration.Text = _rrt.CurrentInteration.ToString();
            lblTime.Text = _rrt.CurrentTime.ToString();
            if (_rrt.CurrentInteration < progressBuilding.Maximum) progressBuilding.Value = _rrt.CurrentInteration;
                                
            PreparePaintPanel();
            pnlView.Invalidate();

            Application.DoEvents();
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Rebuilds every result-dependent part of the form from the RRT's current state. It runs
        /// after construction, after a build and after optimisation.
        /// </summary>
        private void UpdateResults()
        {
            treeData.Rows.Clear();
            btnOk.Enabled = _rrt.PathFinded;
            btnSave.Enabled = _rrt.PathFinded;
            tss_Main.Enabled = _rrt.PathFinded;
            btnOptimalizePath.Enabled = _rrt.PathFinded;

            if (_rrt.PathFinded)
            {
                foreach (RobotConfiguration config in _rrt.Path)
                {
                    treeData.Rows.Add(config.LocationX, config.LocationY, config.Angle);
                }

                // For example, a 12-configuration path in a 300-node tree shows "12 / 300
                // (4.00%)".
                lblPathLen.Text = string.Format("{0} / {1}   ({2:F2}%)", _rrt.Path.Count, _rrt.Tree.Count, (double)_rrt.Path.Count / _rrt.Tree.Count * 100.0);
                lblPathFinded.Text = "Path finded";
                lblPathFinded.ForeColor = Color.Green;
                btnOk.Focus();

                // Frame count equals the row count, so each frame maps to one grid row. Repeat and
                // speed are taken from the toolbar, whose split button Tag keeps the last chosen
                // interval (designer default "100").
                simControl.Init(_rrt.Path.Count);
                simControl.Repeat = ts_simRepeat.Checked;
                simControl.Interval = Convert.ToInt32(ts_simSpeed.Tag);
                simControl.Pause();
            }
            else
            {
                lblPathLen.Text = string.Format("{0} / {1} ({2})", "?", _rrt.Tree.Count, "?");
                lblPathFinded.Text = "Not found!";
                lblPathFinded.ForeColor = Color.Red;
                btnGenerateTree.Focus();

            }
            PreparePaintPanel();
            pnlView.Invalidate();
        }

        /// <summary>
        /// Scales the wall polygon's bounding box to the panel, less a 3-pixel margin, and shifts
        /// its minimum corner to the origin. For example, with a 341-pixel panel and a wall 10
        /// units wide, zoomX is 33.8, and a point at MinX lands on x = 0. The Paint helpers
        /// subtract the scaled Y from the panel height so world Y grows upward.
        /// </summary>
        private void PreparePaintPanel()
        {
            _graphZoomX = (float)(pnlView.Width - 3) / (float)_engine.Model.Wall.Polygon.Width;
            _graphZoomY = (float)(pnlView.Height - 3) / (float)_engine.Model.Wall.Polygon.Height;
            _graphOffsetX = (float)-_engine.Model.Wall.Polygon.MinX;
            _graphOffsetY = (float)-_engine.Model.Wall.Polygon.MinY;
        }

        /// <summary>
        /// Draw order sets the layering: wall, obstacles, start and end footprints, path
        /// footprints, tree edges and nodes, path line, path nodes, then the highlighted robot on
        /// top.
        /// </summary>
        private void pnlView_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            PaintPolygon(g, _engine.Model.Wall, Color.Snow, Color.Black, 1);
            foreach (Block block in _engine.Model.Objects)
            {
                PaintPolygon(g, block, Color.Yellow, Color.Black, 1);
            }

            // start & end robot position
            PaintPolygon(g, _engine.RobotModel.Robots[0].PolygonStart, Color.Cyan, Color.Black, 1);
            PaintPolygon(g, _engine.RobotModel.Robots[0].PolygonEnd, Color.Olive, Color.Black, 1);

            // While the window is being resized, only the static scene is drawn, keeping redraws
            // cheap.
            if (!_resizeWindow)
            {
                if (_rrt.Tree.Count > 0)
                {
                    #region Paint RRT path
                    if (_rrt.PathFinded)
                    {
                        foreach (RobotConfiguration config in _rrt.Path)
                        {
                            // The robot polygon serves as a template: a clone is moved to the
                            // configuration's location, then rotated by the negated angle, the
                            // same transform used for the highlighted robot below.
                            Polygon robot = _robot.Polygon.Clone();
                            robot.MoveTo(config.Location);
                            robot.Rotate(-config.Angle);
                            PaintPolygon(g, robot, Color.Transparent, Color.Thistle, 1);
                        }
                    }
                    #endregion
                    #region Paint RRT tree
                    // The tree is hidden while the animation plays, except during optimisation,
                    // when _optimalizeProgress forces it to be drawn.
                    if (simControl.State != SimulationState.Play || _optimalizeProgress)
                    {

                        // Tree edges are drawn only below 5000 nodes, which bounds both drawing
                        // time and the recursion depth of PaintTree; node dots are drawn for every
                        // node.
                        if (_rrt.Tree.Count < 5000) PaintTree(g, _rrt.Tree.First, Color.LightBlue, 1);
                        foreach (RobotConfiguration config in _rrt.Tree)
                        {
                            PaintPoint(g, config.Location, Color.Orange, 3);
                        }
                    }
                    #endregion
                    #region Paint RRT path
                    if (_rrt.PathFinded)
                    {
                        PaintPath(g, _rrt.Path, Color.Black, 2);
                    }
                    #endregion
                    #region Paint RRT path confs
                    foreach (RobotConfiguration config in _rrt.Path)
                    {
                        PaintPoint(g, config.Location, Color.Orange, 3);
                    }
                    #endregion
                }

                #region Selected robot
                Polygon selectedRobot = _robot.Polygon.Clone();
                selectedRobot.MoveTo(_selectedConfiguration.Location);
                selectedRobot.Rotate(-_selectedConfiguration.Angle);
                PaintPolygon(g, selectedRobot, Color.Transparent, Color.Green, 2);
                #endregion

            }
        }

        /// <summary>
        /// Depth-first: draws a line from this node to each child, then recurses into each child,
        /// so each edge is drawn once. A null node draws nothing.
        /// </summary>
        private void PaintTree(Graphics g, TreeNode<RobotConfiguration> node, Color color, float size)
        {
            if (node == null) return;

            foreach (RobotConfiguration next in node.Next)
            {
                float x1 = (node.Data.Location.FloatX + _graphOffsetX) * _graphZoomX;
                float y1 = pnlView.Height - (node.Data.Location.FloatY + _graphOffsetY) * _graphZoomY;
                float x2 = (next.Location.FloatX + _graphOffsetX) * _graphZoomX;
                float y2 = pnlView.Height - (next.Location.FloatY + _graphOffsetY) * _graphZoomY;
                using (Pen pen = new Pen(color, size)) g.DrawLine(pen, x1, y1, x2, y2);
            }
            foreach (TreeNode<RobotConfiguration> next in node.Next)
            {
                PaintTree(g, next, color, size);
            }
        }

        /// <summary>
        /// Maps each vertex into panel pixels, fills with back, then outlines; passing
        /// Color.Transparent draws an outline only.
        /// </summary>
        private void PaintPolygon(Graphics g, Polygon poly, Color back, Color line, float size)
        {
            PointF[] pp = new PointF[poly.Count];
            for (int t = 0; t < poly.Count; t++)
            {
                float x = (poly[t].FloatX + _graphOffsetX) * _graphZoomX;
                float y = pnlView.Height - (poly[t].FloatY + _graphOffsetY) * _graphZoomY;
                pp[t] = new PointF(x, y);
            }
            using (SolidBrush brush = new SolidBrush(back)) g.FillPolygon(brush, pp);
            using (Pen pen = new Pen(line, size)) g.DrawPolygon(pen, pp);
        }

        private void PaintPath(Graphics g, RobotPath path, Color color, float size)
        {
            PointF[] pp = new PointF[path.Count];
            for (int t = 0; t < path.Count; t++)
            {
                float x = (path[t].Location.FloatX + _graphOffsetX) * _graphZoomX;
                float y = pnlView.Height - (path[t].Location.FloatY + _graphOffsetY) * _graphZoomY;
                pp[t] = new PointF(x, y);
            }
            // Graphics.DrawLines needs at least two points, so an empty or single-configuration
            // path draws no line.
            if (pp.Length >= 2) using (Pen pen = new Pen(color, size)) g.DrawLines(pen, pp);
        }

        private void PaintPoint(Graphics g, MobileRobot.LinearAlgebra.Point p, Color color, float size)
        {
            float x = (p.FloatX + _graphOffsetX) * _graphZoomX;
            float y = pnlView.Height - (p.FloatY + _graphOffsetY) * _graphZoomY;
            // Offsets by half the size so the dot is centred on the point.
            using (SolidBrush brush = new SolidBrush(color)) g.FillEllipse(brush, x - (size / 2), y - (size / 2), size, size);

        }

        #endregion

        #region Buttons events

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Aborts any build or optimisation still running before the dialog closes.
            _rrt.Abort();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Runs only when every text box last validated. Copies the fields into the robot and the
        /// RRT, disables the controls that could start another run, then builds synchronously.
        /// </summary>
        private void btnGenerateTree_Click(object sender, EventArgs e)
        {
            if (CheckAllTextBoxes())
            {
                _rrt.LoadRobot(_robot);
                _robot.ConfStart.LocationX = Convert.ToDouble(start_X.Text, Utils.NumberProvider);
                _robot.ConfStart.LocationY = Convert.ToDouble(start_Y.Text, Utils.NumberProvider);
                _robot.ConfStart.Angle = Convert.ToDouble(start_A.Text, Utils.NumberProvider);
                _robot.ConfEnd.LocationX = Convert.ToDouble(end_X.Text, Utils.NumberProvider);
                _robot.ConfEnd.LocationY = Convert.ToDouble(end_Y.Text, Utils.NumberProvider);
                _robot.ConfEnd.Angle = Convert.ToDouble(end_A.Text, Utils.NumberProvider);

                _rrt.MaxTurnLeft = Convert.ToDouble(txtMaxTurnLeft.Text, Utils.NumberProvider);
                _rrt.MaxTurnRight = Convert.ToDouble(txtMaxTurnRight.Text, Utils.NumberProvider);
                _rrt.StepSize = Convert.ToDouble(txtStepSize.Text, Utils.NumberProvider);
                _rrt.MaxTime = Convert.ToInt32(txtMaxTime.Text);
                _rrt.MaxIterations = Convert.ToInt32(txtMaxInterations.Text);
                _rrt.UseModifyVector = chUseModifyVector.Checked;
                _rrt.UseRobotPolygon = chUseRobotPolygon.Checked;
                _rrt.UseModifyVectorScale = Convert.ToInt32(useModifyVectorScale.Value);
                _rrt.UseRobotPolygonPrecision = Convert.ToInt32(useRobotPolygonPrecision.Value);
                _rrt.CheckEndRotation = chCheckEndRotation.Checked;
                _rrt.UseOverrideRandomPoint = chUseOverrideRandomPoint.Checked;

                lblPathFinded.Text = "Search...";
                lblPathFinded.ForeColor = Color.Blue;
                lblPathLen.Text = "? / ? (?)";

                // With Maximum equal to the iteration limit, the progress value is simply the
                // current iteration number.
                progressBuilding.Maximum = _rrt.MaxIterations;

                btnAbort.Enabled = true;
                progressBuilding.Enabled = true;
                btnOk.Enabled = false;
                btnSave.Enabled = false;
                tss_Main.Enabled = false;
                btnOptimalizePath.Enabled = false;
                // DoEvents during the build would otherwise let this button be clicked again while
                // the first BuildTree is still on the stack.
                btnGenerateTree.Enabled = false;
                btnAbort.Focus();

                _rrt.BuildTree();
                // Pushes the final counts to the labels, which only happens when the final
                // iteration is a multiple of 10; a run ending at 347 leaves the last shown values.
                _rrt_BuildingTree(_rrt);
                UpdateResults();

                btnAbort.Enabled = false;
                progressBuilding.Enabled = false;
                btnGenerateTree.Enabled = true;
            }
            else
            {
                MessageBox.Show("Input text error!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void pnlView_Resize(object sender, EventArgs e)
        {
            PreparePaintPanel();
            pnlView.Invalidate();
        }

        private void treeData_SelectionChanged(object sender, EventArgs e)
        {
            // Rows were added with double values in UpdateResults, so the cells unbox directly to
            // double; rows with a null first cell are ignored.
            if (treeData.SelectedRows.Count > 0 && treeData.SelectedRows[0].Cells[0].Value != null)
            {
                DataGridViewCellCollection cells = treeData.SelectedRows[0].Cells;
                _selectedConfiguration.LocationX = (double)cells[0].Value;
                _selectedConfiguration.LocationY = (double)cells[1].Value;
                _selectedConfiguration.Angle = (double)cells[2].Value;
            }
            pnlView.Invalidate();
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            _rrt.Abort();
            btnGenerateTree.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.DefaultExt = "xml";
            sfd.Title = "Save mobile robot path";
            sfd.Filter = "Xml file(*.xml)|*.xml";
            sfd.AddExtension = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // The path is written to the chosen file together with the engine; cancelling the
                // dialog writes nothing.
                _rrt.Path.SaveAs(sfd.FileName, _engine);
            }
        }

        private void ts_simFirst_Click(object sender, EventArgs e)
        {
            simControl.First();
        }

        private void ts_simPrevious_Click(object sender, EventArgs e)
        {
            simControl.Previous();
        }

        private void ts_simNext_Click(object sender, EventArgs e)
        {
            simControl.Next();
        }

        private void ts_simLast_Click(object sender, EventArgs e)
        {
            simControl.Last();
        }

        private void ts_simStart_Click(object sender, EventArgs e)
        {
            simControl.Start();
        }

        private void ts_simPause_Click(object sender, EventArgs e)
        {
            simControl.Pause();
        }

        private void ts_simStop_Click(object sender, EventArgs e)
        {
            simControl.Stop();
        }

        /// <summary>
        /// Menu item Tags hold interval strings in milliseconds, such as "20" or "500". Copying the
        /// Tag and image onto the split button lets UpdateResults reuse the choice for the next
        /// path. Any exception, including a non-menu sender, is ignored.
        /// </summary>
        private void ts_simSpeed_Click(object sender, System.EventArgs e)
        {
            try
            {
                ToolStripMenuItem item = sender as ToolStripMenuItem;
                ts_simSpeed.Tag = item.Tag;
                ts_simSpeed.Image = item.Image;
                simControl.Interval = Convert.ToInt32(item.Tag);
            }
            catch { }
        }

        private void ts_simRepeat_Click(object sender, System.EventArgs e)
        {
            simControl.Repeat = ts_simRepeat.Checked;
        }
        #endregion

        private void validateDouble(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            double d = 0;
            if (double.TryParse(txt.Text, System.Globalization.NumberStyles.Float, LinearAlgebra.Utils.NumberProvider, out d))
            {
                txt.BackColor = SystemColors.Window;
                txt.Tag = true;
            }
            else
            {
                txt.BackColor = Color.FromArgb(255, 100, 100);
                txt.Tag = false;
            }
        }

        /// <summary>
        /// Both this check and the later Convert.ToInt32 use the current culture. Negative numbers
        /// pass this check.
        /// </summary>
        private void validateInt(object sender, EventArgs e)
        {
            TextBox txt = sender as TextBox;
            int d = 0;
            if (Int32.TryParse(txt.Text, out d))
            {
                txt.BackColor = SystemColors.Window;
                txt.Tag = true;
            }
            else
            {
                txt.BackColor = Color.FromArgb(255, 100, 100);
                txt.Tag = false;
            }
        }

        /// <summary>
        /// Every listed box must already have a bool Tag; unboxing a null Tag would throw, which is
        /// why the constructor assigns all their texts first.
        /// </summary>
        private bool CheckAllTextBoxes()
        {
            if ((bool)start_X.Tag && (bool)start_Y.Tag && (bool)start_A.Tag &&
                (bool)end_X.Tag && (bool)end_Y.Tag && (bool)end_A.Tag &&
                (bool)txtMaxTurnLeft.Tag && (bool)txtMaxTurnRight.Tag && (bool)txtStepSize.Tag &&
                (bool)txtMaxTime.Tag && (bool)txtMaxInterations.Tag) return true;
            else return false;
        }

        /// <summary>
        /// Runs when a position box loses focus. Valid input is written straight into the robot's
        /// start and end configurations before the repaint, while invalid input leaves them
        /// unchanged but still repaints.
        /// </summary>
        private void checkConfiguration(object sender, EventArgs e)
        {
            if (CheckAllTextBoxes())
            {
                _robot.ConfStart.LocationX = Convert.ToDouble(start_X.Text, Utils.NumberProvider);
                _robot.ConfStart.LocationY = Convert.ToDouble(start_Y.Text, Utils.NumberProvider);
                _robot.ConfStart.Angle = Convert.ToDouble(start_A.Text, Utils.NumberProvider);
                _robot.ConfEnd.LocationX = Convert.ToDouble(end_X.Text, Utils.NumberProvider);
                _robot.ConfEnd.LocationY = Convert.ToDouble(end_Y.Text, Utils.NumberProvider);
                _robot.ConfEnd.Angle = Convert.ToDouble(end_A.Text, Utils.NumberProvider);
            }
            pnlView.Invalidate();
        }

        private void RrtsEditor_ResizeBegin(object sender, EventArgs e)
        {
            // Setting the flag before invalidating makes the next paint skip the tree and path
            // during the drag; ResizeEnd clears it and repaints in full.
            _resizeWindow = true;
            PreparePaintPanel();
            pnlView.Invalidate();
        }

        private void RrtsEditor_ResizeEnd(object sender, EventArgs e)
        {
            _resizeWindow = false;
            PreparePaintPanel();
            pnlView.Invalidate();
        }

        private void chUseModifyVector_CheckedChanged(object sender, EventArgs e)
        {
            // The scale only matters when the modify vector is on, so it is editable only then.
            useModifyVectorScale.Enabled = chUseModifyVector.Checked;
        }

        private void chUseRobotPolygon_CheckedChanged(object sender, EventArgs e)
        {
            useRobotPolygonPrecision.Enabled = chUseRobotPolygon.Checked;
        }

        /// <summary>
        /// Blocks new runs and result actions while OptimalizePath runs synchronously, with its
        /// callback pumping messages. _optimalizeProgress keeps the tree visible during that time,
        /// and UpdateResults refreshes the grid and animation from the optimised path afterward.
        /// </summary>
        private void btnOptimalizePath_Click(object sender, EventArgs e)
        {
            btnAbort.Enabled = true;
            btnGenerateTree.Enabled = false;
            btnOk.Enabled = false;
            btnOptimalizePath.Enabled = false;
            btnSave.Enabled = false;
            btnAbort.Focus();

            _optimalizeProgress = true;
            _rrt.OptimalizePath();

            btnAbort.Enabled = false;
            btnGenerateTree.Enabled = true;
            btnOk.Enabled = true;
            btnOptimalizePath.Enabled = true;
            btnSave.Enabled = true;
            _optimalizeProgress = false;

            UpdateResults();

        }
    }
}
