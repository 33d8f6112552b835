// Stand-in for java.util.logging.FileHandler (the Java class library, served by IKVM in the product): writes to the
// file the pattern names (%t temp, %h home, %g generation, %u unique, %% percent) and rotates through count files
// once one reaches limit bytes.
using System.IO;

namespace java.util.logging
{
    public class FileHandler : StreamHandler
    {
        private readonly string _pattern;
        private readonly int _limit, _count;
        private long _size;
        // The file written now; formatters read it by reflection (the usage log writes its CSV header only into new files).
        private string fileName;

        public FileHandler(string pattern) : this(pattern, 0, 1, false) { }
        public FileHandler(string pattern, bool append) : this(pattern, 0, 1, append) { }
        public FileHandler(string pattern, int limit, int count) : this(pattern, limit, count, false) { }

        public FileHandler(string pattern, int limit, int count, bool append)
        {
            if (limit < 0 || count < 1 || pattern.Length < 1) throw new java.lang.IllegalArgumentException();
            _pattern = pattern;
            _limit = limit;
            _count = count;
            setFormatter(new SimpleFormatter());
            open(generation(0), append);
        }

        private string generation(int g)
        {
            var sb = new System.Text.StringBuilder();
            bool sawGeneration = false;
            for (int i = 0; i < _pattern.Length; i++)
            {
                char c = _pattern[i];
                if (c == '/' ) { sb.Append(Path.DirectorySeparatorChar); continue; }
                if (c != '%' || i + 1 >= _pattern.Length) { sb.Append(c); continue; }
                char n = _pattern[++i];
                switch (n)
                {
                    case 't': sb.Append(java.lang.System.getProperty("java.io.tmpdir").TrimEnd('/', '\\')); break;
                    case 'h': sb.Append(java.lang.System.getProperty("user.home")); break;
                    case 'g': sb.Append(g); sawGeneration = true; break;
                    case 'u': sb.Append(0); break;
                    case '%': sb.Append('%'); break;
                    default: sb.Append('%').Append(n); break;
                }
            }
            if (_count > 1 && !sawGeneration) sb.Append('.').Append(g);
            return sb.ToString();
        }

        private void open(string file, bool append)
        {
            try
            {
                var fs = new FileStream(file, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
                fileName = file;
                _size = fs.Length;
                setOutputStream(new ikvm.io.OutputStreamWrapper(fs));
            }
            catch (IOException e) { throw new java.io.IOException(e.Message, e); }
            catch (System.UnauthorizedAccessException e) { throw new java.io.IOException(e.Message, e); }
        }

        internal override void written(int bytes) => _size += bytes;

        public override void publish(LogRecord record)
        {
            lock (this)
            {
                base.publish(record);
                flush();
                if (_limit > 0 && _size >= _limit) rotate();
            }
        }

        private void rotate()
        {
            base.close();
            for (int g = _count - 2; g >= 0; g--)
            {
                string from = generation(g), to = generation(g + 1);
                if (!File.Exists(from)) continue;
                if (File.Exists(to)) File.Delete(to);
                File.Move(from, to);
            }
            open(generation(0), false);
        }
    }
}
