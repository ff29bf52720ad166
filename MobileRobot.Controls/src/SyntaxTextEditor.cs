/*
 * Wraps a rich text box in a script editor with a toolbar, a context menu, a status bar and a
 * read-only line-number panel docked to its left. Toolbar and menu items call the public On*
 * handlers, which act on the inner box rtf and then refresh the undo/redo buttons, the zoom label
 * or the number panel. Text changes, caret moves and vertical scrolling of rtf are forwarded to
 * handlers that keep the number panel, the status labels and the scroll positions of both boxes in
 * step. Files are read and written as whole strings, and printing walks the text page by page
 * through a shared character offset.
 */
namespace MobileRobot.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using System.IO;

	public class SyntaxTextEditor : Control
	{
		#region Variables
		/// <summary>
		/// The editing box; every command, file operation and print job works on it.
		/// </summary>
		private AdvancedRichTextBox rtf;
		/// <summary>
		/// Holds only the line numbers, one per line of rtf; it is rebuilt by UpdateLeftPanel and
		/// scrolled together with rtf.
		/// </summary>
		private AdvancedRichTextBox _leftPanel;
		private PrintDocument _printDocument;
		/// <summary>
		/// Character index in rtf where the next printed page starts; set to 0 at the start and end
		/// of each print job.
		/// </summary>
		private int _printFrom;

		private ContextMenuStrip _contextMenu;

		private ToolStrip _toolStrip;
		private StatusStrip _statusStrip;

		private ToolStripItem _tsNew;
		private ToolStripItem _tsOpen;
		private ToolStripItem _tsSave;
		private ToolStripItem _tsUndo;
		private ToolStripItem _tsRedo;
		private ToolStripItem _tsCut;
		private ToolStripItem _tsCopy;
		private ToolStripItem _tsPaste;
		private ToolStripItem _tsZoomPlus;
		private ToolStripItem _tsZoomMinus;
		private ToolStripItem _tsPrint;

		private ToolStripItem _miUndo;
		private ToolStripItem _miRedo;
		private ToolStripItem _miCut;
		private ToolStripItem _miCopy;
		private ToolStripItem _miPaste;

		private ToolStripItem _ssCaret;
		private ToolStripItem _ssZoom;
		private ToolStripItem _ssFileName;

		/// <summary>
		/// The placeholder name "untilited" marks a document with no path yet; SaveFile() compares
		/// against it to decide whether to ask for one.
		/// </summary>
		private string _fileName = "untilited";
		/// <summary>
		/// Filter string shared by the open and save dialogs, in the description|pattern form.
		/// </summary>
		private string _fileNameFilter;
		#endregion

		public string FileName
		{
			get { return _fileName; }
		}

		public string FileNameFilter
		{
			get { return _fileNameFilter; }
			set { _fileNameFilter = value; }
		}

		public AdvancedRichTextBox.MarkupEntryList MarkupEntries
		{
			get { return rtf.MarkupEntries; }
		}

		public Color MarkupColor
		{
			get
			{
				return rtf.ForeColor;
			}
			set
			{
				rtf.ForeColor = value;
			}
		}

		public Font MarkupFont
		{
			get
			{
				return rtf.Font;
			}
			set
			{
				rtf.Font			= value;
				_leftPanel.Font		= value;
			}
		}

		/// <summary>
		/// Assigning text starts a new document first, so undo history is cleared and the file name
		/// returns to the placeholder; markup on change is off during the assignment and one
		/// MarkupAll pass follows.
		/// </summary>
		public string Text
		{
			get
			{
				return	rtf.Text;
			}
			set
			{
				OnNew(_tsNew, EventArgs.Empty);
				rtf.MarkupOnChange	= false;
				rtf.Text			= value;
				rtf.MarkupOnChange	= true;
				rtf.MarkupAll();
			}
		}

		/// <summary>
		/// Text with every CRLF pair turned into a single LF, e.g. "a\r\nb" becomes "a\nb".
		/// </summary>
		public string TextUniform
		{
			get
			{
				return	Text.Replace("\r\n", "\n");
			}
		}

		public bool CanUndo
		{
			get { return rtf.CanUndo; }
		}

		public bool CanRedo
		{
			get { return rtf.CanRedo; }
		}

		public ToolStrip ToolBar
		{
			get { return _toolStrip; }
		}

		public SyntaxTextEditor() : base()
		{
			_fileNameFilter	= "Can open script (*.cos)|*.cos";

			#region ToolBar
			_tsNew			= new ToolStripButton("New",		 global::MobileRobot.Controls.Properties.Resources._new,			 new EventHandler(OnNew));
			_tsOpen			= new ToolStripButton("Open",		 global::MobileRobot.Controls.Properties.Resources.open,			 new EventHandler(OnOpen));
			_tsSave			= new ToolStripButton("Save",		 global::MobileRobot.Controls.Properties.Resources.save,			 new EventHandler(OnSave));
			_tsUndo			= new ToolStripButton("Undo",		 global::MobileRobot.Controls.Properties.Resources.undo,			 new EventHandler(OnUndo));
			_tsRedo			= new ToolStripButton("Redo",		 global::MobileRobot.Controls.Properties.Resources.redo,			 new EventHandler(OnRedo));
			_tsCut			= new ToolStripButton("Cut",		 global::MobileRobot.Controls.Properties.Resources.cut,				 new EventHandler(OnCut));
			_tsCopy			= new ToolStripButton("Copy",		 global::MobileRobot.Controls.Properties.Resources.copy,			 new EventHandler(OnCopy));
			_tsPaste		= new ToolStripButton("Paste",		 global::MobileRobot.Controls.Properties.Resources.paste,			 new EventHandler(OnPaste));
			_tsZoomPlus		= new ToolStripButton("Zoom +",		 global::MobileRobot.Controls.Properties.Resources.zoom_plus,		 new EventHandler(OnZoomPlus));
			_tsZoomMinus	= new ToolStripButton("Zoom -",		 global::MobileRobot.Controls.Properties.Resources.zoom_minus,		 new EventHandler(OnZoomMinus));
			_tsPrint		= new ToolStripButton("Print",		 global::MobileRobot.Controls.Properties.Resources.print,			 new EventHandler(OnPrint));

			_toolStrip						= new ToolStrip();
			_toolStrip.GripStyle			= ToolStripGripStyle.Hidden;
			_toolStrip.RenderMode			= ToolStripRenderMode.System;

			// Separators split the buttons into file, history, clipboard, zoom and print groups.
			_toolStrip.Items.AddRange(new ToolStripItem[] { _tsNew, _tsOpen, _tsSave });
			_toolStrip.Items.Add(new ToolStripSeparator());
			_toolStrip.Items.AddRange(new ToolStripItem[] { _tsUndo, _tsRedo });
			_toolStrip.Items.Add(new ToolStripSeparator());
			_toolStrip.Items.AddRange(new ToolStripItem[] { _tsCut, _tsCopy, _tsPaste });
			_toolStrip.Items.Add(new ToolStripSeparator());
			_toolStrip.Items.AddRange(new ToolStripItem[] { _tsZoomMinus, _tsZoomPlus });
			_toolStrip.Items.Add(new ToolStripSeparator());
			_toolStrip.Items.AddRange(new ToolStripItem[] { _tsPrint });

			// Runs after all items, separators included, are added, so each one shows its icon
			// above its caption.
			foreach (ToolStripItem i in _toolStrip.Items)
			{
				i.TextImageRelation = TextImageRelation.ImageAboveText;
			}
			#endregion

			#region ContextMenu
			// The context menu reuses the toolbar's handlers, so each undo/redo refresh below
			// updates the menu items and the buttons together.
			_miUndo			= new ToolStripMenuItem("Undo",		global::MobileRobot.Controls.Properties.Resources.undo,			new EventHandler(OnUndo));
			_miRedo			= new ToolStripMenuItem("Redo",		global::MobileRobot.Controls.Properties.Resources.redo,			new EventHandler(OnRedo));
			_miCut			= new ToolStripMenuItem("Cut",		global::MobileRobot.Controls.Properties.Resources.cut,			new EventHandler(OnCut));
			_miCopy			= new ToolStripMenuItem("Copy",		global::MobileRobot.Controls.Properties.Resources.copy,			new EventHandler(OnCopy));
			_miPaste		= new ToolStripMenuItem("Paste",	global::MobileRobot.Controls.Properties.Resources.paste,		new EventHandler(OnPaste));

			_contextMenu			= new ContextMenuStrip();
			_contextMenu.Items.Add(_miUndo);
			_contextMenu.Items.Add(_miRedo);
			_contextMenu.Items.Add(new ToolStripSeparator());
			_contextMenu.Items.Add(_miCut);
			_contextMenu.Items.Add(_miCopy);
			_contextMenu.Items.Add(_miPaste);
			#endregion

			#region StatusStrip
			_ssCaret							= new ToolStripStatusLabel("Possition: 0x0");
			_ssCaret.BackColor					= SystemColors.Control;

			_ssZoom								= new ToolStripStatusLabel("Zoom: 1");
			_ssZoom.BackColor					= SystemColors.Control;

			_ssFileName							= new ToolStripStatusLabel("untilited");
			_ssFileName.BackColor				= SystemColors.Control;


			_statusStrip						= new StatusStrip();
			_statusStrip.SizingGrip				= false;
			_statusStrip.Items.Add(_ssCaret);
			_statusStrip.Items.Add(new ToolStripSeparator());
			_statusStrip.Items.Add(_ssZoom);
			_statusStrip.Items.Add(new ToolStripSeparator());
			_statusStrip.Items.Add(_ssFileName);
			#endregion

			#region RichTextBox
			rtf									= new AdvancedRichTextBox();
			rtf.WordWrap						= false;
			rtf.ScrollBars						= RichTextBoxScrollBars.ForcedVertical;

			// rtf fills the space left after docking; word wrap is off so each text line takes
			// exactly one row, matching one number in the side panel.
			rtf.ContextMenuStrip				= _contextMenu;
			rtf.Dock							= DockStyle.Fill;
			rtf.AcceptsTab						= true;
			rtf.AutoWordSelection				= true;

			_leftPanel							= new AdvancedRichTextBox();
			_leftPanel.Dock						= DockStyle.Left;
			_leftPanel.ReadOnly					= true;
			_leftPanel.BackColor				= SystemColors.ControlLight;
			// Start width only; UpdateLeftPanel resizes the panel to fit the widest number.
			_leftPanel.Width					= 5;
			// Right-to-left layout right-aligns the numbers against the text.
			_leftPanel.RightToLeft				= RightToLeft.Yes;
			_leftPanel.ScrollBars				= RichTextBoxScrollBars.None;
			_leftPanel.WordWrap					= false;
			// Scroll events flow both ways: scrolling either box brings the other to the same
			// vertical position.
			_leftPanel.VScroll					+= new EventHandler(OnScrollLeft);

			_tsUndo.Enabled						= rtf.CanUndo;
			_tsRedo.Enabled						= rtf.CanRedo;
			_miUndo.Enabled						= rtf.CanUndo;
			_miRedo.Enabled						= rtf.CanRedo;
			rtf.TextChanged						+= new EventHandler(OnTextChange);
			rtf.SelectionChanged				+= new EventHandler(OnSelectionChange);
			rtf.VScroll							+= new EventHandler(OnScroll);
			rtf.MarkupOnChange						= true;

			// Add order matters for docking: WinForms lays out docked controls from the last added
			// backwards, so the status and tool strips take their edges first, the number panel
			// the left side of the rest, and rtf fills what remains.
			Controls.Add(rtf);
			Controls.Add(_leftPanel);
			Controls.Add(_toolStrip);
			Controls.Add(_statusStrip);
			#endregion

			#region PrintDocument
			_printDocument							= new PrintDocument();
			_printDocument.BeginPrint				+= new PrintEventHandler(OnBeginPrint);
			_printDocument.PrintPage				+= new PrintPageEventHandler(OnPrintPage);
			_printDocument.EndPrint					+= new PrintEventHandler(OnEndPrint);
			#endregion

			// Sets the initial state of the history buttons, then fills the number panel so even
			// an empty document shows "1".
			_tsUndo.Enabled							= rtf.CanUndo;
			_tsRedo.Enabled							= rtf.CanRedo;
			_miUndo.Enabled							= rtf.CanUndo;
			_miRedo.Enabled							= rtf.CanRedo;
			UpdateLeftPanel();
		}

		public void OpenFile(string fileName)
		{
			// Resets the editor before loading, so undo history from the previous document cannot
			// be applied to the new text.
			OnNew(_tsNew, EventArgs.Empty);

			_fileName						= fileName;
			_ssFileName.Text				= Path.GetFileName(_fileName);

			rtf.MarkupOnChange				= false;
			// Reads the whole file at once; with markup on change off, the text is coloured by the
			// single MarkupAll call rather than during the assignment.
			rtf.Text						= File.ReadAllText(_fileName);
			rtf.MarkupOnChange				= true;
			rtf.MarkupAll();

			rtf.Focus();
		}

		public void SaveFile()
		{
			// A document still named with the placeholder has no path yet, so the save dialog is
			// shown; otherwise the current path is overwritten without a prompt.
			if (_fileName == "untilited")
				OnSave(_tsSave, EventArgs.Empty);
			else
				SaveFile(_fileName);
		}

		public void SaveFile(string fileName)
		{
			_fileName						= fileName;
			_ssFileName.Text				= Path.GetFileName(_fileName);

			// The text is taken with LF endings from rtf.TextUniform and each LF is then expanded,
			// so the file is written with CRLF line endings.
			File.WriteAllText(_fileName, rtf.TextUniform.Replace("\n", "\r\n"));
		}

		protected override void OnCreateControl()
		{
			// Gives the editing box keyboard focus once the control has been created.
			rtf.Focus();
		}

		public void OnNew(object sender, EventArgs e)
		{
			// Clears both boxes and the undo history; the file name and its status label return to
			// the placeholder.
			_leftPanel.Clear();
			rtf.Clear();
			rtf.ClearUndo();
			_fileName						= "untilited";
			_ssFileName.Text				= "untilited";
		}

		public void OnSave(object sender, EventArgs e)
		{
			// DefaultExt with AddExtension appends the cos extension when the user types a name
			// without one; a cancelled dialog saves nothing.
			SaveFileDialog dialog			= new SaveFileDialog();
			dialog.AddExtension				= true;
			dialog.DefaultExt				= "cos";
			dialog.Filter					= _fileNameFilter;

			if (dialog.ShowDialog() == DialogResult.OK)
				SaveFile(dialog.FileName);
			dialog.Dispose();
		}

		public void OnOpen(object sender, EventArgs e)
		{
			// A cancelled dialog leaves the current document untouched; only OK goes through
			// OpenFile.
			OpenFileDialog dialog			= new OpenFileDialog();
			dialog.Filter					= _fileNameFilter;

			if (dialog.ShowDialog() == DialogResult.OK)
				OpenFile(dialog.FileName);
			dialog.Dispose();
		}

		public void OnUndo(object sender, EventArgs e)
		{
			rtf.Undo();
			// Undo changes which steps can be redone, so both flags are reread into the toolbar
			// and the menu after the call.
			_tsUndo.Enabled		= rtf.CanUndo;
			_tsRedo.Enabled		= rtf.CanRedo;
			_miUndo.Enabled		= rtf.CanUndo;
			_miRedo.Enabled		= rtf.CanRedo;
		}

		public void OnRedo(object sender, EventArgs e)
		{
			rtf.Redo();
			_tsUndo.Enabled		= rtf.CanUndo;
			_tsRedo.Enabled		= rtf.CanRedo;
			_miUndo.Enabled		= rtf.CanUndo;
			_miRedo.Enabled		= rtf.CanRedo;
		}

		public void OnCut(object sender, EventArgs e)
		{
			rtf.Cut();
		}

		public void OnCopy(object sender, EventArgs e)
		{
			rtf.Copy();
		}

		public void OnPaste(object sender, EventArgs e)
		{
			rtf.Paste();
			// Pasting is followed by a markup pass over the whole document, not just the inserted
			// part.
			rtf.MarkupAll();
		}

		private void OnTextChange(object sender, EventArgs e)
		{
			// Every edit refreshes the history buttons and rebuilds the number panel, so the count
			// of numbers follows the count of text lines.
			_tsUndo.Enabled					= rtf.CanUndo;
			_tsRedo.Enabled					= rtf.CanRedo;
			_miUndo.Enabled					= rtf.CanUndo;
			_miRedo.Enabled					= rtf.CanRedo;

			UpdateLeftPanel();
		}

		private void OnSelectionChange(object sender, EventArgs e)
		{
			// Both values are zero-based: with the caret at index 12 on the third line, whose
			// first character is at index 10, the label reads 2x2.
			int currentLine					= rtf.GetLineFromCharIndex(rtf.SelectionStart);
			int currentLineOffset			= rtf.SelectionStart - rtf.GetFirstCharIndexOfCurrentLine();

			_ssCaret.Text					= string.Format("Possition: {0}x{1}", currentLine, currentLineOffset);
		}

		public void OnZoomPlus(object sender, EventArgs e)
		{
			// Steps of 0.1 are clamped at 2, e.g. 1.95 goes to 2.05 and is set back to 2;
			// UpdateLeftPanel then copies the new zoom to the number panel.
			rtf.ZoomFactor += 0.1f;
			if (rtf.ZoomFactor >= 2)
				rtf.ZoomFactor = 2;

			_ssZoom.Text				= "Zoom: " + rtf.ZoomFactor.ToString();

			UpdateLeftPanel();
		}

		public void OnZoomMinus(object sender, EventArgs e)
		{
			// Lower bound is 0.5, enforced the same way as the upper bound in OnZoomPlus.
			rtf.ZoomFactor -= 0.1f;
			if (rtf.ZoomFactor <= 0.5f)
				rtf.ZoomFactor = 0.5f;

			_ssZoom.Text				= "Zoom: " + rtf.ZoomFactor.ToString();

			UpdateLeftPanel();
		}

		public void OnPrint(object sender, EventArgs e)
		{
			PrintDialog dialog			= new PrintDialog();
			dialog.Document				= _printDocument;

			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// The print job takes the name shown in the status bar: the file name without its
				// folder, or the placeholder.
				_printDocument.DocumentName			= _ssFileName.Text;
				_printDocument.Print();
			}
			dialog.Dispose();
		}

		private void OnBeginPrint(object sender, PrintEventArgs e)
		{
			// Each job starts from the first character.
			_printFrom = 0;
		}

		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			// rtf.Print lays out text from _printFrom on this page and its result is kept as the
			// start of the next page; while that stays below TextLength another page is requested.
			_printFrom				= rtf.Print(_printFrom, rtf.TextLength, e);
			if (_printFrom < rtf.TextLength)
				e.HasMorePages		= true;
			else
				e.HasMorePages		= false;
		}

		private void OnEndPrint(object sender, PrintEventArgs e)
		{
			// Resets the offset when the job ends as well.
			_printFrom = 0;
		}

		private void OnScroll(object sender, EventArgs e)
		{
			// Copies rtf's vertical position onto the number panel.
			_leftPanel.SynchronizeScroll(rtf, false, true);
		}

		private void OnScrollLeft(object sender, EventArgs e)
		{
			rtf.SynchronizeScroll(_leftPanel, false, true);
		}

		private void UpdateLeftPanel()
		{
			// Skips the rebuild while either box reports IsUpdating.
			if (rtf.IsUpdating || _leftPanel.IsUpdating)
				return;

			// Matching zoom keeps each number level with its text line.
			_leftPanel.ZoomFactor			= rtf.ZoomFactor;

			Graphics g = _leftPanel.CreateGraphics();

			if (rtf.Lines.Length == 0)
			{
				_leftPanel.Text			= "1";
				_leftPanel.Width			= (int)(g.MeasureString("1", _leftPanel.Font).Width * _leftPanel.ZoomFactor + 8);
			}
			else
			{
				// Both boxes are held in update mode while the panel text is replaced, then
				// released and refreshed after the width is set.
				_leftPanel.BeginUpdate();
				rtf.BeginUpdate();

				// Builds "1" to "n" for n lines of rtf, joined with CRLF; for 120 lines the last
				// entry is "120", the one with the most digits, so its width sets the panel width.
				string[] lineNumbers	= new string[rtf.Lines.Length];
				for (int i = 0; i < rtf.Lines.Length; i++)
				{
					lineNumbers[i]		= (i + 1).ToString();
				}

				_leftPanel.Text			= string.Join("\r\n", lineNumbers);

				// Задаем ширину LineNumber панели равную ширине последней строки на панели
				string		lastLine	= _leftPanel.Lines[_leftPanel.Lines.Length - 1];
				SizeF		sizeF		= g.MeasureString(lastLine, _leftPanel.Font);
				_leftPanel.Width		= (int)(sizeF.Width * _leftPanel.ZoomFactor + 8);

				_leftPanel.EndUpdate();
				_leftPanel.Refresh();
				rtf.EndUpdate();
				rtf.Refresh();
			}
			// Releases the Graphics from CreateGraphics on both paths.
			g.Dispose();
		}
	}
}
