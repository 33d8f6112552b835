/*
 * An IOException for content library failures; the message-only constructor passes a null inner
 * exception.
 */
using System;

namespace com.daltedor.contentlibrary
{
    public class ContentIOException : System.IO.IOException
    {
        public ContentIOException(string msg, Exception ex) : base(msg, ex) { }

        public ContentIOException(string msg) : this(msg, null) { }

    }
}
