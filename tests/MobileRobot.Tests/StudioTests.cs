/*
 * Drives the studio's forms end to end on a live message loop: each test shows a form, clicks its
 * menu items, buttons and text boxes through the WinForms helpers, and checks the engine state,
 * viewport lines and saved files that result. Private fields and handlers are reached by name
 * through reflection, so renaming one in the forms breaks these tests at run time, not compile
 * time. Modal dialogs are answered by a timer started before the click that opens them and
 * disposed right after it, so each using block wraps exactly the call that shows the dialog. Tests
 * that write files use fresh temporary paths and delete them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileRobot.Controls;
using MobileRobot.Controls3d;
using MobileRobot.Core;
using MobileRobot.Core.Rrt;
using MobileRobot.Core.World;
using MobileRobot.Studio;
using MobileRobot.Studio.Editors;
using Xunit;

namespace MobileRobot.Tests
{
    public class StudioTests
    {
        /// <summary>
        /// Pumps pending messages once after showing, so load-time work in the form has run before
        /// a test reads its fields.
        /// </summary>
        private static MainForm ShowMainForm()
        {
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// The engine is read directly so tests can check planning results without going through
        /// the UI.
        /// </summary>
        private static MobileRobotEngine Engine(MainForm form)
        {
            return WinForms.Field<MobileRobotEngine>(form, "_engine");
        }

        [Fact]
        public void FileMenuLoadsReloadsAndDescribesTheProject()
        {
            using (MainForm form = ShowMainForm())
            {
                Viewport3d viewport = WinForms.Field<Viewport3d>(form, "viewport3d");
                // The intro overlay stays on until a project loads; the later assert checks that
                // loading turns it off.
                Assert.True(viewport.ShowIntro);

                List<string> messages = new List<string>();
                // A missing project path produces exactly one message box, answered with OK and
                // its text recorded; because nothing loaded, the planning menu must stay disabled.
                using (WinForms.AnswerMessage(DialogResult.OK, messages))
                    WinForms.Call(form, "LoadProject", "/nonexistent/project.mrp");
                Assert.Contains("is not exist", messages.Single());
                Assert.False(WinForms.Field<ToolStripMenuItem>(form, "miPlanning").Enabled);

                WinForms.Call(form, "LoadProject", Sample.ProjectFile);
                Assert.Equal(Sample.ProjectFile, WinForms.Field<ToolStripStatusLabel>(form, "tsFileName").Text);
                Assert.True(WinForms.Field<ToolStripMenuItem>(form, "miPlanning").Enabled);
                Assert.False(viewport.ShowIntro);
                // Reload must rebuild the scene rather than add to it, which is why the same count
                // of five is checked again after clicking Reload.
                Assert.Equal(5, viewport.Objects.Count);
                Assert.Equal("Loc.X: -1.6000", viewport.Lines[0]);

                WinForms.Field<ToolStripMenuItem>(form, "miReload").PerformClick();
                Assert.Equal(5, viewport.Objects.Count);

                string[] info = null;
                // The predicate captures the info box lines and closes the dialog in one
                // expression: the assignments sit behind the type check in the && chain, so they
                // run only for a ProjectInfo form, and both comparisons are always true.
                using (WinForms.Answer(f => f is ProjectInfo && (info = WinForms.Field<TextBox>(f, "txtInfo").Lines) != null && (f.DialogResult = DialogResult.OK) == DialogResult.OK))
                    WinForms.Field<ToolStripMenuItem>(form, "miProjectInfo").PerformClick();
                Assert.Contains("Obstacles: 3", info);
                Assert.Contains(info, line => line.StartsWith("World: 4.00 x 3.00"));

                string about = null;
                using (WinForms.Answer(f => f is About && (about = WinForms.Field<Label>(f, "lblName").Text) != null && (f.DialogResult = DialogResult.OK) == DialogResult.OK))
                    WinForms.Field<ToolStripMenuItem>(form, "miAbout").PerformClick();
                Assert.StartsWith("Mobile robot studio", about);

                // Each toolbar item after the first must start at or right of the previous item's
                // right edge, so no two items overlap; the item name is the failure message.
                ToolStripItem[] toolbar = WinForms.Field<ToolStrip>(form, "tss_Main").Items.Cast<ToolStripItem>().ToArray();
                Assert.All(toolbar.Skip(1), item => Assert.True(item.Bounds.Left >= toolbar[Array.IndexOf(toolbar, item) - 1].Bounds.Right, item.Name));
                // HUD is a toggle, so the test compares against its prior value instead of a fixed
                // one.
                bool hud = viewport.ShowHud;
                WinForms.Field<ToolStripMenuItem>(form, "mi_Hud").PerformClick();
                Assert.NotEqual(hud, viewport.ShowHud);
                WinForms.Field<ToolStripMenuItem>(form, "mi_Wire").PerformClick();
                WinForms.Field<ToolStripMenuItem>(form, "mi_Manual").PerformClick();
                WinForms.Field<ToolStripMenuItem>(form, "miZoomPlus").PerformClick();
                // After one click each, wireframe and manual world control are on and the zoom
                // factor is -0.1, compared to nine decimals.
                Assert.True(viewport.WireStyle);
                Assert.True(viewport.EnableWorldManual);
                Assert.Equal(-0.1, viewport.ZoomFactor, 9);

                // Exit is accepted whether it disposes the form or only hides it.
                WinForms.Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }

        [Fact]
        public void PlanningBuildsAPathThatTheSimulationPlays()
        {
            using (MainForm form = ShowMainForm())
            {
                WinForms.Call(form, "LoadProject", Sample.ProjectFile);
                MobileRobotEngine engine = Engine(form);

                List<string> messages = new List<string>();
                // Starting the simulation with no path asks whether to build the tree; answering
                // No leaves the engine without a path.
                using (WinForms.AnswerMessage(DialogResult.No, messages))
                    WinForms.Field<ToolStripMenuItem>(form, "mi_simStart").PerformClick();
                Assert.Equal("Path is not exist! Build RRT?", messages.Single());

                WinForms.Field<ToolStripMenuItem>(form, "miBuildRRT").PerformClick();
                RrtsEditor editor = WinForms.Find<RrtsEditor>();
                TextBox stepSize = WinForms.Field<TextBox>(editor, "txtStepSize");
                // A non-numeric step size makes the text box mark itself invalid by setting its
                // Tag to false, and generating then reports an input error without planning.
                stepSize.Text = "0,1x";
                Assert.Equal(false, stepSize.Tag);
                using (WinForms.AnswerMessage(DialogResult.OK, messages))
                    WinForms.Field<Button>(editor, "btnGenerateTree").PerformClick();
                Assert.Equal("Input text error!", messages.Last());
                Assert.False(engine.RRT.PathFinded);

                stepSize.Text = "0.1";
                // Tree building is retried up to three times until a path is found.
                for (int i = 0; i < 3 && !engine.RRT.PathFinded; i++)
                    WinForms.Field<Button>(editor, "btnGenerateTree").PerformClick();
                Assert.True(engine.RRT.PathFinded);
                Assert.Equal("Path finded", WinForms.Field<Label>(editor, "lblPathFinded").Text);
                // The grid shows one row per path configuration, and it must stay in step after
                // the path is optimized.
                Assert.Equal(engine.RRT.Path.Count, WinForms.Field<DataGridView>(editor, "treeData").Rows.Count);
                WinForms.Field<Button>(editor, "btnOptimalizePath").PerformClick();
                Assert.Equal(engine.RRT.Path.Count, WinForms.Field<DataGridView>(editor, "treeData").Rows.Count);
                // Start, pause, last, then previous leaves the second-to-last configuration
                // selected: for a path of 10 configurations that is index 8, and exactly one grid
                // row is selected.
                WinForms.Field<ToolStripButton>(editor, "ts_simStart").PerformClick();
                WinForms.Field<ToolStripButton>(editor, "ts_simPause").PerformClick();
                WinForms.Field<ToolStripButton>(editor, "ts_simLast").PerformClick();
                WinForms.Field<ToolStripButton>(editor, "ts_simPrevious").PerformClick();
                Assert.Equal(engine.RRT.Path[engine.RRT.Path.Count - 2].LocationX, WinForms.Field<RobotConfiguration>(editor, "_selectedConfiguration").LocationX);
                Assert.Single(WinForms.Field<DataGridView>(editor, "treeData").SelectedRows);
                WinForms.Field<Button>(editor, "btnOk").PerformClick();

                // The save dialog is answered by reaching its internal DialogForm through the
                // owner field, typing the file name and pressing the save button; the file is then
                // found with ".xml" appended and deleted after loading.
                string solution = Path.Combine(Path.GetTempPath(), "mr-path-" + Guid.NewGuid().ToString("N"));
                using (WinForms.Answer(f =>
                {
                    if (f.GetType().Name != "DialogForm") return false;
                    object dialog = WinForms.Field<object>(f, "owner");
                    WinForms.Field<ComboBox>(dialog, "fileNameComboBox").Text = solution;
                    WinForms.Field<Button>(dialog, "openSaveButton").PerformClick();
                    return true;
                }))
                    WinForms.Field<ToolStripMenuItem>(form, "miSave").PerformClick();
                System.Xml.XmlDocument saved = new System.Xml.XmlDocument();
                saved.Load(solution + ".xml");
                File.Delete(solution + ".xml");
                // The saved XML holds one configuration node under root/path per path point.
                Assert.Equal(engine.RRT.Path.Count, saved.SelectNodes("root/path/configuration").Count);

                WinForms.Field<ToolStripMenuItem>(form, "mi_simStart").PerformClick();
                SimulationControl simulation = WinForms.Field<SimulationControl>(form, "simControl");
                Assert.Equal(SimulationState.Play, simulation.State);
                WinForms.Field<ToolStripMenuItem>(form, "mi_simPause").PerformClick();
                // First then Next lands on frame index 1, so the fifth HUD line reads " 2 / N" and
                // the first HUD line shows robotPath[1]'s X to four decimals.
                WinForms.Field<ToolStripMenuItem>(form, "mi_simFirst").PerformClick();
                WinForms.Field<ToolStripMenuItem>(form, "mi_simNext").PerformClick();
                Viewport3d viewport = WinForms.Field<Viewport3d>(form, "viewport3d");
                RobotPath robotPath = WinForms.Field<RobotPath>(form, "_robotPath");
                Assert.Equal(string.Format(" 2 / {0} frame   {1}%", simulation.Frames, simulation.Progress), viewport.Lines[4]);
                Assert.Equal(string.Format("Loc.X: {0:F4}", robotPath[1].LocationX), viewport.Lines[0]);
                WinForms.Field<ToolStripMenuItem>(form, "mi_simLast").PerformClick();
                // Last sets CurrentFrame to Frames - 1 and the HUD counts from one, so with 50
                // frames CurrentFrame is 49 and the line reads " 50 / 50 frame   100%".
                Assert.Equal(simulation.Frames - 1, simulation.CurrentFrame);
                Assert.Equal(string.Format(" {0} / {0} frame   100%", simulation.Frames), viewport.Lines[4]);

                WinForms.Field<ToolStripMenuItem>(form, "miSpeed7").PerformClick();
                // Speed step 7 sets a 200 ms timer interval.
                Assert.Equal(200, simulation.Interval);
                WinForms.Field<ToolStripMenuItem>(form, "miRepeat").PerformClick();
                WinForms.Field<ToolStripMenuItem>(form, "mi_simStart").PerformClick();
                // With repeat on and play started from the last frame, playback wraps to frame 0
                // and keeps playing; the loop pumps messages for up to about one second (100 × 10
                // ms) so the timer can tick.
                for (int i = 0; i < 100 && simulation.CurrentFrame != 0; i++) { System.Threading.Thread.Sleep(10); Application.DoEvents(); }
                Assert.Equal(0, simulation.CurrentFrame);
                Assert.Equal(SimulationState.Play, simulation.State);
                // Reinitializing with the frame count must stop the playback timer.
                simulation.Init(simulation.Frames);
                Assert.False(WinForms.Field<Timer>(simulation, "_timer").Enabled);
                WinForms.Field<ToolStripMenuItem>(form, "mi_simStop").PerformClick();
                Assert.Equal(SimulationState.Stop, simulation.State);

                WinForms.Field<ToolStripMenuItem>(form, "miClearRRT").PerformClick();
                Assert.False(engine.RRT.PathFinded);
            }
        }

        [Fact]
        public void WorldEditorAddsAShapeAndSavesTheProject()
        {
            // A unique temporary directory holds the project and its side files; the finally block
            // removes it even when an assert fails.
            string dir = Path.Combine(Path.GetTempPath(), "mr-world-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "world.mrp");
            MobileRobotEngine sample = Sample.Load();
            // A hidden block and a changed start angle make the round trip through the editor
            // prove that non-default visibility and angle survive saving.
            sample.Model.Objects["block3"].Visible = false;
            sample.RobotModel.Robots[0].ConfStart.Angle = 0.5236;
            sample.SaveProject(file);
            // Saving world.mrp writes world.robots.xml and world.world.xml beside it; their joined
            // text is the baseline that later saves are compared with.
            string original = File.ReadAllText(Path.Combine(dir, "world.robots.xml")) + File.ReadAllText(Path.Combine(dir, "world.world.xml"));
            try
            {
                using (WorldEditor editor = new WorldEditor(file))
                {
                    editor.Show();
                    Application.DoEvents();
                    WorldControl world = WinForms.Field<WorldControl>(editor, "worldControl");
                    // Finds the polygon control whose Tag is the block with that name; Single
                    // throws if there is none or more than one.
                    Func<string, PolygonControl> control = name => world.Controls.OfType<PolygonControl>().Single(c => c.Tag is Block && ((Block)c.Tag).Name == name);
                    // A hidden block shows up as a disabled polygon control.
                    Assert.False(control("block3").EnableObject);
                    // Three saves without edits must reproduce the baseline text exactly, so
                    // repeated saving is stable.
                    for (int i = 0; i < 3; i++)
                        WinForms.Field<ToolStripMenuItem>(editor, "miSave").PerformClick();
                    Assert.Equal(original, File.ReadAllText(Path.Combine(dir, "world.robots.xml")) + File.ReadAllText(Path.Combine(dir, "world.world.xml")));

                    // Paste adds one control; cutting block4 then removes one, which the count
                    // check after the cancelled dialog confirms.
                    int controls = world.Controls.OfType<PolygonControl>().Count();
                    control("block1").OnCopy(null, EventArgs.Empty);
                    world.OnPaste(null, EventArgs.Empty);
                    Assert.Equal(controls + 1, world.Controls.OfType<PolygonControl>().Count());
                    control("block4").OnCut(null, EventArgs.Empty);
                    // Toggling block1 off here is why it loads back as not visible.
                    control("block1").OnEnableObject(null, EventArgs.Empty);

                    bool refused = false;
                    // A negative radius must disable OK; the dialog is then cancelled, so no
                    // polygon is added.
                    using (WinForms.Answer(f =>
                    {
                        if (!(f is WorldEditorNewPoly)) return false;
                        WinForms.Field<TextBox>(f, "txtRadius").Text = "-1";
                        refused = !WinForms.Field<Button>(f, "btnOk").Enabled;
                        f.DialogResult = DialogResult.Cancel;
                        return true;
                    }))
                        WinForms.Field<ToolStripMenuItem>(editor, "miNGon").PerformClick();
                    Assert.True(refused);
                    Assert.Equal(controls, world.Controls.OfType<PolygonControl>().Count());

                    // A square of radius 0.2 accepted with OK adds one control.
                    using (WinForms.Answer(f =>
                    {
                        if (!(f is WorldEditorNewPoly)) return false;
                        ((WorldEditorNewPoly)f).Radius = 0.2;
                        WinForms.Field<Button>(f, "btnOk").PerformClick();
                        return true;
                    }))
                        WinForms.Field<ToolStripMenuItem>(editor, "miSquare").PerformClick();
                    Assert.Equal(controls + 1, world.Controls.OfType<PolygonControl>().Count());

                    WinForms.Field<ToolStripMenuItem>(editor, "miSave").PerformClick();
                }

                MobileRobotEngine saved = new MobileRobotEngine();
                saved.LoadProject(file);
                // Paste, cut and the new square net one more object than the sample, and the
                // reloaded project must hold four.
                Assert.Equal(4, saved.Model.Objects.Count);
                Assert.False(saved.Model.Objects["block1"].Visible);
                Assert.Equal(-1.6, saved.RobotModel.Robots[0].ConfStart.LocationX, 1);
                // The new square is a four-point polygon about 0.2 wide (within 0.02) mapped to
                // "block".
                Assert.Contains(saved.Model.Objects, b => Math.Abs(b.Polygon.Width - 0.2) < 0.02 && b.Polygon.Count == 4 && b.MappingName == "block");
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CommandEditorListsCompileErrorsByLine()
        {
            // The engine's CAN server is passed in, but compiling alone opens no device.
            using (CommandEditor editor = new CommandEditor(new MobileRobotEngine().CanServer))
            {
                editor.Show();
                // The second line has an unknown command, so the compiler reports it with its
                // 1-based line number and source text.
                WinForms.Field<SyntaxTextEditor>(editor, "_editor").Text = "CAN.Sleep 1\nNMT.Jump 5\n; comment";
                List<string> messages = new List<string>();
                using (WinForms.AnswerMessage(DialogResult.OK, messages))
                    WinForms.Field<ToolStripMenuItem>(editor, "mCompile").PerformClick();
                Assert.Equal("Compile error!" + Environment.NewLine + "Line: 2; Code: NMT.Jump 5", messages.Single());

                // Appending straight to the inner rich text box makes an ordinary edit that Undo
                // must reverse back to the compiled script.
                WinForms.Field<AdvancedRichTextBox>(WinForms.Field<SyntaxTextEditor>(editor, "_editor"), "rtf").AppendText(" 2");
                WinForms.Field<ToolStripMenuItem>(editor, "mEdit").ShowDropDown();
                WinForms.Field<ToolStripMenuItem>(editor, "mUndo").PerformClick();
                // Undo restores the text through RTF, which under Mono ends with a line break
                Assert.Equal("CAN.Sleep 1\nNMT.Jump 5\n; comment", WinForms.Field<SyntaxTextEditor>(editor, "_editor").TextUniform.TrimEnd());
            }
        }

        [Fact]
        public void CommandEditorRunSendsTheScriptsFrames()
        {
            // The pseudo-terminal pair gives the script a real port to open; after resetting node
            // 9 the other end must receive exactly twelve bytes.
            using (PtyPair pty = new PtyPair())
            using (CommandEditor editor = new CommandEditor(new MobileRobotEngine().CanServer))
            {
                editor.Show();
                WinForms.Field<SyntaxTextEditor>(editor, "_editor").Text = "CAN.Open " + pty.Port + "\nNMT.ResetNode 9";
                List<string> messages = new List<string>();
                using (WinForms.AnswerMessage(DialogResult.OK, messages))
                    WinForms.Field<ToolStripMenuItem>(editor, "mExecute").PerformClick();
                Assert.Equal("Execute success!", messages.Single());
                Assert.Equal(new byte[] { 250, 245, 12, 5, 0, 0, 2, 129, 9, 157, 175, 95 }, pty.Read(12));
            }
        }
    }
}
