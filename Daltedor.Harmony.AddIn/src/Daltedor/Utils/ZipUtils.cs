using System;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net;
using ICSharpCode.SharpZipLib.Zip;

namespace Daltedor.Utils
{
    public class ZipUtils
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The function creates a zip with name zipfile 
        /// compressed from the content described by the filenames list 
        /// </summary>
        /// <param name="filenames">The list of files to compress</param>
        /// <param name="zipfile">The zip file to create</param>
        public static void CreateZip(string[] filenames, string zipfile)
        {
            try
            {
                // When the culture reports OEM code page 1, entry names are encoded with code page
                // 850. ZipStrings.CodePage is static, so this stays in effect for later
                // archives in the process.
                if (Thread.CurrentThread.CurrentCulture.TextInfo.OEMCodePage == 1) ZipStrings.CodePage = 850;
                using (ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(zipfile)))
                {
// setting a comression level
                    zipOutputStream.SetLevel(9);
                    byte[] buffer = new byte[4096];

                    foreach (string file in filenames)
                    {
                        // Only the file name is kept. Two inputs with the same name in different
                        // folders produce duplicate entry names.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                        // Entries carry the time of zipping, not the file's own timestamp.
                        entry.DateTime = DateTime.Now;

                        zipOutputStream.PutNextEntry(entry);
                        using (FileStream fs = File.OpenRead(file))
                        {
                            int sourceBytes;
                            // The loop stops when Read returns 0. The last pass writes zero bytes.
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                zipOutputStream.Write(buffer, 0, sourceBytes);
                            }
                            while (sourceBytes > 0);
                        }
                    }
                    zipOutputStream.Finish();
                    zipOutputStream.Close();
                }
            }
            catch (Exception ex)
            {
                // Every error is logged and passed on to the caller. A partly
                // written zip file can remain.
                Log.Error("Exception during processing {0}", ex);
                throw;
            }
        }
    }
}
