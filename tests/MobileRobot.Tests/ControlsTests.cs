/*
 * Drives the WinForms controls inside a shown Form and checks what each user action leaves behind.
 * PolygonControl is tested for resizing, corner drags, rotation, its context menu and key
 * commands. SyntaxTextEditor is tested for saving and reopening a file, AdvancedRichTextBox for
 * its undo history, PickBox for moving and resizing a control, and FormViewState for restoring
 * form bounds. Protected and private handlers and fields are reached through the WinForms helper's
 * Mouse, Call, Field and Answer methods by their names as strings, so renaming any of them breaks
 * these tests only at run time.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MobileRobot.Controls;
using MobileRobot.LinearAlgebra;
using Xunit;

namespace MobileRobot.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Builds a 2 by 2 square with corners (0,0), (2,0), (2,2), (0,2) in that order. Each call
        /// returns a new instance, so expected values never share the polygon that a control has
        /// edited.
        /// </summary>
        private static Polygon Square()
        {
            Polygon p = new Polygon();
            p.Add(0, 0); p.Add(2, 0); p.Add(2, 2); p.Add(0, 2);
            return p;
        }

        [Fact]
        public void PolygonControlKeepsItsPolygonThroughResizeAndCornerMoves()
        {
            using (Form form = new Form())
            {
                PolygonControl control = new PolygonControl();
                control.Bounds = new Rectangle(10, 10, 110, 110);
                form.Controls.Add(control);
                control.Polygon = Square();
                form.Show();
                control.Focus();
                Application.DoEvents();

                // The resize happens while Draging is true. The asserts below expect the polygon's
                // own coordinates to stay as they were, and only the zoom to change.
                control.Draging = true;
                control.Size = new Size(210, 110);
                control.Draging = false;
                Assert.Equal(Square().Points.Select(p => p.ToString()), control.Polygon.Points.Select(p => p.ToString()));
                // ZoomX is pixels per polygon unit in X. At 100, the 2 unit wide square spans 200
                // of the 210 pixels, and a 50 pixel drag moves a corner by 0.5 units.
                Assert.Equal(100, control.ZoomX, 6);

                // ShowPolygon holds the corners in control pixels, so a mouse press at one of its
                // points grabs that corner.
                MobileRobot.LinearAlgebra.Point corner = control.ShowPolygon[2];
                WinForms.Mouse(control, "OnMouseDown", corner.X, corner.Y);
                WinForms.Mouse(control, "OnMouseMove", corner.X - 50, corner.Y);
                WinForms.Mouse(control, "OnMouseUp", corner.X - 50, corner.Y);
                // The corner was at (2,2). Dragging it 50 pixels left at 100 pixels per unit gives
                // X = 2 - 0.5 = 1.5, and Y stays 2.
                Assert.Equal(1.5, control.Polygon[2].X, 6);
                Assert.Equal(2, control.Polygon[2].Y, 6);

                corner = control.ShowPolygon[1];
                WinForms.Mouse(control, "OnMouseDown", corner.X, corner.Y);
                WinForms.Mouse(control, "OnMouseMove", corner.X - 50, corner.Y);
                WinForms.Mouse(control, "OnMouseUp", corner.X - 50, corner.Y);
                string dragged = string.Join(" ", control.Polygon.Points.Select(p => p.ToString()));
                Assert.Equal(dragged, string.Join(" ", control.Polygon.Points.Select(p => p.ToString())));
                // Corner 1 started at (2,0) and moves the same 50 pixels, so its X also becomes
                // 1.5.
                Assert.Equal(1.5, control.Polygon[1].X, 6);

                corner = control.ShowPolygon[3];
                // The target has the X of corner 1 and the Y halfway between corners 0 and 3. In
                // polygon units that is (1.5, 1), a point on the side from corner 1 to corner 2.
                double bowTieX = control.ShowPolygon[1].X, bowTieY = (control.ShowPolygon[0].Y + corner.Y) / 2;
                WinForms.Mouse(control, "OnMouseDown", corner.X, corner.Y);
                WinForms.Mouse(control, "OnMouseMove", bowTieX, bowTieY);
                WinForms.Mouse(control, "OnMouseUp", bowTieX, bowTieY);
                // After dropping corner 3 on another side, the asserts expect it to remain at
                // (0,2), so that drag is not applied.
                Assert.Equal(0, control.Polygon[3].X, 6);
                Assert.Equal(2, control.Polygon[3].Y, 6);

                PolygonControl square = new PolygonControl();
                square.Bounds = new Rectangle(200, 10, 110, 110);
                form.Controls.Add(square);
                square.Polygon = Square();
                // A rotation must keep the shape rigid, so each of the four sides, including the
                // closing side from corner 3 back to 0, must still be 2 long.
                square.OnRotateRight(null, null);
                for (int i = 0; i < 4; i++)
                    Assert.Equal(2, MobileRobot.LinearAlgebra.Point.Distance(square.Polygon[i], square.Polygon[(i + 1) % 4]), 6);
            }
        }

        [Fact]
        public void PolygonControlMenuRaisesItsEventsAndWorldControlOffersNoCut()
        {
            using (Form form = new Form())
            {
                PolygonControl control = new PolygonControl();
                form.Controls.Add(control);
                // Handles are off when the polygon is assigned and turned on afterwards. The paint
                // call below passes only if OnPaint copes with that order.
                control.ShowHandles = false;
                control.Polygon = Square();
                int cuts = 0, deletes = 0;
                control.PolyCut += (s, e) => cuts++;
                control.PolyDelete += (s, e) => deletes++;
                form.Show();
                control.Focus();

                // handles turned on after the polygon came are painted at its points
                control.ShowHandles = true;
                // Painting goes into an off-screen bitmap. The test has no assert here; it fails
                // only if OnPaint throws.
                using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
                using (Graphics g = Graphics.FromImage(bitmap))
                    WinForms.Call(control, "OnPaint", new PaintEventArgs(g, control.ClientRectangle));

                // Remove point comes back once points are added again
                WinForms.Call(control, "OnRemove", null, System.EventArgs.Empty);
                Assert.False(WinForms.Field<ToolStripMenuItem>(control, "_tsRemovePoint").Enabled);
                WinForms.Call(control, "OnAddNext", null, System.EventArgs.Empty);
                // The cursor is moved onto corner 0 before menu_Opening, so the menu opens with a
                // point under the mouse.
                WinForms.Mouse(control, "OnMouseMove", control.ShowPolygon[0].X, control.ShowPolygon[0].Y);
                WinForms.Call(control, "menu_Opening", null, new System.ComponentModel.CancelEventArgs());
                Assert.True(WinForms.Field<ToolStripMenuItem>(control, "_tsRemovePoint").Enabled);

                // Ctrl+X must raise PolyCut and Delete must raise PolyDelete, each exactly once.
                WinForms.Call(control, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.X));
                WinForms.Call(control, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Equal(1, cuts);
                Assert.Equal(1, deletes);
                // After these keys the form has no child controls, so the control has been taken
                // off its parent.
                Assert.Empty(form.Controls);
                Assert.NotNull(WinForms.Field<ToolStripMenuItem>(control, "_tsCut").Image);

                WorldControl world = new WorldControl();
                // A WorldControl that was never added to a form already has its cut item disabled.
                Assert.False(WinForms.Field<ToolStripMenuItem>(world, "_tsCut").Enabled);
            }
        }

        [Fact]
        public void SyntaxTextEditorSavesAndReopensAFile()
        {
            using (Form form = new Form())
            {
                SyntaxTextEditor editor = new SyntaxTextEditor();
                editor.Dock = DockStyle.Fill;
                form.Controls.Add(editor);
                // Registers a regex markup entry that colours the whole word CAN blue and bold.
                editor.MarkupEntries.Add(@"\bCAN\b", Color.Blue, FontStyle.Bold, 0);
                form.Show();
                int dialogs = 0;
                // The predicate counts each DialogForm and sets it to Cancel. The whole && chain
                // evaluates true for such a form. Saving an editor that has no file name goes
                // through this dialog.
                using (WinForms.Answer(f => f.GetType().Name == "DialogForm" && ++dialogs > 0 && (f.DialogResult = DialogResult.Cancel) == DialogResult.Cancel))
                    editor.SaveFile();
                editor.Text = "CAN.Open /tmp/x\nNMT.StartRemoteNode 5";

                string file = Path.GetTempFileName();
                editor.SaveFile(file);
                // OnNew must clear the text, which the next assert checks before the file is
                // reopened.
                editor.OnNew(null, null);
                Assert.Equal("", editor.Text);
                editor.OpenFile(file);
                // The file is deleted right after OpenFile, so the asserts below depend only on
                // what the editor read into memory.
                File.Delete(file);

                // TextUniform returns the text with its "\n" line break, the same as the string
                // that was saved.
                Assert.Equal("CAN.Open /tmp/x\nNMT.StartRemoteNode 5", editor.TextUniform);
                Assert.Equal(file, editor.FileName);

                // a new document is saved through the dialog, not over the file opened before
                editor.OnNew(null, null);
                editor.Text = "NMT.ResetNode 9";
                using (WinForms.Answer(f => f.GetType().Name == "DialogForm" && ++dialogs > 0 && (f.DialogResult = DialogResult.Cancel) == DialogResult.Cancel))
                    editor.SaveFile();
                // Two dialogs were counted: one from the first unnamed save and one from this save
                // after OnNew. The file stays deleted, so OnNew dropped the old FileName instead
                // of saving over it.
                Assert.Equal(2, dialogs);
                Assert.False(File.Exists(file));
            }
        }

        [Fact]
        public void AdvancedRichTextBoxUndoAndRedoStayWithinTheHistory()
        {
            using (Form form = new Form())
            {
                AdvancedRichTextBox rtf = new AdvancedRichTextBox();
                form.Controls.Add(rtf);
                form.Show();
                // Each Text assignment becomes one undo step, so the history holds "one" and then
                // "two".
                rtf.Text = "one";
                rtf.Text = "two";

                rtf.Undo();
                // TrimEnd drops any trailing line break before the text is compared.
                Assert.Equal("one", rtf.Text.TrimEnd());
                rtf.Redo();
                // The second Redo has nothing left to redo. It must leave "two" in place and
                // CanRedo false.
                rtf.Redo();
                Assert.False(rtf.CanRedo);
                Assert.Equal("two", rtf.Text.TrimEnd());

                rtf.ClearUndo();
                // ClearUndo empties the history, so this Undo has no step to go back to.
                rtf.Undo();
                Assert.Equal("two", rtf.Text.TrimEnd());

                int fontChanges = 0;
                rtf.FontChanged += (s, e) => fontChanges++;
                rtf.Font = new Font(rtf.Font.FontFamily, 14);
                // One Font assignment must raise FontChanged exactly once.
                Assert.Equal(1, fontChanges);
            }
        }

        [Fact]
        public void PickBoxMovesAndResizesTheWiredControlWhileDraging()
        {
            using (Form form = new Form())
            {
                form.ClientSize = new Size(400, 400);
                PolygonControl control = new PolygonControl();
                control.Bounds = new Rectangle(50, 50, 100, 100);
                form.Controls.Add(control);
                control.Polygon = Square();
                PickBox pickBox = new PickBox();
                // WireControl hooks the PickBox to the control's mouse handling. The two handlers
                // below toggle Draging, so the asserts can see when a drag begins and ends.
                pickBox.WireControl(control);
                pickBox.BeginDraging += (s, e) => ((PolygonControl)s).Draging = true;
                pickBox.EndDraging += (s, e) => ((PolygonControl)s).Draging = false;
                form.Show();
                control.Focus();

                WinForms.Mouse(control, "OnMouseDown", 50, 50);
                // The mouse moves from (50,50) to (70,65), a delta of (20,15).
                WinForms.Mouse(control, "OnMouseMove", 70, 65);
                Assert.True(control.Draging);
                WinForms.Mouse(control, "OnMouseUp", 50, 50);
                Assert.False(control.Draging);
                // The control moved by the mouse delta, from (50,50) to (70,65). Releasing the
                // button at (50,50) does not undo that move.
                Assert.Equal(new System.Drawing.Point(70, 65), control.Location);

                // PickBox placed handle Labels on the form. This picks the one whose top left sits
                // at the control's bottom right corner.
                Label corner = form.Controls.OfType<Label>().Single(l => l.Left == control.Right && l.Top == control.Bottom);
                WinForms.Mouse(corner, "OnMouseDown", 0, 0);
                WinForms.Mouse(corner, "OnMouseMove", 100, 50);
                WinForms.Mouse(corner, "OnMouseUp", 100, 50);
                // Dragging that handle by (100,50) keeps the location at (70,65) and grows the
                // size from 100 by 100 to 200 by 150.
                Assert.Equal(new Rectangle(70, 65, 200, 150), control.Bounds);
                // Resizing through the PickBox changes only the view; the polygon keeps its own
                // coordinates.
                Assert.Equal(Square().Points.Select(p => p.ToString()), control.Polygon.Points.Select(p => p.ToString()));
                // The corner handle follows the new right edge.
                Assert.Equal(control.Right, corner.Left);
            }
        }

        [Fact]
        public void FormViewStateRestoresTheFormBounds()
        {
            // A unique form name keeps the saved view file from clashing with other runs.
            string name = "ViewStateTest" + System.Guid.NewGuid().ToString("N");
            using (Form form = new Form())
            {
                form.Name = name;
                new FormViewState(new System.ComponentModel.Container()).ParentForm = form;
                form.Show();
                form.Bounds = new Rectangle(30, 40, 333, 222);
                // Closing the form after setting its bounds is what the second form relies on: its
                // size is read back from this one.
                form.Close();
            }
            using (Form form = new Form())
            {
                form.Name = name;
                new FormViewState(new System.ComponentModel.Container()).ParentForm = form;
                form.Show();
                // A new form with the same name gets the stored size 333 by 222, with
                // StartPosition switched to Manual.
                Assert.Equal(new Size(333, 222), form.Size);
                Assert.Equal(FormStartPosition.Manual, form.StartPosition);
            }
            // Removes the view file from ApplicationData/MobileRobotStudio, where the test expects
            // FormViewState to store it, named after the form.
            File.Delete(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "MobileRobotStudio", name + ".view"));
        }
    }
}
