/*
 * Packs a list of files into one zip archive on disk. createZip opens the output stream and calls
 * addFileToZip once per file; all entries share one CRC32 object, which is reset before each use.
 * Each entry is named by the file's bare name only, so two files with the same name in different
 * folders make the stream throw a duplicate-entry exception, which leads to the catch path below.
 * A null or empty array returns without creating any file.
 */
namespace com.daltedor.common
{
    #region Imports
    using com.daltedor.common.collections;
    #endregion
    
    
    /// <summary>
    /// <p>Java name: com/daltedor/common/ZipUtils</p>
    /// </summary>
    public class ZipUtils : global::java.lang.Object
    {
        
        private static global::java.util.logging.Logger Log;
        
        /// <summary>
        /// Reads the whole file into memory in one buffer sized from file.length(). It sets the
        /// entry's size and CRC before putNextEntry, then writes the bytes and closes the input in
        /// all cases.
        /// </summary>
        private static void addFileToZip(global::java.io.File file, global::java.util.zip.CRC32 crc, global::java.util.zip.ZipOutputStream zipStream)
        {
            byte[] data = new byte[(int)file.length()];
            global::java.io.FileInputStream input = new global::java.io.FileInputStream(file);
            try
            {
                input.read(data, 0, data.Length);
                global::java.util.zip.ZipEntry entry = new global::java.util.zip.ZipEntry(file.getName());
                entry.setSize((long)data.Length);
                // Reset is required because the same CRC32 instance carries over from the previous
                // file.
                crc.reset();
                crc.update(data);
                entry.setCrc(crc.getValue());
                zipStream.putNextEntry(entry);
                zipStream.write(data, 0, data.Length);
            }
            finally
            {
                input.close();
            }
        }
        
        static ZipUtils()
        {
            global::com.daltedor.common.ZipUtils.Log = global::java.util.logging.Logger.getLogger(global::ikvm.@internal.ClassLiteral<global::com.daltedor.common.ZipUtils>.Value.getName());
        }
        
        public ZipUtils()
        {
        }
        
        public static void createZip(global::java.io.File[] files, string zipfilename)
        {
            if (global::com.daltedor.common.collections.JColl.isNullOrEmpty((object[])files))
            {
                return;
            }
            try
            {
                global::java.util.zip.CRC32 crc = new global::java.util.zip.CRC32();
                global::java.util.zip.ZipOutputStream zipStream = new global::java.util.zip.ZipOutputStream(new global::java.io.FileOutputStream(zipfilename));
                try
                {
                    // Deflate level 6 on the 0–9 scale, a balance between speed and size.
                    zipStream.setLevel(6);
                    int i = 0;
                    while (i < files.Length)
                    {
                        global::com.daltedor.common.ZipUtils.addFileToZip(files[i], crc, zipStream);
                        i++;
                    }
                    // Finish writes the central directory; close in the finally also releases the
                    // file handle when a file fails partway.
                    zipStream.finish();
                }
                finally
                {
                    zipStream.close();
                }
            }
            catch (global::System.Exception t)
            {
                // Failures are logged, not thrown; a partly written archive is removed, so callers
                // tell from its absence that it was not written.
                global::com.daltedor.common.ZipUtils.Log.log(global::java.util.logging.Level.SEVERE, "", t);
                new global::java.io.File(zipfilename).delete();
            }
        }
    }
}
