/*
 * Extends the WinForms RichTextBox with regex-driven colouring, paragraph alignment, printing,
 * scroll syncing, a snapshot undo history and themed border drawing, mostly through Win32
 * rich-edit messages sent by P/Invoke. Markup entries pair a regular expression with a colour and
 * a font cloned from the control's font, and Markup applies them one line at a time. BeginUpdate
 * and EndUpdate must be paired: a nesting counter lets only the outermost pair freeze redraw,
 * events, scroll and selection. While updating, text and selection changes raise no events and
 * record no undo. A Fixed3D border is measured and painted with the EDIT theme when visual styles
 * apply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace MobileRobot.Controls
{
    public class AdvancedRichTextBox : RichTextBox
    {
        #region Structures

        /// <summary>
        /// One colouring rule: a regex template, the colour and font to apply, and which capture
        /// group to paint, where 0 means the whole line.
        /// </summary>
        public class MarkupEntry
        {
            private string _template;
            private Font _font;
            private Color _color;
            private int _groupIndex;

            public string Template
            {
                get { return _template; }
            }

            /// <summary>
            /// Settable so MarkupEntryList.Refresh can swap in a font rebuilt from the host
            /// control's current font while keeping this entry's style.
            /// </summary>
            public Font Font
            {
                get { return _font; }
                set { _font = value; }
            }

            public Color Color
            {
                get { return _color; }
            }

            public int GroupIndex
            {
                get { return _groupIndex; }
            }

            public MarkupEntry(string template, Font font, Color color, int groupIndex)
            {
                _template = template;
                _font = font;
                _color = color;
                _groupIndex = groupIndex;
            }



            public override string ToString()
            {
                return _template;
            }
        }

        /// <summary>
        /// Holds the markup rules in the order Markup tries them. It keeps the hosting control so
        /// each rule's font follows that control's family, size and unit.
        /// </summary>
        public class MarkupEntryList : IEnumerable<MarkupEntry>
        {
            private List<MarkupEntry> _entries;
            private Control _hostingControl;

            public MarkupEntry this[int index]
            {
                get
                {
                    return _entries[index];
                }
            }


            public MarkupEntryList(Control hostingControl)
            {
                _hostingControl = hostingControl;
                _entries = new List<MarkupEntry>(100);
            }

            /// <summary>
            /// The font is built from the host's current font, changing only the style. For
            /// example, a 10pt Consolas host with FontStyle.Bold gives a 10pt bold Consolas font
            /// for this rule.
            /// </summary>
            public void Add(string template, Color color, System.Drawing.FontStyle fontStyle, int groupIndex)
            {
                Font font = new Font(_hostingControl.Font.FontFamily, _hostingControl.Font.Size, fontStyle, _hostingControl.Font.Unit);

                _entries.Add(new MarkupEntry(template, font, color, groupIndex));
            }

            public void Clear()
            {
                _entries.Clear();
            }

            /// <summary>
            /// Called after the host font changes. Each entry gets the host's new family, size and
            /// unit but keeps its own style, so bold rules stay bold.
            /// </summary>
            public void Refresh()
            {
                foreach (MarkupEntry item in _entries)
                    item.Font = new Font(_hostingControl.Font.FontFamily, _hostingControl.Font.Size, item.Font.Style, _hostingControl.Font.Unit);
            }



            public int Count
            {
                get
                {
                    return _entries.Count;
                }
            }



            #region IEnumerable<MarkupEntry> Members

            public IEnumerator<MarkupEntry> GetEnumerator()
            {
                return _entries.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _entries.GetEnumerator();
            }



            public override string ToString()
            {
                return Count.ToString();
            }

            #endregion
        }

        #endregion
        
        #region Nested Enum, Classes

        /// <summary>
        /// Starts at 1 because the values are cast straight into PARAFORMAT.wAlignment, whose
        /// rich-edit alignment codes run 1 to 4 in this same order.
        /// </summary>
        public enum TextAlign
        {
            Left = 1,
            Right,
            Center,
            Justify
        }

        /// <summary>
        /// One undo snapshot: the control's full Rtf text and a label naming the action that
        /// produced it.
        /// </summary>
        class UndoEntry
        {
            private string _data;
            private string _name;

            public string Name
            {
                get { return _name; }
            }

            public string Data
            {
                get { return _data; }
            }

            public UndoEntry(string data, string name)
            {
                _data = data;
                _name = name;
            }
        }

        /// <summary>
        /// Linear history of Rtf snapshots with a cursor (_undoIndex) on the current one. Undo
        /// moves the cursor back and Redo moves it forward. Add appends at the end and moves the
        /// cursor there, without removing entries that lie after the old cursor position.
        /// </summary>
        class UndoBuffer : IEnumerable<UndoEntry>
        {
            private List<UndoEntry> _entries;
            private int _capacity;
            private int _undoIndex;

            public UndoEntry this[int index]
            {
                get { return _entries[index]; }
            }

            public bool CanUndo
            {
                get
                {
                    // The cursor at 0 means the oldest snapshot is showing, so there is nothing
                    // earlier to go back to.
                    if (_entries.Count == 0 || _undoIndex == 0)
                        return false;

                    return true;
                }
            }

            public bool CanRedo
            {
                get
                {
                    // The cursor on the last entry means the newest snapshot is showing. For
                    // example, with 3 entries Redo is allowed only while the cursor is 0 or 1.
                    if (_entries.Count == 0 || _undoIndex >= _entries.Count - 1)
                        return false;

                    return true;
                }
            }


            public UndoBuffer(int capacity)
            {
                _capacity = capacity;
                _entries = new List<UndoEntry>();
                _undoIndex = 0;
            }

            public void Add(string data, string name)
            {
                // The oldest snapshot is dropped only once the count already exceeds the capacity,
                // so the list can hold one more entry than the capacity before trimming starts.
                if (_entries.Count > _capacity)
                    _entries.RemoveAt(0);

                _entries.Add(new UndoEntry(data, name));
                // Every add makes the new snapshot current, so a following Undo returns the entry
                // just before it.
                _undoIndex = _entries.Count - 1;
            }

            public void Clear()
            {
                _entries.Clear();
                _undoIndex = 0;
            }

            /// <summary>
            /// The cursor is decremented before indexing. If that index is out of range, the
            /// exception is swallowed and the first entry is returned instead. Callers check
            /// CanUndo first, which keeps the index at 0 or above.
            /// </summary>
            public UndoEntry Undo()
            {
                try
                {
                    return _entries[--_undoIndex];
                }
                catch { }
                return _entries[0];
            }

            /// <summary>
            /// Mirrors Undo: the cursor is incremented before indexing, and the first entry is the
            /// fallback if that index is invalid.
            /// </summary>
            public UndoEntry Redo()
            {
                try
                {
                    return _entries[++_undoIndex];
                }
                catch { }
                return _entries[0];
            }



            #region IEnumerable<UndoEntry> Members

            public IEnumerator<UndoEntry> GetEnumerator()
            {
                return _entries.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _entries.GetEnumerator();
            }



            #endregion
        }


        #endregion

        #region Structs

        /// <summary>
        /// The interop structs below must match the native layouts field for field, because they
        /// are passed by reference or copied to raw memory for SendMessage and the theme APIs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }


        [StructLayout(LayoutKind.Sequential)]
        private struct CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        };

        /// <summary>
        /// Argument for EM_FORMATRANGE. hdc is the device drawn on, hdcTarget the device measured
        /// against, rc the printable area and rcPage the full page, both in twips, and chrg the
        /// character range to lay out.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public RECT rc;
            public RECT rcPage;
            public CHARRANGE chrg;
        };

        /// <summary>
        /// Paragraph format block for EM_GET/SETPARAFORMAT. dwMask says which fields are valid, and
        /// cbSize, filled from Marshal.SizeOf, includes the 32 tab stops marshalled inline.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PARAFORMAT
        {
            public int cbSize;
            public UInt32 dwMask;
            public short wNumbering;
            public short wReserved;
            public int dxStartIndent;
            public int dxRightIndent;
            public int dxOffset;
            public short wAlignment;
            public short cTabCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public int[] rgxTabs;

            public int dySpaceBefore;
            public int dySpaceAfter;
            public int dyLineSpacing;
            public short sStyle;
            public byte bLineSpacingRule;
            public byte bOutlineLevel;
            public short wShadingWeight;
            public short wShadingStyle;
            public short wNumberingStart;
            public short wNumberingStyle;
            public short wNumberingTab;
            public short wBorderSpace;
            public short wBorderWidth;
            public short wBorders;
        }

        /// <summary>
        /// Also used in borderRect to hold the border thickness of each side, not coordinates. In
        /// that use Right and Bottom are widths measured inward from the right and bottom edges.
        /// </summary>
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT(int left_, int top_, int right_, int bottom_)
            {
                Left = left_;
                Top = top_;
                Right = right_;
                Bottom = bottom_;
            }

            /// <summary>
            /// Grows the rectangle on all four sides. Negative arguments shrink it: Inflate(-1, -1)
            /// on (2,2,98,48) gives (3,3,97,47).
            /// </summary>
            public void Inflate(int width, int height)
            {
                Left -= width;
                Top -= height;
                Right += width;
                Bottom += height;
            }
        };

        [StructLayout(LayoutKind.Sequential)]
        private struct NCCALCSIZE_PARAMS
        {
            public RECT rgrc0;  // new coordinates of client rectangle
            public RECT rgrc1;  // original coordinates of client rect
            public RECT rgrc2;  // original coordinates of client rect
            public IntPtr lppos; // end result of all window moving operations
        }

        /// <summary>
        /// Filled by comctl32's DllGetVersion. cbSize must be set to the struct size before the
        /// call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DLLVersionInfo
        {
            public int cbSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformID;
        }
        #endregion

        #region Constants (used to communicate with Win32 API)

        private const Int32 EM_SETEVENTMASK           = 0x0400 + 49;      // disable updating on WM_SETTEXT
        private const Int32 EM_GETPARAFORMAT          = 0x0400 + 61;      // gets paragraph format
        private const Int32 EM_SETPARAFORMAT          = 0x0400 + 71;      // sets paragraph format
        private const Int32 EM_SETTYPOGRAPHYOPTIONS   = 0x0400 + 202;     // MSDN: Sets the typography options to the specified control. Typography options are WordArt-like behaviors available in RichEdit version 3.0
        private const Int32 WM_SETREDRAW              = 0x0B;             // don't update when inserting or focused
        private const Int32 TO_ADVANCEDTYPOGRAPHY     = 1;
        private const Int32 PFM_ALIGNMENT                               = 8;
        private const Int32 SCF_SELECTION             = 0x1;
        private const Int32 EM_GETSCROLLPOS           = 0x400 + 221;  // internal scroll pos
        private const Int32 EM_SETSCROLLPOS           = 0x400 + 222;  // internal scroll pos
        private const Int32 WM_USER                   = 0x400;
        private const Int32 EM_FORMATRANGE            = WM_USER + 57;

        #endregion
        #region Constants (used for custom border drawing)

        /// <summary>
        /// Converts hundredths of an inch to twips, since one inch is 1440 twips: a margin of 100
        /// (one inch) becomes 1440.
        /// </summary>
        private const double anInch                   = 14.4;
        private const Int32 S_OK                      = 0;
        private const Int32 EP_EDITTEXT               = 1;
        private const Int32 ETS_DISABLED              = 4;
        private const Int32 ETS_NORMAL                = 1;
        private const Int32 ETS_READONLY              = 6;
        private const Int32 WM_NCPAINT                = 0x85;         // To draw/redraw the non-client area such as borders.
        private const Int32 WM_NCCALCSIZE             = 0x83;         // According to MSDN, "The WM_NCCALCSIZE message is sent when the size and position of a window's client area must be calculated."
        private const Int32 WS_EX_CLIENTEDGE          = 0x00000200;
        private const Int32 WM_THEMECHANGED           = 0x031A;
        private const Int32 WVR_HREDRAW               = 0x0100;
        private const Int32 WVR_VREDRAW               = 0x0200;
        /// <summary>
        /// Returned from WM_NCCALCSIZE so that both horizontal and vertical resizes repaint the
        /// whole window.
        /// </summary>
        private const Int32 WVR_REDRAW                = WVR_HREDRAW | WVR_VREDRAW;

        #endregion

        #region DLLImports

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private extern static Int32 SendMessage(HandleRef hWnd, Int32 msg, Int32 wParam, ref POINT lp);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private extern static Int32 SendMessage(HandleRef hWnd, Int32 msg, Int32 wParam, Int32 lParam);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private extern static Int32 SendMessage(HandleRef hWnd, Int32 msg, Int32 wParam, ref PARAFORMAT lp);
        [DllImport("user32.dll")]
        private extern static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        [DllImport("user32.dll")]
        private extern static IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("user32.dll")]
        private extern static Int32 ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("user32.dll")]
        private extern static bool GetWindowRect(IntPtr hWnd, out RECT lpRect);
        [DllImport("gdi32.dll")]
        private extern static Int32 ExcludeClipRect(IntPtr hdc, Int32 nLeftRect, Int32 nTopRect, Int32 nRightRect, Int32 nBottomRect);
        [DllImport("UxTheme.dll", CharSet = CharSet.Auto)]
        private extern static bool IsAppThemed();
        [DllImport("UxTheme.dll", CharSet = CharSet.Auto)]
        private extern static bool IsThemeActive();
        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        private extern static Int32 DllGetVersion(ref DLLVersionInfo version);

        [DllImport("uxtheme.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        private extern static IntPtr OpenThemeData(IntPtr hWnd, string classList);

        [DllImport("uxtheme.dll", ExactSpelling = true)]
        private extern static Int32 CloseThemeData(IntPtr hTheme);

        [DllImport("uxtheme.dll", ExactSpelling = true)]
        private extern static Int32 DrawThemeBackground(IntPtr hTheme, IntPtr hdc, Int32 iPartId, Int32 iStateId, ref RECT pRect, IntPtr pClipRect);

        [DllImport("uxtheme.dll", ExactSpelling = true)]
        private extern static Int32 IsThemeBackgroundPartiallyTransparent(IntPtr hTheme, Int32 iPartId, Int32 iStateId);

        [DllImport("uxtheme.dll", ExactSpelling = true)]
        private extern static Int32 GetThemeBackgroundContentRect(IntPtr hTheme, IntPtr hdc, Int32 iPartId, Int32 iStateId, ref RECT pBoundingRect, out RECT pContentRect);

        [DllImport("uxtheme.dll", ExactSpelling = true)]
        private extern static Int32 DrawThemeParentBackground(IntPtr hWnd, IntPtr hdc, ref RECT pRect);

        [DllImport("uxtheme.dll", ExactSpelling = true)]
        private extern static Int32 DrawThemeBackground(IntPtr hTheme, IntPtr hdc, Int32 iPartId, Int32 iStateId, ref RECT pRect, ref RECT pClipRect);

        #endregion

        private MarkupEntryList _markupEntries;
        private UndoBuffer _undoBuffer;
        /// <summary>
        /// Border thickness of each side, written by WmNccalcsize and read by WmNcpaint to clip out
        /// the client area.
        /// </summary>
        private RECT borderRect;
        /// <summary>
        /// Selection saved by the outermost BeginUpdate and put back by EndUpdate, since Markup
        /// moves the selection around while colouring.
        /// </summary>
        private int _selectionStart;
        private int _selectionLength;

        /// <summary>
        /// Nesting depth of BeginUpdate calls. Only the 0-to-1 and 1-to-0 transitions touch the
        /// native control.
        /// </summary>
        private int _updating = 0;
        /// <summary>
        /// Event mask returned when BeginUpdate sets the mask to 0, restored by EndUpdate.
        /// </summary>
        private int _oldEventMask = 0;
        /// <summary>
        /// Scroll position saved by BeginUpdate, so scrolling caused by the many Select calls
        /// during markup is undone by EndUpdate.
        /// </summary>
        private POINT _scrollPos = new POINT();
        /// <summary>
        /// When true, every text change that is not made inside an update re-colours the caret's
        /// line.
        /// </summary>
        private bool _markupOnChange = false;

        public AdvancedRichTextBox()
        {
            _markupEntries = new MarkupEntryList(this);
            // Keeps about 100 Rtf snapshots before the oldest are dropped.
            _undoBuffer = new UndoBuffer(100);
        }



        #region Update

        /// <summary>
        /// Only the first of nested calls saves state. For example, BeginUpdate twice then
        /// EndUpdate once leaves redraw off until a second EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            _updating++;
            if (_updating > 1)
                return;

            SendMessage(new HandleRef(this, Handle), EM_GETSCROLLPOS, 0, ref _scrollPos);
            // A mask of 0 stops the rich-edit notifications, and the previous mask comes back as
            // the result so EndUpdate can restore it.
            _oldEventMask = SendMessage(new HandleRef(this, Handle), EM_SETEVENTMASK, 0, 0);
            // WM_SETREDRAW with 0 stops painting, so the many intermediate selections and colour
            // changes are not drawn.
            SendMessage(new HandleRef(this, Handle), WM_SETREDRAW, 0, 0);
            _selectionStart = SelectionStart;
            _selectionLength = SelectionLength;
        }

        public void EndUpdate()
        {
            _updating--;
            if (_updating > 0)
                return;

            // Restores in reverse of BeginUpdate: scroll, then redraw, then events, then
            // selection. The selection is set last so that selection events fire only after the
            // mask is restored.
            SendMessage(new HandleRef(this, Handle), EM_SETSCROLLPOS, 0, ref _scrollPos);
            SendMessage(new HandleRef(this, Handle), WM_SETREDRAW, 1, 0);
            SendMessage(new HandleRef(this, Handle), EM_SETEVENTMASK, 0, _oldEventMask);
            SelectionStart = _selectionStart;
            SelectionLength = _selectionLength;
        }

        #endregion

        #region Markup (was Highlight)

        /// <summary>
        /// Resets the line to the default colour, font and a 2-pixel indent, then tries every rule
        /// in order. A rule with GroupIndex 0 paints the whole line and stops the search. Other
        /// rules paint only their group and let later rules keep painting, so later matches can
        /// overwrite earlier ones. For example, rule "^(\w+)=" with group 1 on "key=1" colours just
        /// "key".
        /// </summary>
        private void Markup(int lineIndex)
        {
            if (Lines.Length == 0)
                return;
            string l = Lines[lineIndex];
            if (l.Length == 0)
                return;

            // Line text is matched on its own, so group positions are relative to the line and
            // need this offset to become control positions.
            int iFirstCharIndex = GetFirstCharIndexFromLine(lineIndex);

            Select(iFirstCharIndex, l.Length);
            SelectionColor = ForeColor;
            SelectionFont = Font;
            SelectionIndent = 2;

            foreach (MarkupEntry item in _markupEntries)
            {
                // Only the first match in the line is used, so a pattern occurring twice on a line
                // colours only its first occurrence.
                Regex regex = new Regex(item.Template);
                Match m = regex.Match(l);

                if (m.Success)
                {
                    if (item.GroupIndex == 0)
                    {
                        Select(iFirstCharIndex, l.Length);
                        SelectionColor = item.Color;
                        SelectionFont = item.Font;
                        break;
                    }
                    else
                    {
                        Group g = m.Groups[item.GroupIndex];
                        Select(iFirstCharIndex + g.Index, g.Length);
                        SelectionColor = item.Color;
                        SelectionFont = item.Font;
                    }
                }
            }
        }

        /// <summary>
        /// Colours every line inside one update block and repaints once at the end. It then resets
        /// the undo history to a single snapshot of the marked-up text, because the colouring
        /// itself is not meant to be undone.
        /// </summary>
        public void MarkupAll()
        {
            BeginUpdate();
            for (int i = 0; i < Lines.Length; i++)
            {
                Markup(i);
            }
            EndUpdate();
            Refresh();

            _undoBuffer.Clear();
            _undoBuffer.Add(Rtf, "MarkupAll");
        }

        #endregion

        #region Align

        /// <summary>
        /// Reads or sets the alignment of the paragraphs in the current selection (wParam 1)
        /// through PARAFORMAT. The TextAlign number is copied directly to or from wAlignment.
        /// </summary>
        public TextAlign SelectionAlignment
        {
            get
            {
                PARAFORMAT fmt = new PARAFORMAT();
                fmt.cbSize = Marshal.SizeOf(fmt);
                SendMessage(new HandleRef(this, Handle), EM_GETPARAFORMAT, 1, ref fmt);
                if ((fmt.dwMask & PFM_ALIGNMENT) == 0)//不为PFM_ALIGNMENT，getparaformat默认为左对齐
                    return TextAlign.Left;
                else
                    return (TextAlign)fmt.wAlignment;
            }
            set
            {
                PARAFORMAT fmt = new PARAFORMAT();
                fmt.cbSize = Marshal.SizeOf(fmt);
                // Only the alignment bit is set in the mask, so the control changes alignment and
                // leaves every other paragraph property as it is.
                fmt.dwMask = PFM_ALIGNMENT;
                fmt.wAlignment = (short)value;
                SendMessage(new HandleRef(this, Handle), EM_SETPARAFORMAT, 1, ref fmt);
            }
        }

        #endregion

        #region Print & Layout

        /// <summary>
        /// Renders characters charFrom to charTo onto the print page through EM_FORMATRANGE and
        /// returns the index after the last character that fit. A PrintPage handler can pass that
        /// value back as charFrom for the next page until it reaches the text length.
        /// </summary>
        public Int32 Print(Int32 charFrom, Int32 charTo, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Specify margins in hundredths of an inch
            RECT rectMargins;
            // PrintPageEventArgs bounds are in hundredths of an inch, while EM_FORMATRANGE expects
            // twips.
            rectMargins.Top = (int)(e.MarginBounds.Top * anInch);
            rectMargins.Bottom = (int)(e.MarginBounds.Bottom * anInch);
            rectMargins.Left = (int)(e.MarginBounds.Left * anInch);
            rectMargins.Right = (int)(e.MarginBounds.Right * anInch);
            RECT rectPage;
            rectPage.Top = (int)(e.PageBounds.Top * anInch);
            rectPage.Bottom = (int)(e.PageBounds.Bottom * anInch);
            rectPage.Left = (int)(e.PageBounds.Left * anInch);
            rectPage.Right = (int)(e.PageBounds.Right * anInch);

            // Get device context of output device
            IntPtr hdc;
            hdc = e.Graphics.GetHdc();

            // Fill in the FORMATRANGE structure
            FORMATRANGE fmtRange;
            fmtRange.chrg.cpMax = charTo;  // Indicate character from to character to 
            fmtRange.chrg.cpMin = charFrom;
            fmtRange.hdc = hdc;                    // Use the same DC for measuring and rendering
            fmtRange.hdcTarget = hdc;              // Point at printer hDC
            fmtRange.rc = rectMargins;
            fmtRange.rcPage = rectPage;

            // Non-Zero wParam means render, Zero means measure
            IntPtr res = IntPtr.Zero;
            IntPtr wParam = new IntPtr(1);

            // Allocate the FORMATRANGE structure ourselves
            IntPtr lParam = IntPtr.Zero;
            // The struct is copied into unmanaged memory and passed as a raw pointer. That memory
            // is freed right after SendMessage returns, since the control does not keep it.
            lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));

            // Copy the FORMATRANGE structure to the allocated memory
            // The 'false' means don't delete the old structure, since there isn't one
            Marshal.StructureToPtr(fmtRange, lParam, false);

            // The wParam value tells Windows whether or not to 
            // actually print the text. Sending EM_FORMATRANGE with 
            // the wParam value set to zero causes Windows to 
            // calculate where the text will be split based on the 
            // size specified in lParam. Setting wParam to a non-zero 
            // value actually renders the text to the hDC member of 
            // the formatRange structure. 
            res = SendMessage(Handle, EM_FORMATRANGE, wParam, lParam);

            // Free the block of memory allocated
            Marshal.FreeCoTaskMem(lParam);

            // Release the device context
            e.Graphics.ReleaseHdc(hdc);

            // Return last + 1 character printed
            return res.ToInt32();
        }
        #endregion

        #region Synchronize Scroll

        /// <summary>
        /// Synchronize the scrolling of text in the current AdvancedRichTextBox control with another AdvancedRichTextBox control.
        /// </summary>
        /// <param name="control">The other AdvancedRichTextBox control</param>
        /// <param name="syncX">Whether the X axis should synchronized</param>
        /// <param name="syncY">Whether the Y axis should synchronized</param>
        public void SynchronizeScroll(AdvancedRichTextBox control, bool syncX, bool syncY)
        {
            // Skipped while either box is inside BeginUpdate, because EndUpdate will restore the
            // saved scroll position and override any change made now.
            if (IsUpdating || control.IsUpdating)
                return;

            // Starts from this box's own position, so an axis not being synced keeps its current
            // offset.
            POINT pos = ScrollPosition;
            if (syncX)
                pos.X = control.ScrollPosition.X;
            if (syncY)
                pos.Y = control.ScrollPosition.Y;

            ScrollPosition = pos;
        }

        #endregion

        #region Properties

        public bool IsUpdating
        {
            get { return _updating != 0; }
        }

        public bool MarkupOnChange
        {
            get { return _markupOnChange; }
            set { _markupOnChange = value; }
        }

        public MarkupEntryList MarkupEntries
        {
            get { return _markupEntries; }
        }

        /// <summary>
        /// Uses the rich-edit internal scroll position in pixels through EM_GETSCROLLPOS and
        /// EM_SETSCROLLPOS, which is finer than the scrollbar position.
        /// </summary>
        private POINT ScrollPosition
        {
            get
            {
                POINT pt = new POINT();
                SendMessage(new HandleRef(this, Handle), EM_GETSCROLLPOS, 0, ref pt);
                return pt;
            }
            set
            {
                SendMessage(new HandleRef(this, Handle), EM_SETSCROLLPOS, 0, ref value);
            }
        }

        /// <summary>
        /// Text with every CRLF pair turned into a single LF, so "a\r\nb" becomes "a\nb".
        /// </summary>
        public string TextUniform
        {
            get { return Text.Replace("\r\n", "\n"); }
        }

        #endregion

        #region Overrides

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Advanced typography can only be turned on once the native window exists, which is
            // why this is sent after base.OnHandleCreated.
            SendMessage(new HandleRef(this, Handle), EM_SETTYPOGRAPHYOPTIONS, TO_ADVANCEDTYPOGRAPHY, TO_ADVANCEDTYPOGRAPHY);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Returning before base.OnTextChanged means the TextChanged event is not raised during
            // updates, and the programmatic Rtf writes in Undo, Redo and Markup add no undo
            // entries.
            if (IsUpdating)
                return;

            // Each user edit stores a full Rtf snapshot, taken after the change.
            _undoBuffer.Add(Rtf, "Text changed");

            base.OnTextChanged(e);
            
            if (_markupOnChange)
            {
                BeginUpdate();
                // Only the line holding the caret is re-coloured, so a change to another line by
                // code shows its new colours only after MarkupAll.
                Markup(GetLineFromCharIndex(SelectionStart));
                EndUpdate();
                Refresh();
            }
        }

        /// <summary>
        /// Selection events are suppressed while updating, because Markup selects text many times.
        /// </summary>
        protected override void OnSelectionChanged(EventArgs e)
        {
            if (IsUpdating)
                return;

            base.OnSelectionChanged(e);
        }

        /// <summary>
        /// The two non-client messages are sent to the themed border handlers, and each handler
        /// still calls the base WndProc first.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_NCPAINT:
                    WmNcpaint(ref m);
                    break;
                case WM_NCCALCSIZE:
                    WmNccalcsize(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Rule fonts are rebuilt first so MarkupAll paints with the new family and size.
            // MarkupAll also resets the undo history.
            _markupEntries.Refresh();
            MarkupAll();
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Control && e.KeyCode == Keys.V)
            {
                // Records a snapshot labelled Paste when Ctrl+V goes down.
                _undoBuffer.Add(Rtf, "Paste");
            }
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.Control && e.KeyCode == Keys.V)
            {
                // The pasted text is re-coloured once the key is released. MarkupAll then resets
                // the history to that single snapshot.
                MarkupAll();
            }
        }

        #endregion

        #region Undo/Redo stuff

        public bool CanUndo
        {
            get { return _undoBuffer.CanUndo; }
        }

        public bool CanRedo
        {
            get { return _undoBuffer.CanRedo; }
        }

        public void ClearUndo()
        {
            _undoBuffer.Clear();
        }

        /// <summary>
        /// Replaces the whole Rtf with the previous snapshot inside an update block, so the change
        /// is not recorded again as a new undo entry. The caller's selection is put back
        /// afterwards, and it may land elsewhere if the restored text is shorter.
        /// </summary>
        public void Undo()
        {
            if (!CanUndo)
                return;
            Int32 sstart = SelectionStart;
            Int32 slength = SelectionLength;
            BeginUpdate();
            Rtf = _undoBuffer.Undo().Data;
            EndUpdate();
            SelectionStart = sstart;
            SelectionLength = slength;
            Refresh();
        }

        /// <summary>
        /// Same as Undo but moves forward in the history, and repaints before restoring the
        /// selection.
        /// </summary>
        public void Redo()
        {
            if (!CanRedo)
                return;
            Int32 sstart = SelectionStart;
            Int32 slength = SelectionLength;
            BeginUpdate();
            Rtf = _undoBuffer.Redo().Data;
            EndUpdate();
            Refresh();
            SelectionStart = sstart;
            SelectionLength = slength;
        }
        #endregion

        #region Custom border drawing

        /// <summary>
        /// Lets the default handler size the client area, then shrinks it to the EDIT theme's
        /// content rectangle minus one more pixel on each side. With wParam 0, lParam points to a
        /// RECT; otherwise it points to NCCALCSIZE_PARAMS whose first rect is the proposed client
        /// area. For example, proposed (0,0,100,50) with content (2,2,98,48) becomes (3,3,97,47),
        /// giving a borderRect of 3 on every side.
        /// </summary>
        private void WmNccalcsize(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            if (!RenderWithVisualStyles())
                return;
            NCCALCSIZE_PARAMS s = new NCCALCSIZE_PARAMS();
            RECT newSize, border;

            if (m.WParam == IntPtr.Zero)
            {
                newSize = (RECT)Marshal.PtrToStructure(m.LParam, typeof(RECT));
            }
            else
            {
                s = (NCCALCSIZE_PARAMS)Marshal.PtrToStructure(m.LParam, typeof(NCCALCSIZE_PARAMS));
                newSize = s.rgrc0;
            }
            System.IntPtr hdc = GetWindowDC(this.Handle);
            System.IntPtr theme = OpenThemeData(this.Handle, "EDIT");
            if (GetThemeBackgroundContentRect(theme, hdc, EP_EDITTEXT, 1, ref newSize, out border) == S_OK)
            {
                border.Inflate(-1, -1);
                // Stores thickness per side, not a rectangle: each value is the gap between the
                // outer rect and the shrunk content rect on that side.
                this.borderRect = new RECT(border.Left - newSize.Left, border.Top - newSize.Top, newSize.Right - border.Right, newSize.Bottom - border.Bottom);
                if (m.WParam == IntPtr.Zero)
                {
                    Marshal.StructureToPtr(border, m.LParam, false);
                }
                else
                {
                    s.rgrc0 = border;
                    Marshal.StructureToPtr(s, m.LParam, false);
                }
                m.Result = new IntPtr(WVR_REDRAW);
            }
            // Theme handle and window DC are released whatever the content-rect call returned.
            CloseThemeData(theme);
            ReleaseDC(this.Handle, hdc);
        }

        /// <summary>
        /// Paints the themed border over the non-client ring after default painting. The theme
        /// state follows Enabled and ReadOnly, and disabled takes priority over read-only.
        /// </summary>
        private void WmNcpaint(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            if (!RenderWithVisualStyles())
            {
                return;
            }
            Int32 partState = 1;
            if (this.Enabled)
            {
                if (this.ReadOnly)
                    partState = ETS_READONLY;
                else
                    partState = ETS_NORMAL;
            }
            else
            {
                partState = ETS_DISABLED;
            }
            RECT rect;
            GetWindowRect(this.Handle, out rect);
            // Converts screen coordinates to window-relative ones, with the origin at 0,0 and
            // Right and Bottom becoming width and height, because a window DC is drawn in window
            // coordinates.
            rect.Right = rect.Right - rect.Left;
            rect.Bottom = rect.Bottom - rect.Top;
            rect.Top = rect.Left = 0;

            System.IntPtr hdc = GetWindowDC(this.Handle);

            RECT clipping = rect;
            clipping.Left = clipping.Left + this.borderRect.Left;
            clipping.Top = clipping.Top + this.borderRect.Top;
            clipping.Right = clipping.Right - this.borderRect.Right;
            clipping.Bottom = clipping.Bottom - this.borderRect.Bottom;
            // Excludes the client interior using the thickness from WmNccalcsize, so the theme
            // background only paints the border ring.
            ExcludeClipRect(hdc, clipping.Left, clipping.Top, clipping.Right, clipping.Bottom);

            IntPtr theme = OpenThemeData(this.Handle, "EDIT");
            // When the part is partially transparent (the call returns nonzero), the parent's
            // background is drawn first so it shows through the see-through parts.
            if (IsThemeBackgroundPartiallyTransparent(theme, 1, 1) != S_OK)
            {
                DrawThemeParentBackground(this.Handle, hdc, ref rect);
            }
            DrawThemeBackground(theme, hdc, EP_EDITTEXT, partState, ref rect, IntPtr.Zero);
            CloseThemeData(theme);
            ReleaseDC(this.Handle, hdc);
            m.Result = IntPtr.Zero;
        }

        /// <summary>
        /// Uses Application.RenderWithVisualStyles when that property exists. Otherwise it requires
        /// Windows NT 5.1 or later, comctl32 version 6 or higher, an active theme and a themed
        /// application. For example, version 5.0 fails the OS test while 5.1 and 6.0 pass.
        /// </summary>
        private bool VisualStylesEnabled()
        {
            // Make sure .Net v1 apps render properly
            System.Type appType = typeof(System.Windows.Forms.Application);
            System.Reflection.PropertyInfo pi = appType.GetProperty("RenderWithVisualStyles");
            if (pi == null)
            {
                // Check the OS is running XP or above
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32NT && (os.Version.Major == 5 && os.Version.Minor >= 1 || os.Version.Major > 5))
                {
                    DLLVersionInfo v = new DLLVersionInfo();
                    v.cbSize = Marshal.SizeOf(typeof(DLLVersionInfo));
                    if (DllGetVersion(ref v) == S_OK)
                    {
                        return ((v.dwMajorVersion > 5) && IsThemeActive() && IsAppThemed());
                    }
                }
                return false;
            }
            else
            {
                return (bool)pi.GetValue(null, null);
            }
        }

        private bool RenderWithVisualStyles()
        {
            // Themed drawing only replaces the Fixed3D border. Other border styles keep the
            // default painting.
            return (this.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D && VisualStylesEnabled());
        }

        /// <summary>
        /// Dropping the client-edge style stops Windows from drawing its own sunken border under
        /// the themed one. The flag is tested first, so the XOR only clears it and never sets it.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // Remove the WS_EX_CLIENTEDGE flag so the non-client area is always painted by our code.
                if (RenderWithVisualStyles() && ((p.ExStyle & WS_EX_CLIENTEDGE) == WS_EX_CLIENTEDGE))
                    p.ExStyle = p.ExStyle ^ WS_EX_CLIENTEDGE;

                return p;
            }
        }
        #endregion
    }
}
