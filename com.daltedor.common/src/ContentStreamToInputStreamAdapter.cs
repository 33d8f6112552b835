/*
 * Adapts a ContentInputStream to java.io.InputStream so that Java stream APIs can consume it. Each
 * read and close forwards to the wrapped stream. A ContentIOException is rethrown as a
 * java.io.IOException with the original as its cause. A wrapped read that returns 0 bytes is
 * reported as end of stream (-1), and mark/reset is declared unsupported.
 */
using System.Runtime.CompilerServices;
using com.daltedor.contentlibrary;

namespace com.daltedor.common
{
    public class ContentStreamToInputStreamAdapter : java.io.InputStream
    {
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Private | IKVM.Attributes.Modifiers.Final)]
        private ContentInputStream _stream;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 162, 112, 158, 98 })]
        public override int read(byte[] b, int off, int len)
        {
            try
            {
                int count = this._stream.read(b, off, len);
                // A count of 0 becomes the InputStream end-of-stream value. For example, a read
                // yielding 5 bytes returns 5, and a following read yielding 0 returns -1.
                return count == 0 ? -1 : count;
            }
            catch (ContentIOException e)
            {
                throw new java.io.IOException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTable(new byte[] { 159, 139, 98, 137, 104 })]
        public ContentStreamToInputStreamAdapter(ContentInputStream stream)
        {
            this._stream = stream;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 137, 66, 136, 127, 8, 99, 154, 99
        })]
        public override int read()
        {
            // Each call allocates a new one-byte buffer.
            byte[] b = new byte[1];
            try
            {
                if (this._stream.read(b, 0, 1) == 0)
                {
                    return -1;
                }

                // A C# byte is unsigned, so the returned value lies in 0..255 as InputStream
                // requires and never collides with -1.
                return b[0];
            }
            catch (ContentIOException e)
            {
                throw new java.io.IOException(e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [IKVM.Attributes.LineNumberTable(33)]
        public override int read(byte[] b)
        {
            // Reads into the whole array starting at offset 0, through the three-argument read and
            // its end-of-stream rule.
            return read(b, 0, b.Length);
        }

        [IKVM.Attributes.LineNumberTable(49)]
        public override bool markSupported()
        {
            // Callers such as buffering readers can't rely on mark and reset with this stream.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
        [IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 129, 162, 159, 1, 98, 141
        })]
        public override void close()
        {
            try
            {
                // Closing the adapter also closes the wrapped stream.
                _stream.close();
            }
            catch (ContentIOException e)
            {
                throw new java.io.IOException(e);
            }
        }
    }
}
