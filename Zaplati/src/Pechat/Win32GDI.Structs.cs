using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zaplati.Pechat
{
    #region Structs
    // See http://msdn.microsoft.com/en-us/library/bb787883.aspx
    [StructLayout(LayoutKind.Sequential)]
    public struct CHARRANGE
    {
        /// <summary>
        /// First and last character positions of the range to format.
        /// </summary>
        public int cpMin;
        public int cpMax;
    }

    // See http://msdn.microsoft.com/en-us/library/bb787875.aspx
    [StructLayout(LayoutKind.Sequential)]
    public struct FORMATRANGE
    {
        /// <summary>
        /// Sequential layout keeps the fields in the order the native rich edit structure expects.
        /// </summary>
        public IntPtr hdc;
        public IntPtr hdcTarget;
        public RECT rc;
        public RECT rcPage;
        public CHARRANGE chrg;
    }

    // See http://msdn.microsoft.com/en-us/library/dd162897.aspx
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        /// <summary>
        /// Left, top, right and bottom edges, in the units of the call that takes the rectangle.
        /// </summary>
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(System.Drawing.Rectangle r)
        {
            Left = r.Left;
            Top = r.Top;
            Right = r.Right;
            Bottom = r.Bottom;
        }
    }

    // See http://msdn.microsoft.com/en-us/library/dd145037.aspx
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public class LOGFONT
    {
        /// <summary>
        /// A class, so CreateFontIndirect receives a pointer to it.
        /// </summary>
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

    // See http://msdn.microsoft.com/en-us/library/dd145132.aspx
    [StructLayout(LayoutKind.Sequential)]
    public class TEXTMETRIC
    {
        /// <summary>
        /// A class of blittable fields only (the four characters are 16-bit WCHARs held as
        /// ushort), so the marshaller pins it and GetTextMetrics fills the object the caller holds.
        /// </summary>
        public int tmHeight;
        public int tmAscent;
        public int tmDescent;
        public int tmInternalLeading;
        public int tmExternalLeading;
        public int tmAveCharWidth;
        public int tmMaxCharWidth;
        public int tmWeight;
        public int tmOverhang;
        public int tmDigitizedAspectX;
        public int tmDigitizedAspectY;
        public ushort tmFirstChar;
        public ushort tmLastChar;
        public ushort tmDefaultChar;
        public ushort tmBreakChar;
        public byte tmItalic;
        public byte tmUnderlined;
        public byte tmStruckOut;
        public byte tmPitchAndFamily;
        public byte tmCharSet;
    }

    /// <summary>
    /// GetDeviceCaps indexes.
    /// </summary>
    public enum DeviceCap
    {
        LOGPIXELSX = 88,
        LOGPIXELSY = 90
    }
    #endregion
}
