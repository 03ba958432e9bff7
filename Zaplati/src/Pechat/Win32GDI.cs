using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Zaplati.Pechat
{
	/// <summary>
	/// Personal class that gathers similar API functions corresponding to the RichTextBox
	/// </summary>
	public class Win32GDI
	{
		// Member variables
		public const Int32 DT_TOP = 0;
		/// <summary>
		/// The DT_ values are DrawText format flags that can be combined with bitwise OR. DT_TOP
		/// and DT_LEFT are both zero, so they are the defaults when no other alignment flag is set.
		/// </summary>
		public const Int32 DT_LEFT = 0;
		public const Int32 DT_CENTER = 1;
		public const Int32 DT_RIGHT = 2;
		public const Int32 DT_VCENTER = 4;
		public const Int32 DT_BOTTOM = 8;
		public const Int32 DT_WORDBREAK = 16;
		public const Int32 DT_SINGLELINE = 32;
		public const Int32 DT_EXPANDTABS = 64;
		public const Int32 DT_TABSTOP = 128;
		public const Int32 DT_NOCLIP = 256;
		public const Int32 DT_EXTERNALLEADING = 512;
		public const Int32 DT_CALCRECT = 1024;
		public const Int32 DT_NOPREFIX = 2048;
		public const Int32 DT_INTERNAL = 4096;
		/// <summary>
		/// LOGPIXELSX and LOGPIXELSY are GetDeviceCaps indexes that return the device's pixels per
		/// logical inch horizontally and vertically.
		/// </summary>
		public const Int32 LOGPIXELSX = 88;
		public const Int32 LOGPIXELSY = 90;
		public const Int32 WM_USER = 0x400;

		/// <summary>
		/// EM_FORMATRANGE is a rich edit message, which is why it is an offset from WM_USER.
		/// </summary>
		public const Int32 EM_FORMATRANGE = WM_USER + 57;

		/// <summary>
		/// Create a logical font for a device.
		/// </summary>
		/// <param name="lplf">A pointer to a LOGFONT structure that defines
		/// the characteristics of the logical font.</param>
		/// <returns>
		/// If the function succeeds, the return value is a handle that identifies a
		/// compatible logical font.
		/// If the function fails, the return value is NULL</returns>
		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr CreateFontIndirect([In, MarshalAs(UnmanagedType.LPStruct)] LOGFONT lplf);

		/// <summary>
		/// Delete a logical pen, brush, font, bitmap, region, or palette, freeing all system 
		/// resources associated with the object.
		/// </summary>
		/// <param name="handle">A handle to a logical pen, brush, font, bitmap, region,
		/// or palette to delete.</param>
		/// <returns>
		/// Returns true if the function succeeds, or false if the specified handle is not valid.</returns>
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr handle);

		/// <summary>
		/// Fills the specified buffer with text metrics for the currently selected font.
		/// </summary>
		/// <param name="hdc">Handle to a device context.</param>
		/// <param name="lptm">Pointer to the TEXTMETRIC structure that receives text metrics.</param>
		/// <returns>
		/// If the function succeeds, the return value is true.
		/// If the function fails, the return value is false.</returns>
		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern bool GetTextMetrics(IntPtr hdc, [In, MarshalAs(UnmanagedType.LPStruct)] TEXTMETRIC lptm);

		/// <summary>
		/// Select an object into the specified device context. The new object replaces the previous
		/// object of the same type.
		/// </summary>
		/// <param name="hdc">HDC, handle to device context</param>
		/// <param name="obj">HGDIOBJ, object handle to select. The specified object must have been
		/// created by using one of the following functions. bitmap, brush, font, region, pen</param>
		/// <returns>If the selected object is not a region and the function succeeds, the return value
		/// is the handle of the object being replaced. If the selected object is a region and the function
		/// succeeds, the return value is either SIMPLEREGION, COMPLEXREGION, NULLREGION. If an error
		/// occurs and the selected object is not a region, the return value is NULL.</returns>
		[DllImport("gdi32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

		/// <summary>
		/// Draws formatted text in the specified rectangle. It formats the text according 
		/// to the specified method (expanding tabs, justifying characters, breaking lines, and so forth).
		/// </summary>
		/// <param name="hdc">Handle to a device context.</param>
		/// <param name="lpStr">Pointer to a buffer that contains the string to draw.</param>
		/// <param name="nCount">Length of the string. If nCount is -1, then the string is assumed
		/// to be null-terminated and the length is calculated automatically.</param>
		/// <param name="lpRect">Pointer to be a RECT structure that contains the rectangle (in logical coordinates)
		/// in which the text is to be formatted.</param>
		/// <param name="wFormat">Specifies the method of formatting the text.</param>
		/// <returns>If the function succeeds, the return value is the height of the text in logical units.
		/// If the function fails, the return value is zero.</returns>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern int DrawText(IntPtr hdc, String lpStr, Int32 nCount,
			[In, MarshalAs(UnmanagedType.LPStruct)] RECT lpRect, Int32 wFormat);

		/// <summary>
		/// The GetDeviceCaps function retrieves device-specific information about a specified device.
		/// </summary>
		/// <param name="hdc">[in] HDC. Handle to the DC.</param>
		/// <param name="nIndex">[in] int. Constant that specifies the item to return and can be one of the
		/// constants listed in the table below.</param>
		/// <returns>If the function succeeds, the return value is the requested value.
		/// If the function fails, the return value is zero. To get extended error information, call GetLastError.</returns>
		[DllImport("gdi32.dll")]
		public static extern int GetDeviceCaps(
			IntPtr hdc, // handle to device context
			int nIndex // index of capability
			);

		/// <summary>
		/// The SendMessage function sends the specified message to a window or windows. 
		/// </summary>
		/// <param name="hWnd">HWND. Handle to the window whose window procedure will receive the message. </param>
		/// <param name="msg">UINT. Specifies the message to be sent.</param>
		/// <param name="wParam">WPARAM. Specifies additional message-specific information.</param>
		/// <param name="lParam">LPARAM. Specifies additional message-specific information.</param>
		/// <returns>The return value specifies the result of the message processing;
		/// it depends on the message sent.</returns>
		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
			// lParam is actually a pointer to a FORMATRANGE struct,
			// or IntPtr.Zero if just erasing cached format info
	
		/// <summary>
		/// Convert a font height specified in hundredth of an inch to twips. Twips is the
		/// unit that rtb uses and one inch equals 1440 twips.
		/// </summary>
		/// <param name="n">Height in hundredth of an inch</param>
		/// <returns>Height in twips</returns>
		public static int HundredthInchToTwips(int n) {
			// 1440 twips per inch divided by 100 gives 14.4 twips per hundredth of an inch, so 100
			// becomes 1440 and 85 becomes 1224. The cast truncates toward zero, so any fractional
			// twip is dropped rather than rounded.
			return (int)((double)n * 14.4);
		}

		/// <summary>
		/// Measure or render the specified character range of the rich text control on the device
		/// </summary>
		/// <param name="pageBounds">Bounds of the page</param>
		/// <param name="pageMargins">Margins of the page</param>
		public static int FormatRange(IntPtr rtbHandle,
			string text,
			bool samoIzchislenie,
			IntPtr hdc,
			Rectangle pageBounds,
			Rectangle pageMargins,
			int charFrom,
			int charTo
			) {
			CHARRANGE range;
			// cpMin and cpMax are character positions in the control's text, and the control
			// formats only the characters between them.
			range.cpMin = charFrom;
			range.cpMax = charTo;

			// Set the area for display.
			RECT rc = new RECT();
			// The page margins are treated as the rectangle the text is laid out in, while
			// pageBounds below becomes the whole page. Both are given in hundredths of an inch and
			// must be converted, because the rich text control works in twips.
			rc.Top = HundredthInchToTwips(pageMargins.Top);
			rc.Bottom = HundredthInchToTwips(pageMargins.Bottom);
			rc.Left = HundredthInchToTwips(pageMargins.Left);
			rc.Right = HundredthInchToTwips(pageMargins.Right);

			// Set the area for rendering.
			RECT rcPage = new RECT();
			rcPage.Top = HundredthInchToTwips(pageBounds.Top);
			rcPage.Bottom = HundredthInchToTwips(pageBounds.Bottom);
			rcPage.Left = HundredthInchToTwips(pageBounds.Left);
			rcPage.Right = HundredthInchToTwips(pageBounds.Right);

			// Fill in the FORMATRANGE.
			FORMATRANGE fmtRange;
			fmtRange.chrg = range;	 // Indicate character from to character to 
			// The same device context is used for layout and for output, so the text is measured
			// with the metrics of the device it will be drawn on.
			fmtRange.hdc = hdc;		     // Use the same DC for measuring and rendering
			fmtRange.hdcTarget = hdc;     // Point at target device context.
			fmtRange.rc = rc;		     // Indicate size of area.
			fmtRange.rcPage = rcPage;    // Indicate size of whole page.

			// при samoIzchislenie текст только измеряется (wParam = 0),
			// иначе он выводится на устройство (wParam = 1)
			int render = samoIzchislenie ? 0 : 1;
			// The struct is copied into unmanaged memory because SendMessage takes lParam as a raw
			// pointer. The block is freed right after the call, which works only because
			// SendMessage returns after the control has finished with the struct.
			IntPtr lparam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
			// false is passed because the freshly allocated block holds no earlier structure whose
			// contents would need releasing first.
			Marshal.StructureToPtr(fmtRange, lparam, false);
			// wParam 0 only measures the range and wParam 1 renders it onto hdc. The return value
			// is the index of the first character that did not fit, so a caller printing several
			// pages passes it back as charFrom for the next page.
			int result = Win32GDI.SendMessage(rtbHandle, EM_FORMATRANGE, render, lparam);
			// If SendMessage throws, this line is skipped and the block is not freed, since there
			// is no try/finally.
			Marshal.FreeCoTaskMem(lparam);

			return result;
		}

		/// <summary>
		/// Free cache associated with rich text control
		/// </summary>
		public static void FormatRangeDone(IntPtr rtbHandle) {
			// Освобождение памяти, выделенной richTextBox1
			IntPtr lParam = new IntPtr(0); // lParam должен быть равен 0				
			// Sending EM_FORMATRANGE with a zero lParam releases the formatting information the
			// control cached during earlier FormatRange calls. It should follow the last
			// FormatRange call of a print job.
			Win32GDI.SendMessage(rtbHandle, Win32GDI.EM_FORMATRANGE, 0, lParam);
		}
	} // class Win32GDI
} // namespace Zaplati.Pechat
