/*
 * Finds the program registered to open a document by its file extension. FindExecutable creates an
 * empty temporary file with the document's extension, asks the shell wrapper which executable
 * opens that file, and then deletes the file. The static Log gets lookup details only at FINE
 * level and I/O errors at SEVERE.
 */
using System;
using java.io;
using com.daltedor.common.win32;
using com.daltedor.utils;

namespace com.daltedor.common
{
    public sealed class DocumentAssociations
    {
#pragma warning disable 169

        private static java.util.logging.Logger Log;

#pragma warning restore 169

        
        static DocumentAssociations()
        {
            Log = java.util.logging.Logger.getLogger(typeof(DocumentAssociations).FullName);
        }

        public DocumentAssociations()
        {
        }

        public static string FindExecutable(string docUrl)
        {
            // A null or empty url is rejected before any temporary file is created.
            if (JTextUtil.IsNullOrEmpty(docUrl))
            {
                throw new java.lang.IllegalArgumentException("FindExecutable expects a url to the document to not be null or empty");
            }

            var executablePath = "";
            var dotIndex = docUrl.LastIndexOf('.');
            // For "C:\docs\report.pdf", dotIndex points at the last dot, so ext is ".pdf" with the
            // dot included; with no dot, ext stays empty.
            var ext = dotIndex >= 0 ? docUrl.Substring(dotIndex) : "";
            File tmpFile = null;
            try
            {
                tmpFile = File.createTempFile("findExecutable", ext);
                var shell32Wrapper = Shell32Wrapper.getInstance();
                executablePath = shell32Wrapper.FindExecutable(tmpFile.getAbsolutePath(), null);
                if (Log.isLoggable(java.util.logging.Level.FINE))
                {
                    var message = JTextUtil.format("DocumentAssociations: Executable {0} found for extension {1}.",
                        new object[] { executablePath != null ? executablePath : "not", ext });
                    Log.fine(message);
                }
            }
            catch (IOException exception)
            {
                // An IOException is logged rather than rethrown, so the method still returns
                // executablePath, which is empty if the lookup did not finish.
                Log.log(java.util.logging.Level.SEVERE, "Error finding executable for " + docUrl, exception);
            }
            catch (Exception ex)
            {
                // The no-association case is recognized only by this text in the exception message
                // and becomes an OpenNoApplication application error; any other exception
                // propagates unchanged.
                if (ex.Message.IndexOf("SE_ERR_NOASSOC") != -1)
                {
                    ExceptionUtils.throwApplicationException(CommonMessages.OpenNoApplication);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (tmpFile != null)
                {
                    // This runs on success and on every exception, so the temporary file, once
                    // created, is removed either way.
                    tmpFile.delete();
                }
            }
            return executablePath;
        }

    }
}
