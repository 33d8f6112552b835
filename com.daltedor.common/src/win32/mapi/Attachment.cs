/*
 * Reads an email attachment stored in an OLE storage through MapiObject property lookups keyed by
 * hexadecimal property tags, and can write its content to a temporary file. The data property is
 * either an embedded IStorage, which is treated as an attached message, or a byte array. getName
 * and save both branch on that type: an embedded message gets a ".msg" name and is written by
 * FileDescriptorTransfer, while raw bytes are written directly.
 */
namespace com.daltedor.common.win32.mapi {
    using global::java.io;
    using global::java.lang;
    using global::java.util.logging;
    using global::org.eclipse.swt.@internal.ole.win32;
    
    
    public class Attachment : global::com.daltedor.common.win32.mapi.MapiObject, global::com.daltedor.common.win32.mapi.IAttachment, global::com.daltedor.common.win32.mapi.IMapiObject, global::org.eclipse.ui.services.IDisposable {
        
        private static global::java.util.logging.Logger LOG;
        
        /// <summary>
        /// Header size for attachment or recipient property streams, matching the value
        /// getPropHeaderSize returns.
        /// </summary>
        private const int PROPERTIES_STREAM_HEADER_ATTACH_OR_RECIP = 8;
        
        private const string PR_ATTACH_DATA_BIN = "3701";
        
        private const string PR_ATTACH_DATA_OBJ = "3701";
        
        private const string PR_ATTACH_EXTENSION = "3703";
        
        private const string PR_ATTACH_LONG_FILE_NAME = "3707";
        
        private const string PR_ATTACH_FILENAME_W = "3704";
        
        private const string PR_ATTACH_LONG_PATH_NAME = "370D";
        
        private const string PR_ATTACH_MIME_TAG = "370E";
        
        private const string PR_ATTACHMENT_HIDDEN = "7FFE";
        
        public virtual object getData() {
            return getMapiProperty(PR_ATTACH_DATA_BIN);
        }
        
        /// <summary>
        /// Tries the long file name first and falls back to PR_ATTACH_FILENAME_W when that is null
        /// or empty. When the data is an IStorage, ".msg" is appended, so "Report" becomes
        /// "Report.msg".
        /// </summary>
        public virtual string getName() {
            string name = getMapiPropertyString(PR_ATTACH_LONG_FILE_NAME);
            if (global::com.daltedor.common.JTextUtil.IsNullOrEmpty(name)) {
                name = getMapiPropertyString(PR_ATTACH_FILENAME_W);
            }
            if ((getData() is global::org.eclipse.swt.@internal.ole.win32.IStorage)) {
                name = new global::java.lang.StringBuilder().append(name).append(".msg").toString();
            }
            return name;
        }
        
        static Attachment() {
            LOG = global::java.util.logging.Logger.getLogger(((global::java.lang.Class)(typeof(global::com.daltedor.common.win32.mapi.Attachment))).getName());
        }
        
        public Attachment(string storageFilePath) : 
                base(storageFilePath) {
        }
        
        public Attachment(global::org.eclipse.swt.@internal.ole.win32.IStorage storage) : 
                base(storage) {
        }
        
        protected internal override void loadStorage(global::org.eclipse.swt.@internal.ole.win32.IStorage storage) {
            LOG.fine("Reading attachment");
            base.loadStorage(storage);
        }
        
        public virtual string getPath() {
            return getMapiPropertyString(PR_ATTACH_LONG_PATH_NAME);
        }
        
        public virtual string getExtension() {
            return getMapiPropertyString(PR_ATTACH_EXTENSION);
        }
        
        public virtual bool isHidden() {
            return getMapiPropertyBoolean(PR_ATTACHMENT_HIDDEN);
        }
        
        public virtual string getContentType() {
            return getMapiPropertyString(PR_ATTACH_MIME_TAG);
        }
        
        /// <summary>
        /// Reports the 8-byte property stream header used for attachments, overriding the base
        /// class value.
        /// </summary>
        protected internal override int getPropHeaderSize() {
            return 8;
        }
        
        /// <summary>
        /// Writes the attachment to a new temporary file and returns it. It throws RuntimeException
        /// when the data is null, the name is empty, or writing fails.
        /// </summary>
        public virtual global::java.io.File save() {
            global::java.io.File fileRef = null;
            int retVal = 0;
            object data = getData();
            // With no data or an empty name, the try block is skipped, retVal stays 0 and the
            // check below throws.
            if ((data != null) 
                        && global::com.daltedor.common.JTextUtil.notEmpty(this.getName())) {
                try {
                    if ((data is global::org.eclipse.swt.@internal.ole.win32.IStorage)) {
                        fileRef = global::java.io.File.createTempFile("spexport", ".msg");
                        // saveStorageToFile returning 0 counts as success here.
                        retVal = (global::com.daltedor.common.win32.FileDescriptorTransfer.saveStorageToFile(((global::org.eclipse.swt.@internal.ole.win32.IStorage)(data)), fileRef) == 0) ? 1 : 0;
                    }
                    else {
                        fileRef = global::java.io.File.createTempFile("spexport", ".file");
                        global::java.io.FileOutputStream outStream = new global::java.io.FileOutputStream(fileRef);
                        try {
                            // Data that is not an IStorage is cast to byte[] and written in one
                            // call.
                            outStream.write(((byte[])(data)));
                        }
                        finally {
                            outStream.close();
                        }
                        retVal = 1;
                    }
                }
                catch (global::System.Exception) {
                    // The exception is logged without being rethrown, and retVal stays 0 so the
                    // failure surfaces as the RuntimeException below.
                    LOG.severe(new global::java.lang.StringBuilder().append("Exception in Attachment.save for attachment ").append(this.getName()).toString());
                }
                finally {
                    // A successful file is kept until the JVM exits, and a failed one is deleted
                    // right away, so a file is never left behind on failure.
                    if ((fileRef != null)) {
                        if ((retVal != 0)) {
                            global::com.daltedor.common.JFileUtil.deleteOnExit(fileRef);
                        }
                        else {
                            fileRef.delete();
                        }
                    }
                }
            }
            if ((retVal == 0)) {
                string error = new global::java.lang.StringBuilder().append("Failed to save attachment ").append(this.getName()).append(" to file").toString();
                throw new global::java.lang.RuntimeException(error);
            }
            return fileRef;
        }
    }
}
