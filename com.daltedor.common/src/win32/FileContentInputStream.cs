/*
 * Serves a file on disk as a seekable ContentInputStream backed by a read-only RandomAccessFile,
 * converting every IOException from reading, seeking and closing into ContentIOException. The
 * file's length is read once when it is opened, and closing the stream also deletes the file.
 */
using System;
using com.daltedor.contentlibrary;
using java.io;
using java.util.logging;

namespace com.daltedor.common.win32
{
    public class FileContentInputStream : java.lang.Object, ContentInputStream
    {
        private static java.util.logging.Logger Log = Logger.getLogger(((java.lang.Class)typeof(FileContentInputStream)).getName());

        private RandomAccessFile _randomAccessFile;

        private long _fileLength;

        private File _file;

        public FileContentInputStream(File file)
        {
            // Opened read-only; construction fails if the file cannot be opened, and the length is
            // captured right afterwards.
            _randomAccessFile = new RandomAccessFile(file.getAbsolutePath(), "r");
            _file = file;
            _fileLength = _randomAccessFile.length();
        }

        public FileContentInputStream(String fullpath) : this(new File(fullpath))
        {
        }

        private ContentIOException wrapJavaException(IOException jex)
        {
            return new ContentIOException (CommonMessages.JavaExceptionOccurred, jex);
        }

        public virtual int read(byte[] buf, int off, int len)
        {
            try
            {
                // Returns the number of bytes read, or -1 at end of file, and advances the
                // position that getPosition reports.
                return _randomAccessFile.read(buf, off, len);
            }
            catch (IOException ex)
            {
                throw wrapJavaException(ex);
            }
        }

        public virtual long getSize()
        {
            // Cached at construction, so later growth or truncation of the file is not reflected.
            return _fileLength;
        }

        public virtual void close()
        {
            try
            {
                Log.fine("Close ContentInputStream for " + _file.getAbsolutePath());
                _randomAccessFile.close();
                // Deletion comes after closing because an open handle can block deletion on
                // Windows; if closing throws, the file is not deleted.
                _file.delete();
            }
            catch (IOException ex)
            {
                throw wrapJavaException(ex);
            }
        }

        public virtual bool hasPosition()
        {
            return true;
        }

        public virtual long getPosition()
        {
            try
            {
                return _randomAccessFile.getFilePointer();
            }
            catch (IOException ex)
            {
                throw wrapJavaException(ex);
            }
        }

        public virtual void setPosition(long pos)
        {
            try
            {
                // Seeking past the end is allowed; a negative position raises IOException, which
                // is wrapped.
                _randomAccessFile.seek(pos);
            }
            catch (IOException ex)
            {
                throw wrapJavaException(ex);
            }
        }
    }
}
