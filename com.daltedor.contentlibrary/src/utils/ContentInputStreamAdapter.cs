/*
 * Presents one stream, or two streams read back to back, as a ContentInputStream, optionally tied
 * to a WebResponse whose ContentLength then gives the size. The position is tracked across the
 * pair by counting the bytes read from the first stream. Every IOException is rethrown as
 * ContentIOException.
 */
using System.IO;
using System.Net;



namespace com.daltedor.contentlibrary.utils
{
    public class ContentInputStreamAdapter : ContentInputStream
    {
        private Stream _s1;
        private Stream _s2;
        private Stream _activeStream;
        /// <summary>
        /// Bytes consumed from s1; once reading has moved to s2, this is the offset at which s2
        /// begins.
        /// </summary>
        private long _s1KnownLength;
        private System.Net.WebResponse _response;

        public ContentInputStreamAdapter(Stream s, System.Net.WebResponse response)
            : this(s, null, response)
        {

        }

        public ContentInputStreamAdapter(Stream s1, Stream s2, System.Net.WebResponse response)
        {
            this._activeStream = this._s1 = s1;
            this._s2 = s2;
            this._response = response; 
        }

        /// <summary>
        /// Example: with len 100, if s1 returns 30, the other 70 bytes are requested from s2 into
        /// buf at off + 30, and later reads go only to s2.
        /// </summary>
        public int read(byte[] buf, int off, int len)
        {
            try
            {
                int count = _activeStream.Read(buf, off, len);

                if (_activeStream == _s1 && count > 0)
                    _s1KnownLength += count;

                if (count == len || _activeStream == _s2 || _s2 == null)
                    return count;

                if (count == -1)
                    count = 0;

                _activeStream = _s2;

                return count + _activeStream.Read(buf, off + count, len - count);
            }
            catch (System.IO.IOException ex)
            {
                throw new ContentIOException(ex.Message, ex);
            }
        }

        /// <returns>the size of file in bytes</returns>
        public long getSize()
        {
            // With a response, its ContentLength is used; otherwise the lengths of the streams
            // present are summed.
            return _response == null ? _s1.Length + (_s2 != null ? _s2.Length : 0) : _response.ContentLength;
        }

        /// <summary>
        /// Closes the stream
        /// </summary>
        public void close()
        {
            try
            {
                _s1.Close();
                if (_s2 != null)
                    _s2.Close();
                if (_response != null)
                    _response.Close();
                _response = null;
            }
            catch (System.IO.IOException ex)
            {
                throw new ContentIOException(ex.Message, ex);
            }
        }

        /// <returns>True if seek operation succeed - during read operations</returns>
        public bool hasPosition()
        {
            try
            {
                // Position can be set only if every stream present can seek.
                return _s1.CanSeek && (_s2 == null || _s2.CanSeek);
            }
            catch (System.IO.IOException ex)
            {
                throw new ContentIOException(ex.Message, ex);
            }
        }

        public long getPosition()
        {
            try
            {
                // Example: 500 bytes counted from s1 and s2 at 20 give 520.
                return _activeStream == _s1 ? _s1.Position : _s1KnownLength + _s2.Position;
            }
            catch (System.IO.IOException ex)
            {
                throw new ContentIOException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Positions up to the s1 count go to s1 and rewind s2 to 0. Beyond that count, s2 is used
        /// if it is already active or if pos reaches s1's length; otherwise s1 moves forward.
        /// Example: s1 length 500 and pos 700 while on s1 set the count to 500 and s2 to 200.
        /// </summary>
        public void setPosition(long pos)
        {
            try
            {
                if (_s2 == null || pos <= _s1KnownLength)
                {
                    _activeStream = _s1;
                    _s1.Position = _s1KnownLength = pos;
                    if (_s2 != null && _s2.CanSeek)
                        _s2.Position = 0;
                }
                else if (_activeStream == _s2 ||
                         pos >= _s1.Length)
                {
                    if (_activeStream == _s1)
                    {
                        _s1KnownLength = _s1.Length;
                        _activeStream = _s2;
                    }
                    _s2.Position = pos - _s1KnownLength;
                }
                else
                {
                    _activeStream = _s1;
                    _s1.Position = _s1KnownLength = pos;
                }
            }
            catch (System.IO.IOException ex)
            {
                throw new ContentIOException(ex.Message, ex);
            }
        }
    }
}
