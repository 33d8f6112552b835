using System;
using System.Runtime.InteropServices;
using System.Text;
using org.eclipse.swt.graphics;
using org.eclipse.swt.@internal.ole.win32;
using org.eclipse.swt.widgets;

namespace com.daltedor.common.shell
{
    /// <summary>
    /// A shell icon-overlay handler (the IShellIconOverlayIdentifier COM interface) behind a pointer:
    /// whether its overlay applies to a path, and the overlay icon it shows.
    /// </summary>
    public class IShellIconOverlayIdentifier : IUnknown
    {
        private const int ISIOI_ICONFILE = 1;
        private const int ISIOI_ICONINDEX = 2;
        private const int MAX_PATH = 260;

        private delegate int GetOverlayInfoFn(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder iconFile, int cchMax, out int index, out int flags);

        public IShellIconOverlayIdentifier(long address) : base(address)
        {
        }

        /// <summary>IsMemberOf (vtable slot 3) answers S_OK when the handler marks the path.</summary>
        public virtual bool IsMemberOf(string path)
        {
            return COMUtils.VtblCall(3, address, path, 0L) == COMUtils.S_OK;
        }

        /// <summary>
        /// The handler's overlay icon (GetOverlayInfo, vtable slot 4) as a small image, or null when the handler
        /// names no icon file or the icon cannot be read. The overlay is the same for every path.
        /// </summary>
        public virtual Image createOverlayImage(string path)
        {
            IntPtr vtable = Marshal.ReadIntPtr(new IntPtr(address));
            IntPtr fn = Marshal.ReadIntPtr(vtable, 4 * IntPtr.Size);
            var getOverlayInfo = (GetOverlayInfoFn)Marshal.GetDelegateForFunctionPointer(fn, typeof(GetOverlayInfoFn));
            var iconFile = new StringBuilder(MAX_PATH);
            if (getOverlayInfo(new IntPtr(address), iconFile, MAX_PATH, out int index, out int flags) != COMUtils.S_OK || (flags & ISIOI_ICONFILE) == 0)
            {
                return null;
            }
            IntPtr[] small = new IntPtr[1];
            if (ExtractIconEx(iconFile.ToString(), (flags & ISIOI_ICONINDEX) != 0 ? index : 0, null, small, 1) == 0 || small[0] == IntPtr.Zero)
            {
                return null;
            }
            try
            {
                using (var icon = System.Drawing.Icon.FromHandle(small[0]))
                using (var bitmap = icon.ToBitmap())
                using (var png = new System.IO.MemoryStream())
                {
                    bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    return new Image(Display.getDefault(), new java.io.ByteArrayInputStream(png.ToArray()));
                }
            }
            finally
            {
                DestroyIcon(small[0]);
            }
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int ExtractIconEx(string file, int index, IntPtr[] large, IntPtr[] small, int count);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr icon);
    }
}
