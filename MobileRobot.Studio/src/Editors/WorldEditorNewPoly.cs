/*
 * A fixed-size modal dialog that asks for a new polygon's radius as text and its number of sides,
 * from 3 to 100. The caller fills and reads it through the properties and closes it with OK or
 * Cancel; Enter and Esc press these buttons. Each edit of the radius text is parsed again with the
 * program's number format. A positive number enables OK and a normal background, and anything else
 * disables OK and tints the box red.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MobileRobot.LinearAlgebra;

namespace MobileRobot.Studio.Editors
{
    /// <summary>
    /// Asks for the size and the number of sides of a new shape. OK accepts only a positive radius.
    /// </summary>
    public class WorldEditorNewPoly : Form
    {
        private Label lblRadius;
        private TextBox txtRadius;
        private Label lblSides;
        private NumericUpDown numSides;
        private Button btnOk;
        private Button btnCancel;

        public WorldEditorNewPoly()
        {
            InitializeComponent();
        }

        public string RadiusLabel
        {
            get { return lblRadius.Text; }
            set { lblRadius.Text = value; }
        }

        public double Radius
        {
            get { return Convert.ToDouble(txtRadius.Text, Utils.NumberProvider); }
            // Writes four decimals, so 0.5 shows as "0.5000". Setting the text also raises
            // TextChanged, which checks the new value again.
            set { txtRadius.Text = value.ToString("F4", Utils.NumberProvider); }
        }

        public int Sides
        {
            get { return (int)numSides.Value; }
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside its range of 3
            // to 100.
            set { numSides.Value = value; }
        }

        public bool SidesEnable
        {
            get { return numSides.Enabled; }
            set { numSides.Enabled = value; }
        }

        private void txtRadius_TextChanged(object sender, EventArgs e)
        {
            double radius;
            // Float allows surrounding whitespace, a sign, a decimal point and an exponent, but no
            // thousands separators. Zero and negative numbers, such as "0" or "-1", parse but
            // still disable OK.
            btnOk.Enabled = double.TryParse(txtRadius.Text, System.Globalization.NumberStyles.Float, Utils.NumberProvider, out radius) && radius > 0;
            txtRadius.BackColor = btnOk.Enabled ? SystemColors.Window : Color.FromArgb(255, 100, 100);
        }

        private void InitializeComponent()
        {
            this.lblRadius = new Label();
            this.txtRadius = new TextBox();
            this.lblSides = new Label();
            this.numSides = new NumericUpDown();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numSides)).BeginInit();
            this.SuspendLayout();
            this.lblRadius.Location = new System.Drawing.Point(12, 15);
            this.lblRadius.AutoSize = true;
            this.lblRadius.Text = "Radius:";
            this.txtRadius.Location = new System.Drawing.Point(98, 12);
            this.txtRadius.Size = new Size(100, 20);
            this.txtRadius.TextChanged += new EventHandler(this.txtRadius_TextChanged);
            this.lblSides.Location = new System.Drawing.Point(12, 41);
            this.lblSides.AutoSize = true;
            this.lblSides.Text = "Sides:";
            this.numSides.Location = new System.Drawing.Point(98, 38);
            this.numSides.Minimum = 3;
            this.numSides.Maximum = 100;
            this.numSides.Size = new Size(100, 20);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(42, 70);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(123, 70);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(212, 105);
            this.Controls.AddRange(new Control[] { this.lblRadius, this.txtRadius, this.lblSides, this.numSides, this.btnOk, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New polygon";
            ((System.ComponentModel.ISupportInitialize)(this.numSides)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
