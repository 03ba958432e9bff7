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
    #endregion
}
