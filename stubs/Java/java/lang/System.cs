// Stand-in for java.lang.System (the Java class library, served by IKVM in the product).
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace java.lang
{
    public sealed class System
    {
        private System() { }

        private static readonly global::System.DateTime Epoch = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc);
        private static readonly java.util.Properties _props = initProperties();

        private static java.util.Properties initProperties()
        {
            var p = new java.util.Properties();
            bool windows = Path.DirectorySeparatorChar == '\\';
            p.setProperty("java.io.tmpdir", Path.GetTempPath());
            p.setProperty("user.home", global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.UserProfile));
            p.setProperty("user.name", global::System.Environment.UserName);
            p.setProperty("user.dir", global::System.Environment.CurrentDirectory);
            p.setProperty("os.name", windows ? "Windows " + global::System.Environment.OSVersion.Version.Major : global::System.Environment.OSVersion.Platform.ToString());
            p.setProperty("os.version", global::System.Environment.OSVersion.Version.ToString());
            p.setProperty("os.arch", global::System.Environment.Is64BitProcess ? "amd64" : "x86");
            p.setProperty("line.separator", global::System.Environment.NewLine);
            p.setProperty("file.separator", Path.DirectorySeparatorChar.ToString());
            p.setProperty("path.separator", Path.PathSeparator.ToString());
            p.setProperty("file.encoding", global::System.Text.Encoding.Default.WebName);
            p.setProperty("java.version", "1.8.0");
            p.setProperty("java.library.path", global::System.AppDomain.CurrentDomain.BaseDirectory);
            var culture = global::System.Globalization.CultureInfo.CurrentCulture;
            p.setProperty("user.language", culture.TwoLetterISOLanguageName);
            if (!culture.IsNeutralCulture && culture.Name.Contains("-"))
                p.setProperty("user.country", culture.Name.Substring(culture.Name.IndexOf('-') + 1));
            return p;
        }

        public static readonly java.io.InputStream @in = new ikvm.io.InputStreamWrapper(global::System.Console.OpenStandardInput());
        public static readonly java.io.PrintStream @out = new java.io.PrintStream(new ikvm.io.OutputStreamWrapper(global::System.Console.OpenStandardOutput()));
        public static readonly java.io.PrintStream err = new java.io.PrintStream(new ikvm.io.OutputStreamWrapper(global::System.Console.OpenStandardError()));

        public static long currentTimeMillis() => (long)(global::System.DateTime.UtcNow - Epoch).TotalMilliseconds;

        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            if (src == null || dest == null) throw new NullPointerException();
            var s = src as global::System.Array;
            var d = dest as global::System.Array;
            if (s == null || d == null) throw new ArrayStoreException();
            if (srcPos < 0 || destPos < 0 || length < 0 || srcPos + length > s.Length || destPos + length > d.Length)
                throw new ArrayIndexOutOfBoundsException("arraycopy: last source index " + (srcPos + length) + " out of bounds");
            try { global::System.Array.Copy(s, srcPos, d, destPos, length); }
            catch (global::System.ArrayTypeMismatchException e) { throw new ArrayStoreException(e.Message); }
            catch (global::System.InvalidCastException e) { throw new ArrayStoreException(e.Message); }
        }

        public static string getProperty(string key) => _props.getProperty(key);
        public static string getProperty(string key, string def) => _props.getProperty(key, def);
        public static string setProperty(string key, string value) => (string)_props.setProperty(key, value);
        public static java.util.Properties getProperties() => _props;
        public static string lineSeparator() => global::System.Environment.NewLine;

        public static string getenv(string name) => global::System.Environment.GetEnvironmentVariable(name);

        public static java.util.Map getenv()
        {
            var map = new java.util.HashMap();
            foreach (DictionaryEntry e in global::System.Environment.GetEnvironmentVariables()) map.put(e.Key, e.Value);
            return java.util.Collections.unmodifiableMap(map);
        }

        public static void exit(int status) => global::System.Environment.Exit(status);
        public static void gc() => global::System.GC.Collect();

        public static void loadLibrary(string libname) => loadLibrary(libname, null);

        /// <summary>Loads a native library from the library paths (java.library.path, daltedor.library.path, the
        /// application folder) so later P/Invoke calls bind to it.</summary>
        public static void loadLibrary(string libname, ikvm.@internal.CallerID callerID)
        {
            bool windows = Path.DirectorySeparatorChar == '\\';
            string file = windows ? libname + ".dll" : "lib" + libname + ".so";
            foreach (var key in new[] { "java.library.path", "daltedor.library.path" })
            {
                string paths = getProperty(key);
                if (paths == null) continue;
                foreach (var dir in paths.Split(Path.PathSeparator))
                {
                    if (dir.Length == 0) continue;
                    string candidate = Path.Combine(dir, file);
                    if (File.Exists(candidate) && load(candidate, windows)) return;
                }
            }
            if (windows && LoadLibrary(file) != global::System.IntPtr.Zero) return;
            throw new UnsatisfiedLinkError("no " + libname + " in java.library.path");
        }

        public static void load(string filename)
        {
            if (!load(filename, Path.DirectorySeparatorChar == '\\')) throw new UnsatisfiedLinkError("Can't load library: " + filename);
        }

        private static bool load(string path, bool windows)
        {
            try { return (windows ? LoadLibrary(path) : dlopen(path, 2)) != global::System.IntPtr.Zero; }
            catch (global::System.DllNotFoundException) { return false; }
            catch (global::System.EntryPointNotFoundException) { return false; }
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern global::System.IntPtr LoadLibrary(string fileName);

        [DllImport("libdl.so.2")]
        private static extern global::System.IntPtr dlopen(string fileName, int flags);
    }
}
