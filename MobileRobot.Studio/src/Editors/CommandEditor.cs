/*
 * Hosts a script editor window that forwards file, print, zoom and clipboard menu clicks to the
 * embedded syntax editor and sends its text to a command parser bound to the server given at
 * construction. Compile and Run can be reached from the Script menu and from two toolbar buttons
 * that share the same handlers. Run always compiles first without a success message, and executes
 * only when no compile error lines remain. Failures from either step list each failing line with
 * its text. Undo and Redo availability is refreshed whenever the Edit menu opens.
 */
using System;
using System.Windows.Forms;

using MobileRobot.Controls;
using MobileRobot.Can.CanOpen;
using MobileRobot.Core;

namespace MobileRobot.Studio.Editors
{
	public class CommandEditor : Form
	{
		#region Private Fields

		private System.ComponentModel.IContainer components;
		private MobileRobot.Controls.SyntaxTextEditor _editor;
		private System.Windows.Forms.MenuStrip mainMenu;
		private System.Windows.Forms.ToolStripMenuItem mFile;
		private System.Windows.Forms.ToolStripMenuItem mNew;
		private System.Windows.Forms.ToolStripMenuItem mOpen;
		private System.Windows.Forms.ToolStripMenuItem mSave;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mClose;
		private System.Windows.Forms.ToolStripMenuItem mEdit;
		private System.Windows.Forms.ToolStripMenuItem mUndo;
		private System.Windows.Forms.ToolStripMenuItem mRedo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mCut;
		private System.Windows.Forms.ToolStripMenuItem mCopy;
		private System.Windows.Forms.ToolStripMenuItem mPaste;
		private System.Windows.Forms.ToolStripMenuItem mScript;
		private System.Windows.Forms.ToolStripMenuItem mCompile;
		private System.Windows.Forms.ToolStripMenuItem mExecute;
		private System.Windows.Forms.ToolStripMenuItem mPrint;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem mView;
		private System.Windows.Forms.ToolStripMenuItem mZoomPlus;
		private System.Windows.Forms.ToolStripMenuItem mZoomMinus;
		private System.Windows.Forms.ToolStripSeparator tsSeparator;
		private System.Windows.Forms.ToolStripButton tsCompile;
		private System.Windows.Forms.ToolStripButton tsRun;
		private MobileRobot.Controls.FormViewState viewState;

		private CanOpenServer _server;
		/// <summary>
		/// Built once per window over _server and reused by every Compile and Run, so its source
		/// data and error lists are those of the most recent call.
		/// </summary>
		private CommandTextParser _parser;

		#endregion

		#region Windows Constructor & Destructor

		/// <summary>
		/// Creates a new CommandEditor object.
		/// </summary>
		/// <param name="server">Server object.</param>
		public CommandEditor(CanOpenServer server)
		{
			components = null;

			// Must run before the wiring below, because it creates _editor, the menu items and the
			// toolbar buttons that those lines use.
			InitializeComponent();

			this._server = server;
			this._parser = new CommandTextParser(this._server);

			this.mNew.Click       += new EventHandler(this._editor.OnNew);
			this.mOpen.Click      += new EventHandler(this._editor.OnOpen);
			this.mSave.Click      += new EventHandler(this._editor.OnSave);
			this.mPrint.Click     += new EventHandler(this._editor.OnPrint);
			this.mZoomMinus.Click += new EventHandler(this._editor.OnZoomMinus);
			this.mZoomPlus.Click  += new EventHandler(this._editor.OnZoomPlus);
			this.mCut.Click       += new EventHandler(this._editor.OnCut);
			this.mCopy.Click      += new EventHandler(this._editor.OnCopy);
			this.mPaste.Click     += new EventHandler(this._editor.OnPaste);

			// Refreshed again each time the Edit menu opens.
			this.mUndo.Enabled = this._editor.CanUndo;
			this.mRedo.Enabled = this._editor.CanRedo;
			this.mEdit.DropDownOpening += new EventHandler(this.mEdit_DropDownOpening);

			// InitializeComponent builds the separator and the Compile and Run buttons but puts
			// them on no strip. Adding them here appends them after the editor's own toolbar
			// items.
			this._editor.ToolBar.Items.Add(this.tsSeparator);
			this._editor.ToolBar.Items.Add(this.tsCompile);
			this._editor.ToolBar.Items.Add(this.tsRun);

			CommandEditorSettings s = CommandEditorSettings.Default;
			// Five markup entries are loaded from the default settings, each taking one numbered
			// group of four values.
			this._editor.MarkupEntries.Add(s.mk1, s.mc1, s.mf1, s.mg1);
			this._editor.MarkupEntries.Add(s.mk2, s.mc2, s.mf2, s.mg2);
			this._editor.MarkupEntries.Add(s.mk3, s.mc3, s.mf3, s.mg3);
			this._editor.MarkupEntries.Add(s.mk4, s.mc4, s.mf4, s.mg4);
			this._editor.MarkupEntries.Add(s.mk5, s.mc5, s.mf5, s.mg5);
		} // CommandEditor

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// components owns viewState, which was created with it, so viewState is disposed
				// here too.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		} // Dispose

		#endregion

		#region Windows Form Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandEditor));
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.mFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mNew = new System.Windows.Forms.ToolStripMenuItem();
			this.mOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mSave = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mClose = new System.Windows.Forms.ToolStripMenuItem();
			this.mEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.mRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.mView = new System.Windows.Forms.ToolStripMenuItem();
			this.mZoomMinus = new System.Windows.Forms.ToolStripMenuItem();
			this.mZoomPlus = new System.Windows.Forms.ToolStripMenuItem();
			this.mScript = new System.Windows.Forms.ToolStripMenuItem();
			this.mCompile = new System.Windows.Forms.ToolStripMenuItem();
			this.mExecute = new System.Windows.Forms.ToolStripMenuItem();
			this.tsSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.tsCompile = new System.Windows.Forms.ToolStripButton();
			this.tsRun = new System.Windows.Forms.ToolStripButton();
			this._editor = new MobileRobot.Controls.SyntaxTextEditor();
			this.viewState = new MobileRobot.Controls.FormViewState(this.components);
			this.mainMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFile,
            this.mEdit,
            this.mView,
            this.mScript});
			this.mainMenu.Location = new System.Drawing.Point(0, 0);
			this.mainMenu.Name = "mainMenu";
			this.mainMenu.Size = new System.Drawing.Size(709, 24);
			this.mainMenu.TabIndex = 1;
			this.mainMenu.Text = "menuStrip1";
			// 
			// mFile
			// 
			this.mFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mNew,
            this.mOpen,
            this.mSave,
            this.toolStripSeparator2,
            this.mPrint,
            this.toolStripSeparator3,
            this.mClose});
			this.mFile.Name = "mFile";
			this.mFile.Size = new System.Drawing.Size(35, 20);
			this.mFile.Text = "File";
			// 
			// mNew
			// 
			this.mNew.Image = global::MobileRobot.Studio.Properties.Resources._new;
			this.mNew.Name = "mNew";
			this.mNew.Size = new System.Drawing.Size(123, 22);
			this.mNew.Text = "New";
			// 
			// mOpen
			// 
			this.mOpen.Image = global::MobileRobot.Studio.Properties.Resources.open;
			this.mOpen.Name = "mOpen";
			this.mOpen.Size = new System.Drawing.Size(123, 22);
			this.mOpen.Text = "Open...";
			// 
			// mSave
			// 
			this.mSave.Image = global::MobileRobot.Studio.Properties.Resources.save;
			this.mSave.Name = "mSave";
			this.mSave.Size = new System.Drawing.Size(123, 22);
			this.mSave.Text = "Save...";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(120, 6);
			// 
			// mPrint
			// 
			this.mPrint.Image = global::MobileRobot.Studio.Properties.Resources.print;
			this.mPrint.Name = "mPrint";
			this.mPrint.Size = new System.Drawing.Size(123, 22);
			this.mPrint.Text = "Print";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(120, 6);
			// 
			// mClose
			// 
			this.mClose.Image = global::MobileRobot.Studio.Properties.Resources.delete;
			this.mClose.Name = "mClose";
			this.mClose.Size = new System.Drawing.Size(123, 22);
			this.mClose.Text = "Close";
			this.mClose.Click += new System.EventHandler(this.mClose_Click);
			// 
			// mEdit
			// 
			this.mEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mUndo,
            this.mRedo,
            this.toolStripSeparator1,
            this.mCut,
            this.mCopy,
            this.mPaste});
			this.mEdit.Name = "mEdit";
			this.mEdit.Size = new System.Drawing.Size(37, 20);
			this.mEdit.Text = "Edit";
			// 
			// mUndo
			// 
			this.mUndo.Image = global::MobileRobot.Studio.Properties.Resources.undo;
			this.mUndo.Name = "mUndo";
			this.mUndo.Size = new System.Drawing.Size(112, 22);
			this.mUndo.Text = "Undo";
			this.mUndo.Click += new System.EventHandler(this.mUndo_Click);
			// 
			// mRedo
			// 
			this.mRedo.Image = global::MobileRobot.Studio.Properties.Resources.redo;
			this.mRedo.Name = "mRedo";
			this.mRedo.Size = new System.Drawing.Size(112, 22);
			this.mRedo.Text = "Redo";
			this.mRedo.Click += new System.EventHandler(this.mRedo_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(109, 6);
			// 
			// mCut
			// 
			this.mCut.Image = global::MobileRobot.Studio.Properties.Resources.cut;
			this.mCut.Name = "mCut";
			this.mCut.Size = new System.Drawing.Size(112, 22);
			this.mCut.Text = "Cut";
			// 
			// mCopy
			// 
			this.mCopy.Image = global::MobileRobot.Studio.Properties.Resources.copy;
			this.mCopy.Name = "mCopy";
			this.mCopy.Size = new System.Drawing.Size(112, 22);
			this.mCopy.Text = "Copy";
			// 
			// mPaste
			// 
			this.mPaste.Image = global::MobileRobot.Studio.Properties.Resources.paste;
			this.mPaste.Name = "mPaste";
			this.mPaste.Size = new System.Drawing.Size(112, 22);
			this.mPaste.Text = "Paste";
			// 
			// mView
			// 
			this.mView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mZoomMinus,
            this.mZoomPlus});
			this.mView.Name = "mView";
			this.mView.Size = new System.Drawing.Size(41, 20);
			this.mView.Text = "View";
			// 
			// mZoomMinus
			// 
			this.mZoomMinus.Image = global::MobileRobot.Studio.Properties.Resources.zoom_minus;
			this.mZoomMinus.Name = "mZoomMinus";
			this.mZoomMinus.Size = new System.Drawing.Size(122, 22);
			this.mZoomMinus.Text = "Zoom -";
			// 
			// mZoomPlus
			// 
			this.mZoomPlus.Image = global::MobileRobot.Studio.Properties.Resources.zoom_plus;
			this.mZoomPlus.Name = "mZoomPlus";
			this.mZoomPlus.Size = new System.Drawing.Size(122, 22);
			this.mZoomPlus.Text = "Zoom +";
			// 
			// mScript
			// 
			this.mScript.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCompile,
            this.mExecute});
			this.mScript.Name = "mScript";
			this.mScript.Size = new System.Drawing.Size(46, 20);
			this.mScript.Text = "Script";
			// 
			// mCompile
			// 
			this.mCompile.Image = global::MobileRobot.Studio.Properties.Resources.compile;
			this.mCompile.Name = "mCompile";
			this.mCompile.Size = new System.Drawing.Size(122, 22);
			this.mCompile.Text = "Compile";
			this.mCompile.Click += new System.EventHandler(this.mCompile_Click);
			// 
			// mExecute
			// 
			this.mExecute.Image = global::MobileRobot.Studio.Properties.Resources.run;
			this.mExecute.Name = "mExecute";
			this.mExecute.Size = new System.Drawing.Size(122, 22);
			this.mExecute.Text = "Run";
			this.mExecute.Click += new System.EventHandler(this.mExecute_Click);
			// 
			// tsSeparator
			// 
			this.tsSeparator.Name = "tsSeparator";
			this.tsSeparator.Size = new System.Drawing.Size(6, 36);
			// 
			// tsCompile
			// 
			this.tsCompile.Image = global::MobileRobot.Studio.Properties.Resources.compile;
			this.tsCompile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsCompile.Name = "tsCompile";
			this.tsCompile.Size = new System.Drawing.Size(48, 33);
			this.tsCompile.Text = "Compile";
			this.tsCompile.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.tsCompile.Click += new System.EventHandler(this.mCompile_Click);
			// 
			// tsRun
			// 
			this.tsRun.Image = global::MobileRobot.Studio.Properties.Resources.run;
			this.tsRun.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsRun.Name = "tsRun";
			this.tsRun.Size = new System.Drawing.Size(30, 33);
			this.tsRun.Text = "Run";
			this.tsRun.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.tsRun.Click += new System.EventHandler(this.mExecute_Click);
			// 
			// _editor
			// 
			this._editor.Dock = System.Windows.Forms.DockStyle.Fill;
			this._editor.FileNameFilter = "Can open script (*.cos)|*.cos";
			this._editor.Location = new System.Drawing.Point(0, 24);
			this._editor.MarkupColor = System.Drawing.SystemColors.WindowText;
			this._editor.MarkupFont = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this._editor.Name = "_editor";
			this._editor.Size = new System.Drawing.Size(709, 453);
			this._editor.TabIndex = 0;
			// 
			// viewState
			// 
			this.viewState.ParentForm = this;
			// 
			// CommandEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(709, 477);
			this.Controls.Add(this._editor);
			this.Controls.Add(this.mainMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mainMenu;
			this.Name = "CommandEditor";
			this.Text = "Command Editor";
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		} // InitializeComponent

		#endregion

		#region Windows Context Menu Event Handlers

		private void mEdit_DropDownOpening(object sender, EventArgs e)
		{
			this.mUndo.Enabled = this._editor.CanUndo;
			this.mRedo.Enabled = this._editor.CanRedo;
		} // mEdit_DropDownOpening

		private void mUndo_Click(object sender, EventArgs e)
		{
			this._editor.OnUndo(sender, e);

			this.mUndo.Enabled = this._editor.CanUndo;
			this.mRedo.Enabled = this._editor.CanRedo;
		} // mUndo_Click

		private void mRedo_Click(object sender, EventArgs e)
		{
			this._editor.OnRedo(sender, e);

			this.mUndo.Enabled = this._editor.CanUndo;
			this.mRedo.Enabled = this._editor.CanRedo;
		} // mRedo_Click

		private void mClose_Click(object sender, EventArgs e)
		{
			this.Close();
		} // mClose_Click

		private void mCompile_Click(object sender, EventArgs e)
		{
			// SourceData is what the error lists below index into, so the message boxes can quote
			// the failing line's text.
			this._parser.SetSourceData(this._editor.TextUniform, "\n");

			if (this._parser.Compile())
			{
				// A null sender means mExecute_Click made the call. That hides only the success
				// box; compile errors are still shown.
				if (sender != null)
					MessageBox.Show("Compile success!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			} // if
			else
			{
				string[] errors = new string[this._parser.CompileErrorLine.Length];

				for (int i = 0; i < errors.Length; i++)
				{
					int line = this._parser.CompileErrorLine[i];
					// Error entries are zero-based indexes into SourceData and are shown
					// one-based: index 4 appears as "Line: 5" followed by that line's text.
					errors[i] = String.Format("Line: {0}; Code: {1}", line + 1, this._parser.SourceData[line]);
				} // for i

				string s = "Compile error!" + Environment.NewLine + String.Join(Environment.NewLine, errors);

				MessageBox.Show(s, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			} // else
		} // mCompile_Click

		private void mExecute_Click(object sender, EventArgs e)
		{
			this.mCompile_Click(null, e);

			// Execution is skipped when any compile error line is listed. In that case the compile
			// error box has already appeared.
			if (this._parser.CompileErrorLine.Length == 0)
				if (this._parser.Execute())
				{
					MessageBox.Show("Execute success!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				} // if
				else
				{
					string[] errors = new string[this._parser.ExecuteErrorLine.Length];

					for (int i = 0; i < errors.Length; i++)
					{
						int line = this._parser.ExecuteErrorLine[i];
						// Uses the same zero-based to one-based numbering as the compile errors
						// above.
						errors[i] = String.Format("Line: {0}; Code: {1}", line + 1, this._parser.SourceData[line]);
					} // for i

					string s = "Execute error!" + Environment.NewLine + String.Join(Environment.NewLine, errors);

					MessageBox.Show(s, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				} // else
			} // mExecute_Click

		#endregion
	}
}
