/*
 * Restores a form's bounds and window state when it loads, and records them when it closes. They
 * are kept as five space-separated invariant-culture integers in a per-form file. Setting
 * ParentForm hooks both events, so it has to happen before the form loads. The file name comes
 * from the form's Name, so forms with the same Name share one file.
 */
namespace MobileRobot.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Keeps its form's position, size and window state from one run to the next, in a file
    /// named after the form in the user's application data folder.
    /// </summary>
    public class FormViewState : Component
    {
        private Form _parentForm;

        public FormViewState(IContainer container)
        {
            container.Add(this);
        }

        public Form ParentForm
        {
            get { return _parentForm; }
            set
            {
                _parentForm = value;
                _parentForm.Load += new EventHandler(OnLoad);
                _parentForm.FormClosing += new FormClosingEventHandler(OnClosing);
            }
        }

        private string FileName
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "MobileRobotStudio", _parentForm.Name + ".view");
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            if (!File.Exists(FileName))
                return;
            string[] values = File.ReadAllText(FileName).Split(' ');
            // The order is X, Y, width, height, window state; a malformed number makes Int32.Parse
            // throw inside the Load handler.
            int[] bounds = Array.ConvertAll(values, v => Int32.Parse(v, CultureInfo.InvariantCulture));
            // Manual start position stops Windows Forms from placing the form itself and
            // overriding the restored location.
            _parentForm.StartPosition = FormStartPosition.Manual;
            _parentForm.Bounds = new Rectangle(bounds[0], bounds[1], bounds[2], bounds[3]);
            _parentForm.WindowState = (FormWindowState)bounds[4];
        }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            // When the form is maximized or minimized, Bounds is not its normal size, so
            // RestoreBounds supplies the rectangle to come back to.
            Rectangle bounds = _parentForm.WindowState == FormWindowState.Normal ? _parentForm.Bounds : _parentForm.RestoreBounds;
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            // A minimized form is stored as Normal so the next run does not open minimized; a
            // maximized form stores its restore rectangle with state 2.
            File.WriteAllText(FileName, string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4}",
                bounds.X, bounds.Y, bounds.Width, bounds.Height,
                (int)(_parentForm.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : _parentForm.WindowState)));
        }
    }
}
