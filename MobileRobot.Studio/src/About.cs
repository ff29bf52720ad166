/*
 * Shows a fixed-size About dialog with the program name and the assembly version; OK, Enter and
 * Escape all close it with DialogResult.OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MobileRobot.Studio
{
   // Summary: The program's name and version
   public class About : Form
   {
      private Label lblName;
      private Button btnOk;

      public About()
      {
         InitializeComponent();
         lblName.Text = "Mobile robot studio" + System.Environment.NewLine + "Version " + typeof(About).Assembly.GetName().Version;
      }

      private void InitializeComponent()
      {
         lblName = new Label();
         btnOk   = new Button();
         SuspendLayout();
         lblName.Font      = new Font(FontFamily.GenericSansSerif, 10F, FontStyle.Bold);
         lblName.Location  = new System.Drawing.Point(12, 12);
         lblName.Size      = new Size(260, 50);
         lblName.TextAlign = ContentAlignment.MiddleCenter;
         btnOk.DialogResult = DialogResult.OK;
         btnOk.Location     = new System.Drawing.Point(105, 72);
         btnOk.Size         = new Size(75, 23);
         btnOk.Text         = "OK";
         AcceptButton    = btnOk;
         CancelButton    = btnOk;
         ClientSize      = new Size(284, 107);
         Controls.Add(lblName);
         Controls.Add(btnOk);
         FormBorderStyle = FormBorderStyle.FixedDialog;
         MaximizeBox     = false;
         MinimizeBox     = false;
         ShowInTaskbar   = false;
         StartPosition   = FormStartPosition.CenterParent;
         Text            = "About";
         ResumeLayout(false);
      }
   }
}
