/*
 * Static helpers move data between Java-style streams, readers and files: copy pumps raw bytes
 * between two streams in 4096-byte chunks, convertStreamToString decodes a whole byte stream as
 * UTF-8 text, and writeToFile and copyFromFile move a StringBuffer's text to and from a file. Each
 * helper adds its own buffered wrappers, so callers can pass raw streams.
 */
using System;

using com.daltedor.common;
using System.IO;

namespace com.daltedor.common
{
    public class JStreamUtils : java.lang.Object
    {
        public JStreamUtils()
        {
        }
        public static void copy(java.io.InputStream @is, java.io.OutputStream os, bool closeStreams)
        {
            int @closeStreams_exp = closeStreams ? 1 : 0;
            // A null on either side returns at once, so the other, non-null stream stays open even
            // when closeStreams is true.
            if ((@is == null) || (os == null))
            {
                return;
            }
            // Wrapping only unbuffered streams avoids stacking a second buffer on one that already
            // has one.
            if (!(@is is java.io.BufferedInputStream))
            {
                @is = new java.io.BufferedInputStream(@is);
            }
            if (!(os is java.io.BufferedOutputStream))
            {
                os = new java.io.BufferedOutputStream(os);
            }
            int @count;
            byte[] data = new byte[4096];
            // read returns -1 at end of stream and may fill less than the array, so only count
            // bytes are written; a 5000-byte input writes 4096 and then 904.
            while ((@count = @is.read(data, 0, data.Length)) != -1)
            {
                os.write(data, 0, @count);
            }
            os.flush();
            if (@closeStreams_exp != 0)
            {
                @is.close();
                // Closing the buffered wrapper flushes pending bytes first; with closeStreams
                // false the flush after the copy loop pushes them through instead.
                os.close();
            }
        }

        public static string convertStreamToString(java.io.InputStream @is)
        {
            // A null stream gives an empty string rather than an exception.
            if (@is != null)
            {
                java.io.StringWriter writer = new java.io.StringWriter();
                char[] buffer = new char[1024];
                try
                {
                    // Bytes are decoded as UTF-8 whatever the platform's default charset.
                    java.io.Reader reader = new java.io.BufferedReader(new java.io.InputStreamReader(@is, "UTF-8"));

                    int n;
                    while ((n = reader.read(buffer)) != -1)
                    {
                        writer.write(buffer, 0, n);
                    }
                }
                finally
                {
                    // The caller's stream is closed even when decoding throws.
                    @is.close();
                }
                string @return = writer.toString();
                return @return;
            }
            else
            {
                return "";
            }
        }

        public static void writeToFile(java.io.File fileName, java.lang.StringBuffer strBuffer)
        {
            java.io.FileWriter fileWriter = null;
            java.io.BufferedWriter writer = null;
            try
            {
                fileWriter = new java.io.FileWriter(fileName);
                writer = new java.io.BufferedWriter(fileWriter);
                // The buffer's whole text is written in one call and replaces any earlier file
                // contents.
                writer.write(strBuffer.toString());
                writer.flush();
            }
            finally
            {
                if (fileWriter != null)
                {
                    fileWriter.close();
                }
                if (writer != null)
                {
                    writer.close();
                }
            }
        }

        public static bool copyFromFile(string fileName,
                java.lang.StringBuffer strBuffer)
        {
            java.io.BufferedReader reader = null;
            try
            {
                java.io.FileReader fileReader = new java.io.FileReader(fileName);
                reader = new java.io.BufferedReader(fileReader);
                int bufferSize = 8 * 1024;
                char[] readBuffer = new char[bufferSize];
                int nRead = 0;
                // Reading stops only when read returns -1; each pass appends just the nRead
                // characters actually read, keeping text already in strBuffer.
                while ((nRead = reader.read(readBuffer, 0, bufferSize)) >= 0)
                {
                    strBuffer.append(readBuffer, 0, nRead);
                }
                return true;
            }
            catch (java.lang.Exception)
            {
                // Any failure, including a missing file, gives false, and characters appended
                // before it stay in strBuffer.
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.close();
                }
            }
        }

    }
}
