using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace com.daltedor.utils.ui
{
    /// <summary>
    /// The gdi32 calls the dialog skinning makes. Colours are Win32 COLORREFs (0x00BBGGRR).
    /// </summary>
    internal static class Gdi32
    {
        public static int toWin32Color(Color color)
        {
            return ColorTranslator.ToWin32(color);
        }

        [DllImport("gdi32.dll")]
        public static extern int SetTextColor(IntPtr hdc, int color);

        [DllImport("gdi32.dll")]
        public static extern int SetBkColor(IntPtr hdc, int color);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateSolidBrush(int color);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
