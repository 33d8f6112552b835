/*
 * Sets up process-wide state for a native Windows shell helper. The static initializer creates the
 * class logger and loads the Shell32Lib native library. It does this only on Windows and when
 * JPlatformUtil.isJazzServerExtension is false, and it records success in libraryLoaded.
 * getInstance hands out one lazily created shared instance and refuses to create it while the
 * library is not loaded, so callers must obtain the object through it. The class is partial and
 * also exposes show-window and cookie flag constants.
 */
namespace com.daltedor.common.win32
{
    using System;
    using IKVM.Attributes;
    using java.util.logging;
    using Level = java.util.logging.Level;

    public partial class Shell32Wrapper : java.lang.Object
    {
        
        public const int SW_SHOW = 5;
        
        /// <summary>
        /// Bit flags that can be combined; 0x1 | 0x2000 gives 0x2001.
        /// </summary>
        public const int INTERNET_COOKIE_IS_SECURE = 0x1;
        
        public const int INTERNET_COOKIE_HTTPONLY = 0x2000;
        
        internal static Logger logger;
        
        /// <summary>
        /// Stays null until getInstance is called after a successful library load.
        /// </summary>
        private static Shell32Wrapper thisInstance;
        
        /// <summary>
        /// False on non-Windows platforms, in the server-extension case, or when loading failed.
        /// </summary>
        public static bool libraryLoaded;
        
        [System.Runtime.CompilerServices.SpecialName]
        private static ikvm.@internal.CallerID callerID;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void ClassInit() {
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTableAttribute(new byte[] {
            159, 133, 66, 104, 104, 177, 139})]
        public static Shell32Wrapper getInstance()
        {
            if (thisInstance == null)
            {
                // Nothing is cached on failure, so every call throws for as long as the library is
                // not loaded.
                if (!libraryLoaded)
                {
                    string err = "Native Shell32Lib library not loaded. Check the java.library.path system property.";
                    throw new java.lang.RuntimeException(err);
                }
                else
                {
                    thisInstance = new Shell32Wrapper();
                }
            }
            return thisInstance;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTableAttribute((ushort)8)]
        public Shell32Wrapper()
        {
        }
        
        [LineNumberTableAttribute(new byte[] {
            159, 139, 130, 250, 74, 111, 112, 191, 5, 
            98, 246, 42})]
        static Shell32Wrapper()
        {
            logger = Logger.getLogger(ikvm.@internal.ClassLiteral<Shell32Wrapper>.Value.getName(), getCallerID());
            try
            {
                // Skipping the load leaves libraryLoaded false, which makes getInstance throw
                // later.
                if (JPlatformUtil.isWindows() && !JPlatformUtil.isJazzServerExtension())
                {
                    java.lang.System.loadLibrary("Shell32Lib", getCallerID());
                    libraryLoaded = true;
                }
            }
            catch (java.lang.UnsatisfiedLinkError e)
            {
                // Only UnsatisfiedLinkError is caught, so class initialization still completes
                // with libraryLoaded false.
                logger.log(Level.SEVERE, "Failed to load native Shell32Wrapper library", e);
            }
        }
        /// <summary>
        /// Lazily creates and caches the caller identity used for logger lookup and library
        /// loading.
        /// </summary>
        internal static ikvm.@internal.CallerID getCallerID() {
            if ((object)callerID == null) callerID = new CallerID();
            return callerID;
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
        public static Logger LOG
        {
            // Returns the same logger as the internal field; the attribute hides this accessor
            // from Java callers.
            [HideFromJavaAttribute]
            get { return logger; }
        }

        private sealed class CallerID : ikvm.@internal.CallerID {
            internal CallerID() {}
        }
    }
}
