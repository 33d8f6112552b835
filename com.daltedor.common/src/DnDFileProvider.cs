/*
 * Turns file paths into drag-and-drop content providers that expose a name, a size, a drag folder
 * name and a readable stream. The static factories build file-backed providers, and
 * fileListToDnDFileList expands folders recursively into a flat list of file providers. Each file
 * provider opens a read-only RandomAccessFile when open() is called. Closing that stream also
 * disposes the provider, which deletes the source file when removeSource was set. An empty
 * provider returns a stream that holds no bytes.
 */
using System;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.util.logging;

namespace com.daltedor.common
{
    
    
    public abstract class DnDFileProvider : DisposableBase
    {
        
        
        [Modifiers(Modifiers.Private | Modifiers.Static)]
        private static Logger Log = Logger.getLogger("com.daltedor.common.DnDFileProvider", DnDFileProvider.getCallerID());
        
        
        public long creationTime;
        
        
        public long lastAccessTime;
        
        
        public long lastWriteTime;
        
        
        public bool isFolder;
        
        
        public long fileSize;
        
        
        public string fileName;
        
        
        public bool progressUIIsShown;
        
        
        public bool linkIsPreferred;
        
        
        public InternalDnDData internalData;
        
        
        protected internal string dragFolderName;
        
        
        private static CallerID callerId;
        
        [Throws(new string[] { "java.io.IOException" })]
        public abstract com.daltedor.contentlibrary.ContentInputStream open();
        
        [LineNumberTable(new byte[] {
            159, 136, 98, 137, 104, 104, 
            104})]
        public DnDFileProvider(string fileName, long fileSize, string dragFolderName)
        {
            this.fileName = fileName;
            this.fileSize = fileSize;
            this.dragFolderName = dragFolderName;
        }
        
        [LineNumberTable(new byte[] {
            159, 137, 130, 117})]
        public DnDFileProvider() : 
                this("", -1L, "")
        {
        }
        
        [LineNumberTable(47)]
        public virtual string getFullPath()
        {
            return null;
        }
        
        [LineNumberTable(52)]
        public virtual long getActualFileSize()
        {
            return this.fileSize;
        }
        
        [LineNumberTable(57)]
        public virtual string getDragFolderName()
        {
            return this.dragFolderName;
        }
        
        [LineNumberTable(new byte[] {
            159, 126, 161, 67})]
        public static DnDFileProvider createFromFile(string filePath, string fileName, string sourceFolder, bool removeSource)
        {
            return DnDFileProvider.createFromFile(new File(filePath), fileName, sourceFolder, removeSource);
        }
        
        [LineNumberTable(new byte[] {
            159, 124, 65, 67, 104})]
        public static DnDFileProvider createFromFile(File fl, string fileName, string sourceFolder, bool removeSource)
        {
            long length = fl.length();
            return new FileDnDFileProvider(fileName, length, sourceFolder, fl, removeSource);
        }
        
        [LineNumberTable(new byte[] {
            159, 100, 66, 100, 131, 103, 
            174, 133, 101, 105, 106, 140, 
            240, 57, 234, 75, 137, 112, 
            106, 107, 134, 127, 19, 232, 
            61, 238, 69, 159, 27, 241, 
            52, 244, 79})]
        [Signature("([Ljava/lang/String;Ljava/lang/String;)Ljava/util/List<Lcom/daltedor/common/DnDFileProvider;>;")]
        private static java.util.List fileListToDnDFileListInternal(string[] fileNameList, string dragFolderName)
        {
            if (fileNameList == null)
            {
                return null;
            }
            else
            {
                java.util.ArrayList dirList = new java.util.ArrayList();
                java.util.ArrayList fileList = new java.util.ArrayList(fileNameList.Length);
                for (int i = 0; i < fileNameList.Length; i++)
                {
                    string fileName = fileNameList[i];
                    File file = new File(fileName);
                    bool isDirectory = file.isDirectory();
                    if (isDirectory)
                    {
                        dirList.add(file);
                    }
                    else
                    {
                        fileList.add(DnDFileProvider.createFromFile(fileName, fileName, dragFolderName));
                    }
                }

                for (int j = 0; j < ((java.util.List) dirList).size(); j++)
                {
                    File dir = (File) ((java.util.List) dirList).get(j);
                    // listFiles() returns null if the directory cannot be read. Substituting an
                    // empty array makes such a folder, or an empty one, add nothing instead of
                    // failing.
                    File[] filesIN = dir.listFiles() ?? new File[0];
                    string[] namesIN = new string[filesIN.Length];
                    for (int i = 0; i < filesIN.Length; i++)
                    {
                        string filename = dir.getAbsolutePath() + "\\" + filesIN[i].getName();
                        namesIN[i] = filename;
                    }
                    // Nested folder names build up into the drag folder name, so deeper files keep
                    // their relative folder path.
                    string dragFolderNameIN = !JTextUtil.IsNullOrEmpty(dragFolderName) ? dragFolderName + "\\" + dir.getName() : dir.getName();
                    ((java.util.List) fileList).addAll(DnDFileProvider.fileListToDnDFileListInternal(namesIN, dragFolderNameIN));
                }

                return (java.util.List) fileList;
            }
        }
        
        [LineNumberTable((ushort)62)]
        public static DnDFileProvider createFromFile(string filePath, string fileName, string sourceFolder)
        {
            return DnDFileProvider.createFromFile(filePath, fileName, sourceFolder, false);
        }
        
        [LineNumberTable(new byte[] {
            159, 102, 130, 105})]
        public static DnDFileProvider[] fileListToDnDFileList(string[] fileNameList, string dragFolderName)
        {
            java.util.List ff = DnDFileProvider.fileListToDnDFileListInternal(fileNameList, dragFolderName);
            return ff != null ? (DnDFileProvider[]) ff.toArray(new DnDFileProvider[ff.size()]) : new DnDFileProvider[0];
        }
        
        [LineNumberTable((ushort)158)]
        public static DnDFileProvider[] fileListToDnDFileList(string[] fileNameList)
        {
            return DnDFileProvider.fileListToDnDFileList(fileNameList, "");
        }
        
        [LineNumberTable((ushort)206)]
        public static DnDFileProvider empty()
        {
            return new EmptyDnDFileProvider("empty", 0L, "");
        }
        
        internal static CallerID getCallerID()
        {
            // Lazily creates the CallerID shared by the Logger.
            if (DnDFileProvider.callerId == null)
            {
                DnDFileProvider.callerId = new DnDFileProvider.CallerIdImpl();
            }
            return DnDFileProvider.callerId;
        }
        
        
        /// <summary>
        /// Provider backed by a java.io.File. When removeSource is set it deletes that file on
        /// disposal, so it owns temporary sources.
        /// </summary>
        internal class FileDnDFileProvider : DnDFileProvider
        {
            
            private File file;
            
            private bool removeSource;
            
            internal FileDnDFileProvider(string fileName, long fileSize, string dragFolderName, File file, bool removeSource) : 
                    base(fileName, fileSize, dragFolderName)
            {
                this.file = file;
                this.removeSource = removeSource;
            }
            
            public override string getFullPath()
            {
                return this.file.getAbsolutePath();
            }
            
            protected internal override void disposeInternal()
            {
                // Deletes only when removeSource was set and the file still exists. Removal goes
                // through JFileUtil.try2RemoveFile.
                if (this.removeSource && this.file.exists())
                {
                    JFileUtil.try2RemoveFile(this.file);
                }
            }
            
            [Throws(new string[] { "java.io.IOException" })]
            public override com.daltedor.contentlibrary.ContentInputStream open()
            {
                // Folders cannot be opened as content, so a directory fails with a
                // DnDFileProviderException instead of an IO error.
                if (this.file.isDirectory())
                {
                    throw new DnDFileProviderException(CommonMessages.FolderUploadNotAllowed, 1);
                }
                return new FileContentInputStream(this, this.file);
            }
            
            
            /// <summary>
            /// Read-only stream over the provider's file. Its lifetime is tied to the provider
            /// through close().
            /// </summary>
            internal class FileContentInputStream : java.lang.Object, com.daltedor.contentlibrary.ContentInputStream
            {
                
                internal RandomAccessFile _s;
                
                internal FileDnDFileProvider provider;
                
                private File file;
                
                [Throws(new string[] { "java.io.FileNotFoundException" })]
                internal FileContentInputStream(FileDnDFileProvider ddfp, File f)
                {
                    this.provider = ddfp;
                    this.file = f;
                    // Opens the file at construction. A missing file throws FileNotFoundException
                    // out of open().
                    this._s = new RandomAccessFile(f.getAbsolutePath(), "r");
                }
                
                private java.lang.RuntimeException wrapJavaException(IOException jex)
                {
                    // Turns a checked IOException into an unchecked RuntimeException that carries
                    // the original as its cause, since these stream methods declare no
                    // IOException.
                    return new java.lang.RuntimeException(CommonMessages.JavaExceptionOccurred, jex);
                }
                
                [Throws(new string[] { "com.daltedor.contentlibrary.ContentIOException" })]
                public virtual int read(byte[] buf, int off, int len)
                {
                    try
                    {
                        // Returns the byte count read, or -1 at end of file, as
                        // RandomAccessFile.read does.
                        return this._s.read(buf, off, len);
                    }
                    catch (IOException e)
                    {
                        throw this.wrapJavaException(e);
                    }
                }
                
                public virtual long getSize()
                {
                    // Reports the size stored in the provider when it was created, not the file's
                    // current length.
                    return this.provider.fileSize;
                }
                
                public virtual void close()
                {
                    try
                    {
                        DnDFileProvider.Log.fine("Close ContentInputStream for " + this.file.getAbsolutePath());
                        this._s.close();
                        // The provider is disposed after the file handle is closed, so a
                        // removeSource file is no longer open when deletion is attempted.
                        this.provider.dispose();
                    }
                    catch (IOException e)
                    {
                        throw this.wrapJavaException(e);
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
                        // The position is the RandomAccessFile pointer, so it moves forward with
                        // each read and can be reset with setPosition.
                        return this._s.getFilePointer();
                    }
                    catch (IOException e)
                    {
                        throw this.wrapJavaException(e);
                    }
                }
                
                public virtual void setPosition(long pos)
                {
                    try
                    {
                        // Uses RandomAccessFile.seek. Seeking past the end is allowed, and later
                        // reads then return -1.
                        this._s.seek(pos);
                    }
                    catch (IOException e)
                    {
                        throw this.wrapJavaException(e);
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Provider with no backing file. Disposing it does nothing.
        /// </summary>
        internal class EmptyDnDFileProvider : DnDFileProvider
        {
            
            internal EmptyDnDFileProvider(string fileName, long fileSize, string dragFolderName) : 
                    base(fileName, fileSize, dragFolderName)
            {
            }
            
            [Throws(new string[] { "java.io.IOException" })]
            public override com.daltedor.contentlibrary.ContentInputStream open()
            {
                return new EmptyContentInputStream();
            }
            
            protected internal override void disposeInternal()
            {
            }
            
            
            /// <summary>
            /// Zero-length stream: position and size are always 0, and seeking is ignored.
            /// </summary>
            internal class EmptyContentInputStream : java.lang.Object, com.daltedor.contentlibrary.ContentInputStream
            {
                
                public virtual void close()
                {
                }
                
                public virtual long getPosition()
                {
                    return 0L;
                }
                
                public virtual long getSize()
                {
                    return 0L;
                }
                
                public virtual bool hasPosition()
                {
                    return true;
                }
                
                public virtual int read(byte[] buf, int off, int len)
                {
                    // A zero-length request returns 0. Any other request returns -1, so callers
                    // see end of stream on their first read.
                    return len == 0 ? 0 : -1;
                }
                
                public virtual void setPosition(long pos)
                {
                }
            }
        }
        
        
        private sealed class CallerIdImpl : CallerID
        {
            internal CallerIdImpl()
            {
            }
        }
    }
}
