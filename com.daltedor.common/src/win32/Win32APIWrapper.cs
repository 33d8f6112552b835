/*
 * Holds the shared logger and Win32 change-notification constants, and loads the native
 * Kernel32Lib library once on Windows outside the Jazz server extension.
 */
namespace com.daltedor.common.win32 {
    using global::java.lang;
    using global::java.util.logging;
    
    
    public partial class Win32APIWrapper : global::java.lang.Object {
        
        internal static global::java.util.logging.Logger _LOG;
        
        private static global::com.daltedor.common.win32.Win32APIWrapper thisInstance;
        
        public static bool kernel32Loaded;
        
        /// <summary>
        /// The FILE_NOTIFY_CHANGE_* values are bit flags that can be ORed together; for example 1 |
        /// 2 | 16 = 19 watches file names, directory names and last-write times.
        /// </summary>
        public const int FILE_NOTIFY_CHANGE_FILE_NAME = 1;
        
        public const int FILE_NOTIFY_CHANGE_DIR_NAME = 2;
        
        public const int FILE_NOTIFY_CHANGE_ATTRIBUTES = 4;
        
        public const int FILE_NOTIFY_CHANGE_SIZE = 8;
        
        public const int FILE_NOTIFY_CHANGE_LAST_WRITE = 16;
        
        public const int FILE_NOTIFY_CHANGE_LAST_ACCESS = 32;
        
        public const int FILE_NOTIFY_CHANGE_CREATION = 64;
        
        public const int FILE_NOTIFY_CHANGE_SECURITY = 256;
        
        /// <summary>
        /// The FILE_ACTION_* values are single event codes, not flags; a rename reports 4 for the
        /// old name and 5 for the new one.
        /// </summary>
        public const int FILE_ACTION_ADDED = 1;
        
        public const int FILE_ACTION_REMOVED = 2;
        
        public const int FILE_ACTION_MODIFIED = 3;
        
        public const int FILE_ACTION_RENAMED_OLD_NAME = 4;
        
        public const int FILE_ACTION_RENAMED_NEW_NAME = 5;
        
        static Win32APIWrapper() {
            _LOG = global::java.util.logging.Logger.getLogger(((global::java.lang.Class)(typeof(global::com.daltedor.common.win32.Win32APIWrapper))).getName());
            try {
                // kernel32Loaded turns true only after loadLibrary returns. On other platforms, in
                // the server extension, or after a link error, it stays false.
                if ((JPlatformUtil.isWindows() && !JPlatformUtil.isJazzServerExtension())) {
                    global::java.lang.System.loadLibrary("Kernel32Lib");
                    kernel32Loaded = true;
                }
            }
            catch (global::java.lang.UnsatisfiedLinkError le) {
                // A link failure is logged, not rethrown, so class initialization still completes.
                _LOG.log(global::java.util.logging.Level.SEVERE, "Failed to load native kernel32 library", le);
            }
        }
        
        public Win32APIWrapper() : 
                base() {
        }
        
        public static global::java.util.logging.Logger LOG {
            get {
                return _LOG;
            }
        }
    }
}
