namespace com.daltedor.contentlibrary {

/// <summary>
/// A readable, optionally seekable source of content used for uploads and downloads.
/// </summary>
public interface ContentInputStream {
    // same semantics as in InputStream
    [IKVM.Attributes.Throws(typeof(ContentIOException))]
    int read(byte[] buffer, int off, int len);

    /// <summary>
    /// Total length of the content in bytes.
    /// </summary>
    [IKVM.Attributes.Throws(typeof(ContentIOException))]
    long getSize();

    // true if neither read nor writePosition() can be called
    // like with streams that are connected to OutputStreams of other threads.

    bool hasPosition();

    // Allows random-access to the bytes of the ByteArray.
    // Allows resend of partial streams (multiple HTTP connections with partial
    // content-ranges).
    // Note: seek other than 'current' (through skip() or setPosition()) might
    // be expensive on
    // stream-like sources like socket-based http.
    [IKVM.Attributes.Throws(typeof(ContentIOException))]
    void setPosition(long pos);

    // Get the current position of the read pointer:
    // the number of bytes that were sent through read() or seek() method.
    [IKVM.Attributes.Throws(typeof(ContentIOException))]
    long getPosition();

    /// <summary>
    /// Releases the source. No reads should follow.
    /// </summary>
    [IKVM.Attributes.Throws(typeof(ContentIOException))]
    void close();
}
}
