namespace MobileRobot.Studio.Editors
{
    using MobileRobot.Controls;
    
    
    public partial class RrtsEditor
    {
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RrtsEditor));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.start_A = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.start_Y = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.start_X = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.end_A = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.end_Y = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.end_X = new System.Windows.Forms.TextBox();
            this.treeData = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chUseOverrideRandomPoint = new System.Windows.Forms.CheckBox();
            this.chCheckEndRotation = new System.Windows.Forms.CheckBox();
            this.useRobotPolygonPrecision = new System.Windows.Forms.NumericUpDown();
            this.useModifyVectorScale = new System.Windows.Forms.NumericUpDown();
            this.txtMaxTime = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtMaxInterations = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtStepSize = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtMaxTurnRight = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtMaxTurnLeft = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.chUseRobotPolygon = new System.Windows.Forms.CheckBox();
            this.chUseModifyVector = new System.Windows.Forms.CheckBox();
            this.lblPathFinded = new System.Windows.Forms.Label();
            this.progressBuilding = new System.Windows.Forms.ProgressBar();
            this.lblBuilding = new System.Windows.Forms.Label();
            this.btnAbort = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblPathLen = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblInteration = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tss_Main = new System.Windows.Forms.ToolStrip();
            this.ts_simFirst = new System.Windows.Forms.ToolStripButton();
            this.ts_simPrevious = new System.Windows.Forms.ToolStripButton();
            this.ts_simNext = new System.Windows.Forms.ToolStripButton();
            this.ts_simLast = new System.Windows.Forms.ToolStripButton();
            this.ts_simStart = new System.Windows.Forms.ToolStripButton();
            this.ts_simPause = new System.Windows.Forms.ToolStripButton();
            this.ts_simStop = new System.Windows.Forms.ToolStripButton();
            this.ts_simSpeed = new System.Windows.Forms.ToolStripSplitButton();
            this.ts_simSpeed1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_simSpeed2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_simSpeed3 = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_simSpeed4 = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_simSpeed5 = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_simSpeed6 = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_simSpeed7 = new System.Windows.Forms.ToolStripMenuItem();
            this.ts_simRepeat = new System.Windows.Forms.ToolStripButton();
            this.btnOptimalizePath = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnGenerateTree = new System.Windows.Forms.Button();
            this.pnlView = new MobileRobot.Controls.PanelEx(this.components);
            this.viewState = new MobileRobot.Controls.FormViewState(this.components);
            this.simControl = new SimulationControl();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useRobotPolygonPrecision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useModifyVectorScale)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.tss_Main.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Enabled = false;
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnOk.Location = new System.Drawing.Point(584, 322);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(116, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(584, 351);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(116, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.start_A);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.start_Y);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.start_X);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(156, 102);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Start robot position";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Cyan;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(131, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(19, 10);
            this.panel1.TabIndex = 12;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Angle:";
            // 
            // start_A
            // 
            this.start_A.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.start_A.Location = new System.Drawing.Point(73, 70);
            this.start_A.Name = "start_A";
            this.start_A.Size = new System.Drawing.Size(77, 20);
            this.start_A.TabIndex = 6;
            this.start_A.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.start_A.TextChanged += new System.EventHandler(this.validateDouble);
            this.start_A.Leave += new System.EventHandler(this.checkConfiguration);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Location Y:";
            // 
            // start_Y
            // 
            this.start_Y.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.start_Y.Location = new System.Drawing.Point(73, 44);
            this.start_Y.Name = "start_Y";
            this.start_Y.Size = new System.Drawing.Size(77, 20);
            this.start_Y.TabIndex = 4;
            this.start_Y.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.start_Y.TextChanged += new System.EventHandler(this.validateDouble);
            this.start_Y.Leave += new System.EventHandler(this.checkConfiguration);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Location X:";
            // 
            // start_X
            // 
            this.start_X.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.start_X.Location = new System.Drawing.Point(73, 25);
            this.start_X.Name = "start_X";
            this.start_X.Size = new System.Drawing.Size(77, 20);
            this.start_X.TabIndex = 3;
            this.start_X.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.start_X.TextChanged += new System.EventHandler(this.validateDouble);
            this.start_X.Leave += new System.EventHandler(this.checkConfiguration);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.end_A);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.end_Y);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.end_X);
            this.groupBox2.Location = new System.Drawing.Point(12, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(156, 101);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "End robot position";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.Olive;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Location = new System.Drawing.Point(131, 10);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(19, 10);
            this.panel2.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Angle:";
            // 
            // end_A
            // 
            this.end_A.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.end_A.Location = new System.Drawing.Point(73, 70);
            this.end_A.Name = "end_A";
            this.end_A.Size = new System.Drawing.Size(77, 20);
            this.end_A.TabIndex = 6;
            this.end_A.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.end_A.TextChanged += new System.EventHandler(this.validateDouble);
            this.end_A.Leave += new System.EventHandler(this.checkConfiguration);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Location Y:";
            // 
            // end_Y
            // 
            this.end_Y.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.end_Y.Location = new System.Drawing.Point(73, 44);
            this.end_Y.Name = "end_Y";
            this.end_Y.Size = new System.Drawing.Size(77, 20);
            this.end_Y.TabIndex = 4;
            this.end_Y.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.end_Y.TextChanged += new System.EventHandler(this.validateDouble);
            this.end_Y.Leave += new System.EventHandler(this.checkConfiguration);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(61, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Location X:";
            // 
            // end_X
            // 
            this.end_X.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.end_X.Location = new System.Drawing.Point(73, 25);
            this.end_X.Name = "end_X";
            this.end_X.Size = new System.Drawing.Size(77, 20);
            this.end_X.TabIndex = 3;
            this.end_X.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.end_X.TextChanged += new System.EventHandler(this.validateDouble);
            this.end_X.Leave += new System.EventHandler(this.checkConfiguration);
            // 
            // treeData
            // 
            this.treeData.AllowUserToAddRows = false;
            this.treeData.AllowUserToDeleteRows = false;
            this.treeData.AllowUserToResizeColumns = false;
            this.treeData.AllowUserToResizeRows = false;
            this.treeData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.treeData.BackgroundColor = System.Drawing.SystemColors.Control;
            this.treeData.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.treeData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.treeData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.Format = "F4";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.treeData.DefaultCellStyle = dataGridViewCellStyle3;
            this.treeData.Location = new System.Drawing.Point(12, 277);
            this.treeData.MultiSelect = false;
            this.treeData.Name = "treeData";
            this.treeData.ReadOnly = true;
            this.treeData.RowHeadersVisible = false;
            this.treeData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.treeData.ShowEditingIcon = false;
            this.treeData.ShowRowErrors = false;
            this.treeData.Size = new System.Drawing.Size(335, 97);
            this.treeData.TabIndex = 5;
            this.treeData.SelectionChanged += new System.EventHandler(this.treeData_SelectionChanged);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Loc. X";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Loc. Y";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Angle";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chUseOverrideRandomPoint);
            this.groupBox3.Controls.Add(this.chCheckEndRotation);
            this.groupBox3.Controls.Add(this.useRobotPolygonPrecision);
            this.groupBox3.Controls.Add(this.useModifyVectorScale);
            this.groupBox3.Controls.Add(this.txtMaxTime);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.txtMaxInterations);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.txtStepSize);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.txtMaxTurnRight);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.txtMaxTurnLeft);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.chUseRobotPolygon);
            this.groupBox3.Controls.Add(this.chUseModifyVector);
            this.groupBox3.Location = new System.Drawing.Point(174, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(173, 259);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Settings";
            // 
            // chUseOverrideRandomPoint
            // 
            this.chUseOverrideRandomPoint.AutoSize = true;
            this.chUseOverrideRandomPoint.Location = new System.Drawing.Point(9, 231);
            this.chUseOverrideRandomPoint.Name = "chUseOverrideRandomPoint";
            this.chUseOverrideRandomPoint.Size = new System.Drawing.Size(150, 17);
            this.chUseOverrideRandomPoint.TabIndex = 15;
            this.chUseOverrideRandomPoint.Text = "Use override random point";
            this.chUseOverrideRandomPoint.UseVisualStyleBackColor = true;
            // 
            // chCheckEndRotation
            // 
            this.chCheckEndRotation.AutoSize = true;
            this.chCheckEndRotation.Location = new System.Drawing.Point(9, 208);
            this.chCheckEndRotation.Name = "chCheckEndRotation";
            this.chCheckEndRotation.Size = new System.Drawing.Size(143, 17);
            this.chCheckEndRotation.TabIndex = 14;
            this.chCheckEndRotation.Text = "Check end robot rotation";
            this.chCheckEndRotation.UseVisualStyleBackColor = true;
            // 
            // useRobotPolygonPrecision
            // 
            this.useRobotPolygonPrecision.Location = new System.Drawing.Point(126, 122);
            this.useRobotPolygonPrecision.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.useRobotPolygonPrecision.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.useRobotPolygonPrecision.Name = "useRobotPolygonPrecision";
            this.useRobotPolygonPrecision.Size = new System.Drawing.Size(38, 20);
            this.useRobotPolygonPrecision.TabIndex = 13;
            this.useRobotPolygonPrecision.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // useModifyVectorScale
            // 
            this.useModifyVectorScale.Enabled = false;
            this.useModifyVectorScale.Location = new System.Drawing.Point(126, 99);
            this.useModifyVectorScale.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.useModifyVectorScale.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.useModifyVectorScale.Name = "useModifyVectorScale";
            this.useModifyVectorScale.Size = new System.Drawing.Size(38, 20);
            this.useModifyVectorScale.TabIndex = 12;
            this.useModifyVectorScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtMaxTime
            // 
            this.txtMaxTime.Location = new System.Drawing.Point(89, 178);
            this.txtMaxTime.Name = "txtMaxTime";
            this.txtMaxTime.Size = new System.Drawing.Size(78, 20);
            this.txtMaxTime.TabIndex = 11;
            this.txtMaxTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMaxTime.TextChanged += new System.EventHandler(this.validateInt);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 181);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(74, 13);
            this.label12.TabIndex = 10;
            this.label12.Text = "Max time (ms):";
            // 
            // txtMaxInterations
            // 
            this.txtMaxInterations.Location = new System.Drawing.Point(89, 152);
            this.txtMaxInterations.Name = "txtMaxInterations";
            this.txtMaxInterations.Size = new System.Drawing.Size(78, 20);
            this.txtMaxInterations.TabIndex = 9;
            this.txtMaxInterations.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMaxInterations.TextChanged += new System.EventHandler(this.validateInt);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 155);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(49, 13);
            this.label11.TabIndex = 8;
            this.label11.Text = "Max ints:";
            // 
            // txtStepSize
            // 
            this.txtStepSize.Location = new System.Drawing.Point(89, 70);
            this.txtStepSize.Name = "txtStepSize";
            this.txtStepSize.Size = new System.Drawing.Size(78, 20);
            this.txtStepSize.TabIndex = 7;
            this.txtStepSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtStepSize.TextChanged += new System.EventHandler(this.validateDouble);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 73);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 13);
            this.label10.TabIndex = 6;
            this.label10.Text = "Step size:";
            // 
            // txtMaxTurnRight
            // 
            this.txtMaxTurnRight.Location = new System.Drawing.Point(89, 44);
            this.txtMaxTurnRight.Name = "txtMaxTurnRight";
            this.txtMaxTurnRight.Size = new System.Drawing.Size(78, 20);
            this.txtMaxTurnRight.TabIndex = 5;
            this.txtMaxTurnRight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMaxTurnRight.TextChanged += new System.EventHandler(this.validateDouble);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 47);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(74, 13);
            this.label9.TabIndex = 4;
            this.label9.Text = "Max turn right:";
            // 
            // txtMaxTurnLeft
            // 
            this.txtMaxTurnLeft.Location = new System.Drawing.Point(89, 25);
            this.txtMaxTurnLeft.Name = "txtMaxTurnLeft";
            this.txtMaxTurnLeft.Size = new System.Drawing.Size(78, 20);
            this.txtMaxTurnLeft.TabIndex = 3;
            this.txtMaxTurnLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtMaxTurnLeft.TextChanged += new System.EventHandler(this.validateDouble);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 28);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(68, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Max turn left:";
            // 
            // chUseRobotPolygon
            // 
            this.chUseRobotPolygon.AutoSize = true;
            this.chUseRobotPolygon.Location = new System.Drawing.Point(9, 123);
            this.chUseRobotPolygon.Name = "chUseRobotPolygon";
            this.chUseRobotPolygon.Size = new System.Drawing.Size(112, 17);
            this.chUseRobotPolygon.TabIndex = 1;
            this.chUseRobotPolygon.Text = "Use robot polygon";
            this.chUseRobotPolygon.UseVisualStyleBackColor = true;
            this.chUseRobotPolygon.CheckedChanged += new System.EventHandler(this.chUseRobotPolygon_CheckedChanged);
            // 
            // chUseModifyVector
            // 
            this.chUseModifyVector.AutoSize = true;
            this.chUseModifyVector.Location = new System.Drawing.Point(9, 100);
            this.chUseModifyVector.Name = "chUseModifyVector";
            this.chUseModifyVector.Size = new System.Drawing.Size(111, 17);
            this.chUseModifyVector.TabIndex = 0;
            this.chUseModifyVector.Text = "Use modify vector";
            this.chUseModifyVector.UseVisualStyleBackColor = true;
            this.chUseModifyVector.CheckedChanged += new System.EventHandler(this.chUseModifyVector_CheckedChanged);
            // 
            // lblPathFinded
            // 
            this.lblPathFinded.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPathFinded.AutoSize = true;
            this.lblPathFinded.Location = new System.Drawing.Point(130, 26);
            this.lblPathFinded.Name = "lblPathFinded";
            this.lblPathFinded.Size = new System.Drawing.Size(16, 13);
            this.lblPathFinded.TabIndex = 8;
            this.lblPathFinded.Text = "---";
            // 
            // progressBuilding
            // 
            this.progressBuilding.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBuilding.Enabled = false;
            this.progressBuilding.Location = new System.Drawing.Point(6, 97);
            this.progressBuilding.Name = "progressBuilding";
            this.progressBuilding.Size = new System.Drawing.Size(141, 18);
            this.progressBuilding.TabIndex = 9;
            // 
            // lblBuilding
            // 
            this.lblBuilding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblBuilding.AutoSize = true;
            this.lblBuilding.Location = new System.Drawing.Point(6, 81);
            this.lblBuilding.Name = "lblBuilding";
            this.lblBuilding.Size = new System.Drawing.Size(89, 13);
            this.lblBuilding.TabIndex = 10;
            this.lblBuilding.Text = "Action progress...";
            // 
            // btnAbort
            // 
            this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAbort.Enabled = false;
            this.btnAbort.ForeColor = System.Drawing.Color.Red;
            this.btnAbort.Location = new System.Drawing.Point(153, 94);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(60, 23);
            this.btnAbort.TabIndex = 11;
            this.btnAbort.Text = "Abort";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.lblPathLen);
            this.groupBox4.Controls.Add(this.lblTime);
            this.groupBox4.Controls.Add(this.lblPathFinded);
            this.groupBox4.Controls.Add(this.lblInteration);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.btnAbort);
            this.groupBox4.Controls.Add(this.progressBuilding);
            this.groupBox4.Controls.Add(this.lblBuilding);
            this.groupBox4.Location = new System.Drawing.Point(359, 251);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(219, 123);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Status";
            // 
            // lblPathLen
            // 
            this.lblPathLen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPathLen.AutoSize = true;
            this.lblPathLen.Location = new System.Drawing.Point(130, 44);
            this.lblPathLen.Name = "lblPathLen";
            this.lblPathLen.Size = new System.Drawing.Size(45, 13);
            this.lblPathLen.TabIndex = 16;
            this.lblPathLen.Text = "? / -- (?)";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(66, 44);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(13, 13);
            this.lblTime.TabIndex = 15;
            this.lblTime.Text = "0";
            // 
            // lblInteration
            // 
            this.lblInteration.AutoSize = true;
            this.lblInteration.Location = new System.Drawing.Point(66, 26);
            this.lblInteration.Name = "lblInteration";
            this.lblInteration.Size = new System.Drawing.Size(13, 13);
            this.lblInteration.TabIndex = 14;
            this.lblInteration.Text = "0";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 44);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(33, 13);
            this.label13.TabIndex = 13;
            this.label13.Text = "Time:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 26);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Interation:";
            // 
            // tss_Main
            // 
            this.tss_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tss_Main.Dock = System.Windows.Forms.DockStyle.None;
            this.tss_Main.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tss_Main.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ts_simFirst,
            this.ts_simPrevious,
            this.ts_simNext,
            this.ts_simLast,
            this.ts_simStart,
            this.ts_simPause,
            this.ts_simStop,
            this.ts_simSpeed,
            this.ts_simRepeat});
            this.tss_Main.Location = new System.Drawing.Point(359, 209);
            this.tss_Main.Name = "tss_Main";
            this.tss_Main.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tss_Main.Size = new System.Drawing.Size(219, 25);
            this.tss_Main.TabIndex = 13;
            this.tss_Main.Text = "toolStrip1";
            // 
            // ts_simFirst
            // 
            this.ts_simFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simFirst.Enabled = false;
            this.ts_simFirst.Image = global::MobileRobot.Studio.Properties.Resources.ico_first;
            this.ts_simFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simFirst.Name = "ts_simFirst";
            this.ts_simFirst.Size = new System.Drawing.Size(23, 22);
            this.ts_simFirst.Text = "First";
            this.ts_simFirst.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ts_simFirst.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ts_simFirst.Click += new System.EventHandler(this.ts_simFirst_Click);
            // 
            // ts_simPrevious
            // 
            this.ts_simPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simPrevious.Enabled = false;
            this.ts_simPrevious.Image = global::MobileRobot.Studio.Properties.Resources.ico_rew;
            this.ts_simPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simPrevious.Name = "ts_simPrevious";
            this.ts_simPrevious.Size = new System.Drawing.Size(23, 22);
            this.ts_simPrevious.Text = "Prev.";
            this.ts_simPrevious.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ts_simPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ts_simPrevious.Click += new System.EventHandler(this.ts_simPrevious_Click);
            // 
            // ts_simNext
            // 
            this.ts_simNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simNext.Enabled = false;
            this.ts_simNext.Image = global::MobileRobot.Studio.Properties.Resources.ico_ff;
            this.ts_simNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simNext.Name = "ts_simNext";
            this.ts_simNext.Size = new System.Drawing.Size(23, 22);
            this.ts_simNext.Text = "Next";
            this.ts_simNext.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ts_simNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ts_simNext.Click += new System.EventHandler(this.ts_simNext_Click);
            // 
            // ts_simLast
            // 
            this.ts_simLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simLast.Enabled = false;
            this.ts_simLast.Image = global::MobileRobot.Studio.Properties.Resources.ico_last;
            this.ts_simLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simLast.Name = "ts_simLast";
            this.ts_simLast.Size = new System.Drawing.Size(23, 22);
            this.ts_simLast.Text = "Last";
            this.ts_simLast.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ts_simLast.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ts_simLast.Click += new System.EventHandler(this.ts_simLast_Click);
            // 
            // ts_simStart
            // 
            this.ts_simStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simStart.Image = global::MobileRobot.Studio.Properties.Resources.ico_play;
            this.ts_simStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simStart.Name = "ts_simStart";
            this.ts_simStart.Size = new System.Drawing.Size(23, 22);
            this.ts_simStart.Text = "Start";
            this.ts_simStart.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ts_simStart.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ts_simStart.Click += new System.EventHandler(this.ts_simStart_Click);
            // 
            // ts_simPause
            // 
            this.ts_simPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simPause.Enabled = false;
            this.ts_simPause.Image = global::MobileRobot.Studio.Properties.Resources.ico_pause;
            this.ts_simPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simPause.Name = "ts_simPause";
            this.ts_simPause.Size = new System.Drawing.Size(23, 22);
            this.ts_simPause.Text = "Pause";
            this.ts_simPause.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ts_simPause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ts_simPause.Click += new System.EventHandler(this.ts_simPause_Click);
            // 
            // ts_simStop
            // 
            this.ts_simStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simStop.Enabled = false;
            this.ts_simStop.Image = global::MobileRobot.Studio.Properties.Resources.ico_stop;
            this.ts_simStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simStop.Name = "ts_simStop";
            this.ts_simStop.Size = new System.Drawing.Size(23, 22);
            this.ts_simStop.Text = "Stop";
            this.ts_simStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.ts_simStop.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ts_simStop.Click += new System.EventHandler(this.ts_simStop_Click);
            // 
            // ts_simSpeed
            // 
            this.ts_simSpeed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simSpeed.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ts_simSpeed1,
            this.ts_simSpeed2,
            this.ts_simSpeed3,
            this.ts_simSpeed4,
            this.ts_simSpeed5,
            this.ts_simSpeed6,
            this.ts_simSpeed7});
            this.ts_simSpeed.Image = global::MobileRobot.Studio.Properties.Resources.progressbar5;
            this.ts_simSpeed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simSpeed.Name = "ts_simSpeed";
            this.ts_simSpeed.Size = new System.Drawing.Size(32, 22);
            this.ts_simSpeed.Tag = "100";
            this.ts_simSpeed.Text = "Speed of animation";
            // 
            // ts_simSpeed1
            // 
            this.ts_simSpeed1.Image = global::MobileRobot.Studio.Properties.Resources.progressbar8;
            this.ts_simSpeed1.Name = "ts_simSpeed1";
            this.ts_simSpeed1.Size = new System.Drawing.Size(162, 22);
            this.ts_simSpeed1.Tag = "20";
            this.ts_simSpeed1.Text = "20 ms (quick)";
            this.ts_simSpeed1.Click += new System.EventHandler(this.ts_simSpeed_Click);
            // 
            // ts_simSpeed2
            // 
            this.ts_simSpeed2.Image = global::MobileRobot.Studio.Properties.Resources.progressbar7;
            this.ts_simSpeed2.Name = "ts_simSpeed2";
            this.ts_simSpeed2.Size = new System.Drawing.Size(162, 22);
            this.ts_simSpeed2.Tag = "40";
            this.ts_simSpeed2.Text = "40 ms";
            this.ts_simSpeed2.Click += new System.EventHandler(this.ts_simSpeed_Click);
            // 
            // ts_simSpeed3
            // 
            this.ts_simSpeed3.Image = global::MobileRobot.Studio.Properties.Resources.progressbar6;
            this.ts_simSpeed3.Name = "ts_simSpeed3";
            this.ts_simSpeed3.Size = new System.Drawing.Size(162, 22);
            this.ts_simSpeed3.Tag = "65";
            this.ts_simSpeed3.Text = "65 ms";
            this.ts_simSpeed3.Click += new System.EventHandler(this.ts_simSpeed_Click);
            // 
            // ts_simSpeed4
            // 
            this.ts_simSpeed4.Image = global::MobileRobot.Studio.Properties.Resources.progressbar5;
            this.ts_simSpeed4.Name = "ts_simSpeed4";
            this.ts_simSpeed4.Size = new System.Drawing.Size(162, 22);
            this.ts_simSpeed4.Tag = "100";
            this.ts_simSpeed4.Text = "100 ms (normal)";
            this.ts_simSpeed4.Click += new System.EventHandler(this.ts_simSpeed_Click);
            // 
            // ts_simSpeed5
            // 
            this.ts_simSpeed5.Image = global::MobileRobot.Studio.Properties.Resources.progressbar4;
            this.ts_simSpeed5.Name = "ts_simSpeed5";
            this.ts_simSpeed5.Size = new System.Drawing.Size(162, 22);
            this.ts_simSpeed5.Tag = "150";
            this.ts_simSpeed5.Text = "150 ms";
            this.ts_simSpeed5.Click += new System.EventHandler(this.ts_simSpeed_Click);
            // 
            // ts_simSpeed6
            // 
            this.ts_simSpeed6.Image = global::MobileRobot.Studio.Properties.Resources.progressbar3;
            this.ts_simSpeed6.Name = "ts_simSpeed6";
            this.ts_simSpeed6.Size = new System.Drawing.Size(162, 22);
            this.ts_simSpeed6.Tag = "250";
            this.ts_simSpeed6.Text = "250 ms";
            this.ts_simSpeed6.Click += new System.EventHandler(this.ts_simSpeed_Click);
            // 
            // ts_simSpeed7
            // 
            this.ts_simSpeed7.Image = global::MobileRobot.Studio.Properties.Resources.progressbar2;
            this.ts_simSpeed7.Name = "ts_simSpeed7";
            this.ts_simSpeed7.Size = new System.Drawing.Size(162, 22);
            this.ts_simSpeed7.Tag = "500";
            this.ts_simSpeed7.Text = "500 ms (slow)";
            this.ts_simSpeed7.Click += new System.EventHandler(this.ts_simSpeed_Click);
            // 
            // ts_simRepeat
            // 
            this.ts_simRepeat.CheckOnClick = true;
            this.ts_simRepeat.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ts_simRepeat.Image = global::MobileRobot.Studio.Properties.Resources.rotate;
            this.ts_simRepeat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ts_simRepeat.Name = "ts_simRepeat";
            this.ts_simRepeat.Size = new System.Drawing.Size(23, 22);
            this.ts_simRepeat.Text = "Repeat animation";
            this.ts_simRepeat.ToolTipText = "Repeat animation";
            this.ts_simRepeat.Click += new System.EventHandler(this.ts_simRepeat_Click);
            // 
            // btnOptimalizePath
            // 
            this.btnOptimalizePath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOptimalizePath.Enabled = false;
            this.btnOptimalizePath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOptimalizePath.Image = global::MobileRobot.Studio.Properties.Resources.optimalize;
            this.btnOptimalizePath.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOptimalizePath.Location = new System.Drawing.Point(584, 248);
            this.btnOptimalizePath.Name = "btnOptimalizePath";
            this.btnOptimalizePath.Size = new System.Drawing.Size(116, 23);
            this.btnOptimalizePath.TabIndex = 15;
            this.btnOptimalizePath.Text = "Optimalize path";
            this.btnOptimalizePath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnOptimalizePath.UseVisualStyleBackColor = true;
            this.btnOptimalizePath.Click += new System.EventHandler(this.btnOptimalizePath_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Enabled = false;
            this.btnSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSave.Image = global::MobileRobot.Studio.Properties.Resources.save;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(584, 277);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(116, 23);
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "Save path...";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnGenerateTree
            // 
            this.btnGenerateTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGenerateTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnGenerateTree.ForeColor = System.Drawing.Color.Red;
            this.btnGenerateTree.Image = global::MobileRobot.Studio.Properties.Resources.run;
            this.btnGenerateTree.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGenerateTree.Location = new System.Drawing.Point(584, 212);
            this.btnGenerateTree.Name = "btnGenerateTree";
            this.btnGenerateTree.Size = new System.Drawing.Size(116, 30);
            this.btnGenerateTree.TabIndex = 4;
            this.btnGenerateTree.Text = "Generate tree";
            this.btnGenerateTree.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnGenerateTree.UseVisualStyleBackColor = true;
            this.btnGenerateTree.Click += new System.EventHandler(this.btnGenerateTree_Click);
            // 
            // pnlView
            // 
            this.pnlView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlView.BackColor = System.Drawing.SystemColors.Window;
            this.pnlView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlView.DoubleBuffered = true;
            this.pnlView.Location = new System.Drawing.Point(359, 12);
            this.pnlView.Name = "pnlView";
            this.pnlView.Size = new System.Drawing.Size(341, 194);
            this.pnlView.TabIndex = 7;
            this.pnlView.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlView_Paint);
            this.pnlView.Resize += new System.EventHandler(this.pnlView_Resize);
            // 
            // viewState
            // 
            this.viewState.ParentForm = ((System.Windows.Forms.Form)(this));
            // 
            // simControl
            // 
            this.simControl.Interval = 100;
            this.simControl.PauseOnEnd = false;
            this.simControl.Repeat = false;
            // 
            // RrtsEditor
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(712, 386);
            this.Controls.Add(this.btnOptimalizePath);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tss_Main);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.pnlView);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.treeData);
            this.Controls.Add(this.btnGenerateTree);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(720, 420);
            this.Name = "RrtsEditor";
            this.Text = "Build RRT...";
            this.ResizeBegin += new System.EventHandler(this.RrtsEditor_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.RrtsEditor_ResizeEnd);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useRobotPolygonPrecision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useModifyVectorScale)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tss_Main.ResumeLayout(false);
            this.tss_Main.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox start_A;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox start_Y;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox start_X;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox end_A;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox end_Y;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox end_X;
        private FormViewState viewState;
        private System.Windows.Forms.Button btnGenerateTree;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chUseModifyVector;
        private PanelEx pnlView;
        private MobileRobot.Core.MobileRobotEngine _engine;
        private MobileRobot.Core.World.Robot _robot;
        private MobileRobot.Core.Rrt.RapidlyExploringRandomTree _rrt;
        private System.Windows.Forms.DataGridView treeData;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private MobileRobot.Core.World.RobotConfiguration _selectedConfiguration;
        private System.Windows.Forms.Label lblPathFinded;
        private System.Windows.Forms.Label lblBuilding;
        private System.Windows.Forms.ProgressBar progressBuilding;
        private float _graphZoomX = 100f;
        private float _graphZoomY = 100f;
        private float _graphOffsetX = 1f;
        private float _graphOffsetY = 1f;
        private System.Windows.Forms.CheckBox chUseRobotPolygon;
        private System.Windows.Forms.TextBox txtMaxTurnRight;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtMaxTurnLeft;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtStepSize;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtMaxTime;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtMaxInterations;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnAbort;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblInteration;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblPathLen;
        private System.Windows.Forms.ToolStrip tss_Main;
        private System.Windows.Forms.ToolStripButton ts_simFirst;
        private System.Windows.Forms.ToolStripButton ts_simPrevious;
        private System.Windows.Forms.ToolStripButton ts_simNext;
        private System.Windows.Forms.ToolStripButton ts_simLast;
        private System.Windows.Forms.ToolStripButton ts_simStart;
        private System.Windows.Forms.ToolStripButton ts_simPause;
        private System.Windows.Forms.ToolStripButton ts_simStop;
        private SimulationControl simControl;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ToolStripSplitButton ts_simSpeed;
        private System.Windows.Forms.ToolStripMenuItem ts_simSpeed1;
        private System.Windows.Forms.ToolStripMenuItem ts_simSpeed2;
        private System.Windows.Forms.ToolStripMenuItem ts_simSpeed3;
        private System.Windows.Forms.ToolStripMenuItem ts_simSpeed4;
        private System.Windows.Forms.ToolStripMenuItem ts_simSpeed5;
        private System.Windows.Forms.ToolStripButton ts_simRepeat;
        private System.Windows.Forms.ToolStripMenuItem ts_simSpeed6;
        private System.Windows.Forms.ToolStripMenuItem ts_simSpeed7;
        private System.Windows.Forms.NumericUpDown useModifyVectorScale;
        private System.Windows.Forms.Button btnOptimalizePath;
        private System.Windows.Forms.NumericUpDown useRobotPolygonPrecision;
        private bool _resizeWindow;
        private System.Windows.Forms.CheckBox chCheckEndRotation;
        private System.Windows.Forms.CheckBox chUseOverrideRandomPoint;
        private bool _optimalizeProgress;
        private System.ComponentModel.IContainer components = null;
    }
}
