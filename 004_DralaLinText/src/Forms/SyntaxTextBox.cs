/*
 * Wraps a RichTextBox so that each text change hands the plain text to a SyntaxRtf renderer
 * started on a new thread. The renderer's completion event swaps in the coloured RTF and keeps the
 * caret, selection and scroll position. The paused flag and the thread field t are shared by that
 * handler and the key and text-change handlers: keystrokes wait while a swap is in progress, and
 * an edit during a render aborts it. Key handlers save the text to an UndoStack before edits that
 * change it, and start/length carry a selection from undo or redo across the re-render that
 * follows. Print sends a character range to a printer page through EM_FORMATRANGE.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DralaLin.Text.Forms
{
	public class SyntaxTextBox : RichTextBox
	{
		private const int SBS_HORZ = 0;
		private const int SBS_VERT = 1;
		private const int WM_VSCROLL = 0x115;
		private const int WM_HSCROLL = 0x114;
		private const int SB_THUMBPOSITION = 4;
		private SyntaxConfig config;
		private SyntaxRtf renderer;
		private int XScroll;
		private int YScroll;

		[DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int GetScrollPos(IntPtr hWnd,int nBar);

		[DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern int SetScrollPos(IntPtr hWnd,int nBar,int nPos,bool bRedraw);
		
		[DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern bool PostMessageA(IntPtr hwnd,int wMsg,int wParam,int lParam);

		[DllImport("user32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern bool LockWindowUpdate(IntPtr hwnd);

		private Container components = null;

		/// <summary>
		/// True while renderer_OnRenderComplete is replacing the RTF; OnTextChanged then leaves the
		/// thread running and OnKeyDown waits.
		/// </summary>
		private bool paused = false;
		private Thread t = null;
		private UndoStack undos = new UndoStack();

		/// <summary>
		/// Selection to apply after the next render, set by undo and redo; zero for both means the
		/// current caret is kept instead.
		/// </summary>
		private int start = 0;
		private int length = 0;

		private bool autoindent = true;

		public SyntaxTextBox()
		{
			InitializeComponent();
			config = SyntaxConfig.CSharp;
			renderer = new SyntaxRtf(config);
			renderer.Font = this.Font;
			renderer.OnRenderComplete += new EventHandler(renderer_OnRenderComplete);
		}

		public SyntaxTextBox(SyntaxConfig config)
		{
			InitializeComponent();
			this.config = config;
			renderer = new SyntaxRtf(config);
			renderer.Font = this.Font;
			renderer.OnRenderComplete += new EventHandler(renderer_OnRenderComplete);
		}

		public override Font Font
		{
			get {
				return base.Font;
			}
			set {
				base.Font = value;
				renderer.Font = value;
			}
		}

		public SyntaxConfig SyntaxConfig
		{
			get {
				return config;
			}
			set {
				config = value;
				renderer.SyntaxConfig = value;
			}
		}

		public bool AutoIndent
		{
			get {
				return autoindent;
			}
			set {
				autoindent = value;
			}
		}

		private bool active = true;

		public override String SelectedText
		{
			get {
				return base.SelectedText;
			}
			set {
				int s = this.SelectionStart;
				int l = value.Length;
				// The text is saved for undo before it is replaced. Clearing active stops the base
				// setter's change from starting a render, and the explicit OnTextChanged then
				// renders once. The inserted text ends up selected: putting "abc" with the caret
				// at 10 selects start 10, length 3.
				undos.Do(new TextState(this.Text,this.SelectionStart,this.SelectionLength));
				active = false;
				base.SelectedText = value;
				active = true;
				this.OnTextChanged(EventArgs.Empty);
				this.Select(s,l);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		private void Syntax()
		{
			try {
				renderer.Text = this.Text;
				ThreadStart ts = new ThreadStart(renderer.Render);
				t = new Thread(ts);
				t.Start();
			} catch {
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			// With no thread or a finished one, a render starts. If one is still running and no
			// swap is in progress, it is aborted and nothing new starts; the next change after it
			// ends starts a fresh render.
			if (active)
				if (t == null) { 
					Syntax();
				} else if (t.IsAlive) {
					if (!paused) try {
						t.Abort();
					} catch {
					}
				} else {
					Syntax();
				}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			DateTime now = DateTime.Now;
			// While a render result is being applied, this waits on the render thread, giving up
			// and aborting it once the elapsed check reaches 500.
			while (paused) {
				Thread rt = t;
				if (rt != null) if (rt.IsAlive) {
					rt.Join();
				}
				if ((DateTime.Now - now).TotalMilliseconds >= 500) {
					try {
						t.Abort();
					} catch {
					}
					break;
				}
			}
			// Ctrl+Z first records the current text, so the Undo that follows moves that text to
			// the redo stack and returns the previous snapshot. Setting Text re-renders, and start
			// and length are applied afterwards.
			if (e.Control && e.KeyCode == Keys.Z) {
				undos.Do(new TextState(this.Text,this.SelectionStart,this.SelectionLength));
				TextState undo = undos.Undo();
				if (undo.Position > -1) {
					this.Text = undo.Text;
					start = undo.Position;
					length = undo.SelectionLength;
				}
				e.Handled = true;
			} else if (e.Control && e.KeyCode == Keys.Y) {
				TextState redo = undos.Redo();
				if (redo.Position > -1) {
					this.Text = redo.Text;
					start = redo.Position;
					length = redo.SelectionLength;
				}
				e.Handled = true;
			} else if (e.Control && e.KeyCode == Keys.V) {
				undos.Do(new TextState(this.Text,this.SelectionStart,this.SelectionLength));
			} else if (e.Control && e.KeyCode == Keys.X) {
				undos.Do(new TextState(this.Text,this.SelectionStart,this.SelectionLength));
			} else if (e.KeyCode == Keys.Delete) {
				undos.Do(new TextState(this.Text,this.SelectionStart,this.SelectionLength));
			} else if (e.KeyCode == Keys.Back) {
				undos.Do(new TextState(this.Text,this.SelectionStart,this.SelectionLength));
			} else if (this.SelectionLength > 0) {
				undos.Do(new TextState(this.Text,this.SelectionStart,this.SelectionLength));
			}
			base.OnKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (autoindent) {
				// After Enter the caret is at the start of the new line, and the previous line's
				// leading tabs are copied there. After "\t\tif (x)" and Enter, two tabs are
				// inserted and the caret moves past them. Only tabs count: a space ends the
				// indentation.
				if (e.KeyCode == Keys.Return) {
					int p = this.SelectionStart;
					string indentation = String.Empty;
					try {
						if (this.Text.Length > p) {
							if (this.Text[p] == '\t') {
								return;
							}
						}
						// lnp is the newline that opens the previous line; with none, that line is
						// the first line and its indentation is not copied.
						int lnp = this.Text.Substring(0,this.SelectionStart-1).LastIndexOf("\n");
						if (lnp == -1) {
							return;
						}
						string line = this.Text.Substring(lnp,p-1-lnp);
						foreach (char c in line) {
							if (c == '\n') {
								// ignored
							} else if (c == '\t') {
								indentation += "\t";
							} else {
								break;
							}
						}
						if (indentation.Length > 0) {
							undos.Do(new TextState(this.Text,this.SelectionStart,this.SelectionLength));
							this.Text = this.Text.Insert(p,indentation);
							this.SelectionStart = p+indentation.Length;
						}
					} catch {
					}
				}
			}
		}

		private void renderer_OnRenderComplete(object sender,EventArgs e)
		{
			// The renderer raises this on its own thread; the swap runs on the control's thread,
			// handed that render thread. If a newer render has started since, or the text has
			// changed, renderer.Rtf is not of the control's text and the swap is dropped.
			if (this.InvokeRequired) {
				this.BeginInvoke(new EventHandler(renderer_OnRenderComplete),new object[] {Thread.CurrentThread,e});
				return;
			}
			if ((sender is Thread && sender != t) || renderer.Text != this.Text) {
				return;
			}
			// Caret, selection and scroll are saved before Rtf is replaced, because the assignment
			// resets them; paused keeps OnTextChanged from aborting the thread meanwhile.
			lock (this) {
				paused = true;
				this.SuspendLayout();
				SaveScroll(this.Handle);

				// save position
				int pos = this.SelectionStart;
				int len = this.SelectionLength;
	
				this.Rtf = renderer.Rtf;
			
				// A pending selection from undo or redo is applied and then cleared. A stored
				// position 0 with length 0 looks the same as no pending selection, so the saved
				// caret is used instead. If that caret no longer fits the text, it moves to the
				// end.
				if (start > 0 || length > 0) {
					this.SelectionStart = start;
					this.SelectionLength = length;
					start = 0;
					length = 0;
				} else {
					try {
						this.SelectionStart = pos;
					} catch {
						this.SelectionStart = this.Text.Length;
					}
				}
	
				RestoreScroll(this.Handle);
				this.ResumeLayout();
				paused = false;
				t = null;
				if (len > 0) {
					this.Select(pos,len);
				}
			}
		}

		private void SaveScroll(IntPtr hWnd)
		{
			LockWindowUpdate(hWnd);
			XScroll = GetScrollPos(hWnd,SBS_HORZ);
			YScroll = GetScrollPos(hWnd,SBS_VERT);
		}
		
		private void RestoreScroll(IntPtr hWnd)
		{
			SetScrollPos(hWnd,SBS_HORZ,XScroll,true);
			// The wParam holds the request in its low word and the position in its high word:
			// YScroll 3 gives 4 + 0x30000 = 0x30004. Posting the message makes the control scroll
			// its content, not just move the bar.
			PostMessageA(hWnd,WM_HSCROLL,(SB_THUMBPOSITION + 0x10000 * XScroll),0);
			SetScrollPos(hWnd,SBS_VERT,YScroll,true);
			PostMessageA(hWnd,WM_VSCROLL,(SB_THUMBPOSITION + 0x10000 * YScroll),0);
			LockWindowUpdate(IntPtr.Zero);
		}

		#region Printing

		/// <summary>
		/// Draws characters charFrom to charTo inside the page margins and returns the index after
		/// the last one that fit, which a caller passes as the next charFrom.
		/// </summary>
		public int Print(int charFrom,int charTo,PrintPageEventArgs e)
		{
			// Setting the area to print
			Win32Printing.RECT rect ;

			// Calculate the area to render and print
			rect.Top = (int)(e.MarginBounds.Top   * Win32Printing.OneInch);
			rect.Bottom = (int)(e.MarginBounds.Bottom * Win32Printing.OneInch);
			rect.Left = (int)(e.MarginBounds.Left  * Win32Printing.OneInch);
			rect.Right = (int)(e.MarginBounds.Right * Win32Printing.OneInch);

			// Calculate the size of the page
			Win32Printing.RECT rectPage;
			rectPage.Top = (int)(e.PageBounds.Top   * Win32Printing.OneInch);
			rectPage.Bottom = (int)(e.PageBounds.Bottom * Win32Printing.OneInch);
			rectPage.Left = (int)(e.PageBounds.Left  * Win32Printing.OneInch);
			rectPage.Right = (int)(e.PageBounds.Right * Win32Printing.OneInch);

			IntPtr hdc = e.Graphics.GetHdc();
	
			Win32Printing.FORMATRANGE fmtRange;
			fmtRange.chrg.cpMax = charTo;  
			fmtRange.chrg.cpMin = charFrom; 
			fmtRange.hdc = hdc;    
			fmtRange.hdcTarget = hdc; 
			fmtRange.rc = rect;   
			fmtRange.rcPage = rectPage; 

			IntPtr res = IntPtr.Zero;
			IntPtr wpar = IntPtr.Zero;
			// A non-zero wParam makes the control draw, not only measure. The structure is copied
			// to unmanaged memory because the message takes a pointer, and that memory is freed
			// right after the call.
			wpar = new System.IntPtr(1);

			IntPtr lpar = IntPtr.Zero;
			lpar = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
			Marshal.StructureToPtr(fmtRange, lpar, false);

			res = Win32Printing.SendMessage(Handle, Win32Printing.EM_FORMATRANGE, wpar, lpar); 
			
			Marshal.FreeCoTaskMem(lpar); 
			e.Graphics.ReleaseHdc(hdc);  

			// return last + 1 character printed
			return res.ToInt32();
		}

		#endregion
	}

	#region Win32Printing

	public class Win32Printing
	{
		public Win32Printing()
		{
		}
		
		/// <summary>
		/// Twips per hundredth of an inch, the unit of PrintPageEventArgs bounds: 1440 twips per
		/// inch divided by 100, so a margin of 100 becomes 1440.
		/// </summary>
		public const double OneInch = 14.4;
		
		private const int WM_USER = 0x400;
		public const int EM_FORMATRANGE = WM_USER + 65;
		
		[DllImport("USER32.Dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd,int msg, IntPtr wp, IntPtr lp); 
		public struct CHARRANGE
		{
			public int cpMin; //First character of range (0 for start of doc)
			public int cpMax; //Last character of range (-1 for end of doc)
		}

		public struct RECT 
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		public struct FORMATRANGE
		{
			public IntPtr hdc; //Actual DC to draw on
			public IntPtr hdcTarget; //Target DC for determining text formatting
			public RECT rc; //Region of the DC to draw to (in twips)
			public RECT rcPage; //Region of the whole DC (page size) (in twips)
			public CHARRANGE chrg; //Range of text to draw (see earlier declaration)
		}
	}

	#endregion Win32Printing
}
