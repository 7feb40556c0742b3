using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides the native methods that place the input method editor (IME) at the caret and map keys to characters.
	/// </summary>
	internal static class CaretNativeMethods {

		private const int CFS_POINT = 0x0002;

		[StructLayout(LayoutKind.Sequential)]
		private struct POINT {
			public int x;
			public int y;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct RECT {
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct COMPOSITIONFORM {
			public int dwStyle;
			public POINT ptCurrentPos;
			public RECT rcArea;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class LOGFONT {
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		[DllImport("imm32.dll", ExactSpelling = true)]
		private static extern IntPtr ImmGetContext(IntPtr hWnd);

		[DllImport("imm32.dll", ExactSpelling = true)]
		private static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);

		[DllImport("imm32.dll", ExactSpelling = true)]
		private static extern bool ImmSetCompositionWindow(IntPtr hIMC, ref COMPOSITIONFORM compositionForm);

		[DllImport("imm32.dll", EntryPoint = "ImmSetCompositionFontW", ExactSpelling = true, CharSet = CharSet.Unicode)]
		private static extern bool ImmSetCompositionFont(IntPtr hIMC, LOGFONT logFont);

		/// <summary>
		/// Translates a virtual-key code into a scan code or character value, or a scan code into a virtual-key code.
		/// </summary>
		/// <param name="code">The virtual-key code or scan code.</param>
		/// <param name="mapType">The translation to perform; <c>2</c> maps a virtual-key code to its unshifted character.</param>
		/// <returns>The translated value, or <c>0</c> when there is none.</returns>
		[DllImport("user32.dll", EntryPoint = "MapVirtualKeyW", ExactSpelling = true)]
		internal static extern uint MapVirtualKey(uint code, uint mapType);

		/// <summary>
		/// Moves the composition window of the window's input context to the caret.
		/// </summary>
		/// <param name="hWnd">The window handle.</param>
		/// <param name="caretBounds">The caret bounds, in client coordinates.</param>
		internal static void SetCaretPos(IntPtr hWnd, Rectangle caretBounds) {
			IntPtr hIMC = ImmGetContext(hWnd);
			if (hIMC == IntPtr.Zero)
				return;

			COMPOSITIONFORM compositionForm = new COMPOSITIONFORM();
			compositionForm.dwStyle = CFS_POINT;
			compositionForm.ptCurrentPos.x = caretBounds.Left;
			compositionForm.ptCurrentPos.y = caretBounds.Top;
			ImmSetCompositionWindow(hIMC, ref compositionForm);
			ImmReleaseContext(hWnd, hIMC);
		}

		/// <summary>
		/// Sets the font that the window's input context composes text in.
		/// </summary>
		/// <param name="hWnd">The window handle.</param>
		/// <param name="font">The <see cref="Font"/>.</param>
		internal static void SetCompositionFont(IntPtr hWnd, Font font) {
			IntPtr hIMC = ImmGetContext(hWnd);
			if (hIMC == IntPtr.Zero)
				return;

			LOGFONT logFont = new LOGFONT();
			logFont.lfHeight = -(int)Math.Round(font.SizeInPoints * 96 / 72);
			logFont.lfWeight = (font.Bold ? 700 : 400);
			logFont.lfItalic = (byte)(font.Italic ? 1 : 0);
			logFont.lfUnderline = (byte)(font.Underline ? 1 : 0);
			logFont.lfStrikeOut = (byte)(font.Strikeout ? 1 : 0);
			logFont.lfCharSet = font.GdiCharSet;
			logFont.lfFaceName = font.Name;
			ImmSetCompositionFont(hIMC, logFont);
			ImmReleaseContext(hWnd, hIMC);
		}

	}
}
