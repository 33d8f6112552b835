// Stand-in for java.io.File (the Java class library, served by IKVM in the product).
using System.IO;

namespace java.io
{
    public class File : java.lang.Object
    {
        public static readonly char separatorChar = Path.DirectorySeparatorChar;
        public static readonly string separator = separatorChar.ToString();

        private static System.Collections.Generic.List<string> _deleteOnExit;

        private readonly string _path;

        public File(string pathname)
        {
            if (pathname == null) throw new java.lang.NullPointerException();
            _path = normalize(pathname);
        }

        public File(string parent, string child)
        {
            if (child == null) throw new java.lang.NullPointerException();
            _path = parent == null ? normalize(child) : normalize(normalize(parent) + separatorChar + child);
        }

        public File(File parent, string child) : this(parent?._path, child) { }

        // Both slashes count as separators (the product runs on Windows); repeated and trailing ones are dropped.
        private static string normalize(string p)
        {
            p = p.Replace('\\', separatorChar).Replace('/', separatorChar);
            var sb = new System.Text.StringBuilder(p.Length);
            for (int i = 0; i < p.Length; i++)
            {
                if (p[i] == separatorChar && sb.Length > 0 && sb[sb.Length - 1] == separatorChar && !(sb.Length == 1 && separatorChar == '\\')) continue;
                sb.Append(p[i]);
            }
            if (sb.Length > 1 && sb[sb.Length - 1] == separatorChar && !(sb.Length == 3 && sb[1] == ':')) sb.Length--;
            return sb.ToString();
        }

        public virtual string getPath() => _path;

        public virtual string getName()
        {
            int i = _path.LastIndexOf(separatorChar);
            return i < 0 ? _path : _path.Substring(i + 1);
        }

        public virtual string getParent()
        {
            int i = _path.LastIndexOf(separatorChar);
            if (i < 0) return null;
            return i == 0 ? _path.Substring(0, 1) : _path.Substring(0, i);
        }

        public virtual string getAbsolutePath() => _path.Length == 0 ? Directory.GetCurrentDirectory() : Path.GetFullPath(_path);

        public virtual File getAbsoluteFile() => new File(getAbsolutePath());

        public virtual bool exists() => System.IO.File.Exists(_path) || Directory.Exists(_path);

        public virtual bool isDirectory() => Directory.Exists(_path);

        public virtual bool isFile() => System.IO.File.Exists(_path);

        public virtual bool isHidden() => getName().StartsWith(".") || (exists() && (System.IO.File.GetAttributes(_path) & FileAttributes.Hidden) != 0);

        public virtual long length() => isFile() ? new FileInfo(_path).Length : 0L;

        public virtual long lastModified()
        {
            if (!exists()) return 0L;
            return (long)(System.IO.File.GetLastWriteTimeUtc(_path) - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;
        }

        public virtual bool delete()
        {
            try
            {
                if (Directory.Exists(_path))
                {
                    if (Directory.EnumerateFileSystemEntries(_path).GetEnumerator().MoveNext()) return false;
                    Directory.Delete(_path);
                    return true;
                }
                if (!System.IO.File.Exists(_path)) return false;
                System.IO.File.Delete(_path);
                return true;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        public virtual void deleteOnExit()
        {
            lock (typeof(File))
            {
                if (_deleteOnExit == null)
                {
                    _deleteOnExit = new System.Collections.Generic.List<string>();
                    System.AppDomain.CurrentDomain.ProcessExit += (s, e) =>
                    {
                        for (int i = _deleteOnExit.Count - 1; i >= 0; i--) new File(_deleteOnExit[i]).delete();
                    };
                }
                _deleteOnExit.Add(getAbsolutePath());
            }
        }

        public virtual bool mkdir()
        {
            if (exists()) return false;
            string parent = getParent();
            if (parent != null && !Directory.Exists(parent)) return false;
            try { Directory.CreateDirectory(_path); return true; }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException) { return false; }
        }

        public virtual bool mkdirs()
        {
            if (exists()) return false;
            try { Directory.CreateDirectory(_path); return true; }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException) { return false; }
        }

        public virtual bool createNewFile()
        {
            try
            {
                using (new FileStream(_path, FileMode.CreateNew)) { }
                return true;
            }
            catch (System.IO.IOException) when (exists())
            {
                return false;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                throw new IOException(e.Message);
            }
        }

        public virtual bool renameTo(File dest)
        {
            try
            {
                if (Directory.Exists(_path)) Directory.Move(_path, dest._path);
                else System.IO.File.Move(_path, dest._path);
                return true;
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        public virtual bool setReadOnly()
        {
            if (!System.IO.File.Exists(_path)) return Directory.Exists(_path);
            System.IO.File.SetAttributes(_path, System.IO.File.GetAttributes(_path) | FileAttributes.ReadOnly);
            return true;
        }

        private string[] list()
        {
            if (!Directory.Exists(_path)) return null;
            string[] entries = Directory.GetFileSystemEntries(_path);
            for (int i = 0; i < entries.Length; i++) entries[i] = Path.GetFileName(entries[i]);
            return entries;
        }

        public virtual File[] listFiles()
        {
            string[] names = list();
            return names == null ? null : System.Array.ConvertAll(names, n => new File(this, n));
        }

        public virtual File[] listFiles(FilenameFilter filter)
        {
            string[] names = list();
            if (names != null && filter != null) names = System.Array.FindAll(names, n => filter.accept(this, n));
            return names == null ? null : System.Array.ConvertAll(names, n => new File(this, n));
        }

        public virtual File[] listFiles(FileFilter filter)
        {
            File[] files = listFiles();
            if (files == null || filter == null) return files;
            return System.Array.FindAll(files, f => filter.accept(f));
        }

        // file:/abs/path, '/' separated, with a trailing '/' for a directory; nothing escaped, as Java's toURL.
        public virtual java.net.URL toURL()
        {
            string path = getAbsolutePath().Replace(separatorChar, '/');
            if (!path.StartsWith("/")) path = "/" + path;
            if (isDirectory() && !path.EndsWith("/")) path += "/";
            return new java.net.URL("file:" + path);
        }

        public static File createTempFile(string prefix, string suffix) => createTempFile(prefix, suffix, null);

        public static File createTempFile(string prefix, string suffix, File directory)
        {
            if (prefix == null || prefix.Length < 3) throw new java.lang.IllegalArgumentException("Prefix string too short");
            string dir = directory != null ? directory._path : java.lang.System.getProperty("java.io.tmpdir") ?? Path.GetTempPath();
            var rnd = new System.Random();
            while (true)
            {
                var f = new File(dir, prefix + (uint)rnd.Next() + (suffix ?? ".tmp"));
                if (f.createNewFile()) return f;
            }
        }

        public override bool equals(object obj) => obj is File f && string.Equals(_path, f._path, separatorChar == '\\' ? System.StringComparison.OrdinalIgnoreCase : System.StringComparison.Ordinal);

        public override int hashCode() => (separatorChar == '\\' ? _path.ToLowerInvariant() : _path).GetHashCode() ^ 1234321;

        public override string toString() => _path;
    }
}
