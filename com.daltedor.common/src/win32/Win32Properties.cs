using org.eclipse.osgi.util;

namespace com.daltedor.common.win32
{
    /// <summary>
    /// Fixed texts of the Windows helpers (clipboard format names, shell and browser command patterns, window
    /// classes) and their messages; each field is filled from the bundle entry of the same name.
    /// </summary>
    public class Win32Properties : NLS
    {
        private const string BUNDLE_NAME = "com.daltedor.common.win32.win32";

        public static string FileContents;
        public static string FileDescriptorTransferFileNotFound;
        public static string FileDescriptorTransferReadFailed;
        public static string FileGroupDescriptor;
        public static string FileGroupDescriptorW;
        public static string FileName;
        public static string FileNameMap;
        public static string FileNameMapW;
        public static string FileNameW;
        public static string IECommandPattern;
        public static string IERegKey;
        public static string JScriptCommand;
        public static string NotesTileWindowClass;
        public static string Path;
        public static string RectangleWidth;
        public static string ShellExeScript;
        public static string ShellExeScriptParams;
        public static string ShellIDListArray;
        public static string ShellObjectOffsets;
        public static string URLParamaPattern;

        static Win32Properties()
        {
            NLS.initializeMessages(BUNDLE_NAME, ikvm.@internal.ClassLiteral<Win32Properties>.Value);
        }

        private Win32Properties()
        {
        }
    }
}
