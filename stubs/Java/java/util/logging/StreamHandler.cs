// Stand-in for java.util.logging.StreamHandler (the Java class library, served by IKVM in the product): writes the
// formatted records to an output stream in the handler's encoding.
using System.Text;

namespace java.util.logging
{
    public class StreamHandler : Handler
    {
        private java.io.OutputStream _out;
        private bool _headWritten;

        public StreamHandler() { setFormatter(new SimpleFormatter()); }

        public StreamHandler(java.io.OutputStream @out, Formatter formatter)
        {
            setFormatter(formatter);
            _out = @out;
        }

        protected virtual void setOutputStream(java.io.OutputStream @out)
        {
            lock (this)
            {
                flushAndClose(true);
                _out = @out;
                _headWritten = false;
            }
        }

        private Encoding encoding() => getEncoding() == null ? Encoding.Default : java.lang.Charsets.forName(getEncoding());

        internal int write(string s)
        {
            byte[] data = encoding().GetBytes(s);
            _out.write(data, 0, data.Length);
            return data.Length;
        }

        public override void publish(LogRecord record)
        {
            lock (this)
            {
                if (_out == null || !isLoggable(record)) return;
                string msg;
                try { msg = getFormatter().format(record); }
                catch (System.Exception) { return; }
                if (!_headWritten) { written(write(getFormatter().getHead(this))); _headWritten = true; }
                written(write(msg));
            }
        }

        /// <summary>Told how many bytes each write added (FileHandler counts them for rotation).</summary>
        internal virtual void written(int bytes) { }

        public override void flush()
        {
            lock (this) _out?.flush();
        }

        public override void close()
        {
            lock (this) flushAndClose(true);
        }

        private void flushAndClose(bool close)
        {
            if (_out == null) return;
            if (!_headWritten) write(getFormatter().getHead(this));
            write(getFormatter().getTail(this));
            _out.flush();
            if (close) _out.close();
            _out = null;
        }
    }
}
