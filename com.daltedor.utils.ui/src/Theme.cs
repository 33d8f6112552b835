using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace com.daltedor.utils.ui
{
    /// <summary>
    /// An open visual-style theme (uxtheme) for a class list such as "PreviewPane". Colours the
    /// theme does not define come back as the given default, or Color.Empty.
    /// </summary>
    public sealed class Theme : IDisposable
    {
        private IntPtr _handle;

        public Theme(string classList) : this(IntPtr.Zero, classList)
        {
        }

        public Theme(IntPtr window, string classList)
        {
            _handle = OpenThemeData(window, classList);
        }

        public Color GetColor(int part, int state, ThemeProperties property)
        {
            return GetColor(part, state, property, Color.Empty);
        }

        public Color GetColor(int part, int state, ThemeProperties property, Color defaultColor)
        {
            int colorRef;
            if (_handle == IntPtr.Zero || GetThemeColor(_handle, part, state, (int)property, out colorRef) != 0)
                return defaultColor;
            return ColorTranslator.FromWin32(colorRef);
        }

        public void Dispose()
        {
            if (_handle != IntPtr.Zero)
            {
                CloseThemeData(_handle);
                _handle = IntPtr.Zero;
            }
        }

        [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr OpenThemeData(IntPtr hWnd, string classList);

        [DllImport("uxtheme.dll")]
        private static extern int GetThemeColor(IntPtr hTheme, int partId, int stateId, int propId, out int color);

        [DllImport("uxtheme.dll")]
        private static extern int CloseThemeData(IntPtr hTheme);
    }
}
