/*
 * Default list appearance: font size 9, white background, black text; any code may change these
 * statics.
 */
using System.Windows.Forms;
namespace Zaplati.ZPGlobal
{
    public static class OpciiUI
    {
        public static float lstFontSize = 9;
        public static System.Drawing.Color lstCvqtFon = System.Drawing.Color.White;
        public static System.Drawing.Color lstCvqtText = System.Drawing.Color.Black;
    }

}
