/*
 * Moves groups of virtual files between this program and Windows drag-and-drop or clipboard data
 * objects, using the shell's file group descriptor and file contents formats on top of SWT's
 * Transfer. Outgoing, javaToNative serializes every DnDFileProvider into a fixed-size FILEDESC
 * record inside a global memory block. For each requested contents index it hands out a
 * FileContentsStream, a hand-built COM IStream that reads from the provider and reports progress
 * to an ItemPasteToNativeListener. Incoming, nativeToJava parses the descriptor block into
 * DataObjectFileProvider objects, which fetch their bytes later from the same IDataObject as an
 * IStream, a memory block or an IStorage saved to a temporary file. COM calls on received streams
 * go through the SWT display thread with syncExec or asyncExec, and each provider holds one added
 * reference on the data object until it is disposed.
 */
using System;
using com.daltedor.configurations;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using com.daltedor.utils.ui;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using java.util.logging;
using org.eclipse.swt.dnd;
using org.eclipse.swt.@internal.ole.win32;
using org.eclipse.swt.@internal.win32;
using org.eclipse.swt.widgets;
using Exception = System.Exception;
using Object = java.lang.Object;
using String = java.lang.String;

namespace com.daltedor.common.win32
{
    /// <summary>
    /// Shared through getInstance. getTypeIds, getTypeTymed and getTypeNames return parallel
    /// arrays, so entry i of each describes the same format, and their order must stay in step.
    /// </summary>
    public class FileDescriptorTransfer : Transfer
    {
        public FileDescriptorTransfer()
        {
        }

        /// <summary>
        /// Accepts a request when its cfFormat equals one of the registered ids, its aspect has bit
        /// 1 set, and its tymed shares at least one bit with that entry's tymed. For example, a
        /// FileContents request with tymed 5 (1|4) matches the third entry because 5 &amp; 4 is
        /// non-zero, while the same request with tymed 2 does not.
        /// </summary>
        public override bool isSupportedType(TransferData transferData)
        {
            if (transferData == null)
            {
                return false;
            }
            int[] typeIds = getTypeIds();
            int[] tymeds = getTypeTymed();
            for (int i = 0; i < typeIds.Length; i++)
            {
                FORMATETC formatetc = transferData.formatetc;
                if (formatetc.cfFormat == typeIds[i] && ((formatetc.dwAspect & 1) == 1 && (formatetc.tymed & tymeds[i]) != 0))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills one FILEDESC from a provider and writes it. Each optional field sets the FD_ flag
        /// of the same value defined in FILEDESC, so the reader knows which fields hold data. A
        /// time of 0 or a size of -1 means unknown and leaves both the field and its flag out: a
        /// provider with only fileSize 100 produces dwFlags 64 and zero times.
        /// </summary>
        private static void writeFileProperties(DnDFileProvider dfp, LEDataOutputStream writeOut, bool isWideFormat)
        {
            FILEDESC filedesc = new FILEDESC();
            if (dfp.creationTime != 0L)
            {
                filedesc.ftCreationTime = fromJavaTime(dfp.creationTime);
                filedesc.dwFlags |= 8;
            }
            if (dfp.lastAccessTime != 0L)
            {
                filedesc.ftLastAccessTime = fromJavaTime(dfp.lastAccessTime);
                filedesc.dwFlags |= 16;
            }
            if (dfp.lastWriteTime != 0L)
            {
                filedesc.ftLastWriteTime = fromJavaTime(dfp.lastWriteTime);
                filedesc.dwFlags |= 32;
            }
            if (dfp.fileSize != -1L)
            {
                filedesc.nFileSize = dfp.fileSize;
                filedesc.dwFlags |= 64;
            }
            if (dfp.progressUIIsShown)
            {
                filedesc.dwFlags |= 16384;
            }
            if (dfp.linkIsPreferred)
            {
                filedesc.dwFlags |= 32768;
            }
            // A folder sets flag 4, the FD_ATTRIBUTES value, and attribute 16, the value of
            // FILE_ATTRIBUTE_DIRECTORY.
            if (dfp.isFolder)
            {
                filedesc.dwFlags |= 4;
                filedesc.dwFileAttributes = 16;
            }
            filedesc.sFileName = dfp.fileName;
            filedesc.write(writeOut, isWideFormat);
        }

        /// <summary>
        /// Reverse of writeFileProperties, and reads exactly one record from the stream, so calls
        /// must follow the record order after the count header. Only fields whose flag bit is set
        /// overwrite the provider; the others keep the provider's defaults. The file name is copied
        /// in every case.
        /// </summary>
        private static void readFileProperties(DnDFileProvider dfp, LEDataInputStream readIn, bool isWideFormat)
        {
            FILEDESC filedesc = new FILEDESC();
            filedesc.read(readIn, isWideFormat);
            if (filedesc.hasFlag(8))
            {
                dfp.creationTime = toJavaTime(filedesc.ftCreationTime);
            }
            if (filedesc.hasFlag(16))
            {
                dfp.lastAccessTime = toJavaTime(filedesc.ftLastAccessTime);
            }
            if (filedesc.hasFlag(32))
            {
                dfp.lastWriteTime = toJavaTime(filedesc.ftLastWriteTime);
            }
            if (filedesc.hasFlag(64))
            {
                dfp.fileSize = filedesc.nFileSize;
            }
            if (filedesc.hasFlag(16384))
            {
                dfp.progressUIIsShown = true;
            }
            if (filedesc.hasFlag(32768))
            {
                dfp.linkIsPreferred = true;
            }
            dfp.fileName = filedesc.sFileName;
        }

        /// <summary>
        /// The wide descriptor comes first, then the ANSI one, then contents. getSupportedTypes
        /// offers the formats in this order.
        /// </summary>
        protected internal override int[] getTypeIds()
        {
            return new[]
            {
                CF_FILEDESCRIPTORWID,
                CF_FILEDESCRIPTORAID,
                CF_FILECONTENTSID
            };
        }

        /// <summary>
        /// Both descriptor formats use tymed 1 and contents uses TYMED_ISTREAM, which matches the
        /// media that javaToNative fills in for each format.
        /// </summary>
        protected internal virtual int[] getTypeTymed()
        {
            return new[]
            {
                1,
                1,
                TYMED_ISTREAM
            };
        }

        /// <summary>
        /// Both time conversions return their argument unchanged, so the long stored in a provider
        /// is written to the FILETIME fields as-is and read back the same way.
        /// </summary>
        private static long toJavaTime(long win32FileTime)
        {
            return win32FileTime;
        }

        private static long fromJavaTime(long javaFileTime)
        {
            return javaFileTime;
        }

        /// <summary>
        /// Runs the Release on the UI thread through JUIUtil.syncExec and waits for it. A null
        /// argument is allowed, because IUnknownReleaser skips null.
        /// </summary>
        private static void syncIUnknownReleaser(IUnknown unk)
        {
            JUIUtil.syncExec(new FileDescriptorTransfer.IUnknownReleaser(unk));
        }

        public static FileDescriptorTransfer getInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Called by SWT to fill transferData for one requested format. A FileContents request gets
        /// a new IStream for a single item. A descriptor request gets the serialized list of all
        /// items.
        /// </summary>
        public override void javaToNative(object obj, TransferData transferData)
        {
            // On an unsupported format or a wrong object type, it logs and returns without setting
            // transferData.result. When transferData is null, -2 is logged as the format.
            if (!isSupportedType(transferData) || !(obj is FileDescriptorDnDContent))
            {
                FORMATETC formatetc = (transferData == null) ? new FORMATETC() : transferData.formatetc;
                if (transferData == null)
                {
                    formatetc.cfFormat = -2;
                }
                Log.severe(JTextUtil.format("javaToNative failed! Format=({0}, {1}), obj is '{2}'", new object[]
                {
                    Integer.valueOf(formatetc.cfFormat),
                    Integer.valueOf(formatetc.tymed),
                    (obj != null) ? (object)Object.instancehelper_getClass(obj) : ""
                }));
                return;
            }
            FileDescriptorDnDContent fileDescriptorDnDContent = (FileDescriptorDnDContent)obj;
            DnDFileProvider[] descs = fileDescriptorDnDContent.descs;
            ItemPasteToNativeListener publisher = fileDescriptorDnDContent.publisher;
            // A contents request names its item through lindex. An index past the end returns
            // without setting a medium or a result.
            if (transferData.type == CF_FILECONTENTSID)
            {
                if (transferData.formatetc.lindex >= descs.Length)
                {
                    return;
                }
                // A negative index, such as the -1 that getSupportedTypes puts in its templates,
                // is treated as the first item.
                if (transferData.formatetc.lindex < 0)
                {
                    transferData.formatetc.lindex = 0;
                }
                try
                {
                    int index = transferData.formatetc.lindex;
                    DnDFileProvider provider = descs[index];
                    STGMEDIUM stgmedium = new STGMEDIUM();
                    // 4 is TYMED_ISTREAM, so unionField carries an IStream pointer.
                    stgmedium.tymed = 4;
                    int[] argCounts;
                    // Both tables go to the COMObject base as argCounts for the IStream methods.
                    // JUIUtil.Is32Bit also decides whether method5 and method7 take 64-bit offsets as
                    // one argument or as low/high halves.
                    if (!JUIUtil.Is32Bit)
                    {
                        argCounts = new[]
                        {
                            2,
                            0,
                            0,
                            3,
                            3,
                            3,
                            1,
                            4,
                            1,
                            0,
                            3,
                            3,
                            2,
                            1
                        };
                    }
                    else
                    {
                        argCounts = new[]
                        {
                            2,
                            0,
                            0,
                            3,
                            3,
                            4,
                            2,
                            5,
                            1,
                            0,
                            5,
                            5,
                            2,
                            1
                        };
                    }
                    // The stream starts with a reference count of 1, which belongs to whoever
                    // receives this medium. With pUnkForRelease 0, the receiver frees the stream
                    // by calling Release (method2). Setting result to 0 tells SWT the data is
                    // valid.
                    FileContentsStream stream = new FileContentsStream(this, argCounts, provider, publisher, index);
                    stgmedium.unionField = stream.getAddress();
                    stgmedium.pUnkForRelease = 0L;
                    transferData.stgmedium = stgmedium;
                    transferData.result = 0;
                }
                catch (Exception exception)
                {
                    // Any exception while building the stream is only logged at INFO, and the
                    // request is left unfilled.
                    Log.log(Level.INFO, "Exception during Drag & Drop.", exception);
                }
                return;
            }
            // The listener hears of the start before any descriptor is produced. It also gets
            // whether the call happens inside a drag loop started with dragStart.
            publisher.onStart(_isInDoDragDrop);
            // The W descriptor id selects the 520-byte wide name field in each record; any other
            // id selects the 260-byte ANSI field.
            int wide = 0;
            if (transferData.type == CF_FILEDESCRIPTORWID)
            {
                wide = 1;
            }
            ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream(0);
            LEDataOutputStream ledataOutputStream = new LEDataOutputStream(byteArrayOutputStream);
            try
            {
                // Layout: a little-endian 4-byte count followed by one FILEDESC record per
                // provider, in array order. Contents requests use the same order, since their
                // lindex refers to a position in this list.
                ledataOutputStream.writeInt(descs.Length);
                for (int i = 0; i < descs.Length; i++)
                {
                    writeFileProperties(descs[i], ledataOutputStream, wide != 0);
                }
                ledataOutputStream.close();
            }
            catch (Exception exception2)
            {
                Log.log(Level.SEVERE, "", exception2);
                return;
            }
            byte[] bytes = byteArrayOutputStream.toByteArray();
            // The bytes are copied into a GHND global block, which is unlocked before it is handed
            // over. Medium tymed 1 carries the handle, and because pUnkForRelease is 0 the
            // receiver frees the block when it releases the medium.
            long handle = OS.GlobalAlloc(OS.GHND, bytes.Length);
            long pointer = OS.GlobalLock(handle);
            OS.MoveMemory(pointer, bytes, bytes.Length);
            OS.GlobalUnlock(handle);
            transferData.stgmedium = new STGMEDIUM();
            transferData.stgmedium.tymed = 1;
            transferData.stgmedium.unionField = handle;
            transferData.stgmedium.pUnkForRelease = 0L;
            transferData.result = 0;
        }

        /// <summary>
        /// Returns the item count from a descriptor block, or 0 when the format is unsupported, the
        /// data can't be fetched, or reading fails. When exactly one item is present and the array
        /// is non-null and non-empty, the first slot receives that item's file name extension, as
        /// computed by JFileUtil.getFileExtensionIfExists.
        /// </summary>
        public virtual int getDraggedItemsCountAndExtension(TransferData allowedDataTypes, string[] draggedItemFileNameExtension)
        {
            int result = 0;
            try
            {
                if (isSupportedType(allowedDataTypes))
                {
                    FileContentDnDFileProvider fileContentDnDFileProvider = new FileContentDnDFileProvider();
                    // Stream index -1 fetches the whole descriptor block instead of a single
                    // file's contents.
                    if (fileContentDnDFileProvider.getContent(new IDataObject(allowedDataTypes.pIDataObject), allowedDataTypes.formatetc.cfFormat, -1) == 0)
                    {
                        ContentInputStream contentInputStream = fileContentDnDFileProvider.open();
                        LEDataInputStream ledataInputStream = new LEDataInputStream(contentInputStream);
                        result = ledataInputStream.readInt();
                        if (result == 1 && draggedItemFileNameExtension != null)
                        {
                            FileContentDnDFileProvider fileContentDnDFileProvider2 = new FileContentDnDFileProvider();
                            readFileProperties(fileContentDnDFileProvider2, ledataInputStream, allowedDataTypes.type == CF_FILEDESCRIPTORWID);
                            if (draggedItemFileNameExtension.Length > 0)
                            {
                                draggedItemFileNameExtension[0] = JFileUtil.getFileExtensionIfExists(fileContentDnDFileProvider2.fileName);
                            }
                        }
                        ledataInputStream.close();
                    }
                }
            }
            catch (Exception exception)
            {
                Log.log(Level.SEVERE, "getDragItemsCount caused an exception.", exception);
            }
            return result;
        }

        /// <summary>
        /// Parses a received descriptor block into one DataObjectFileProvider per record. Returns
        /// null when the format is unsupported, GetData fails, or any step throws; the exception is
        /// logged.
        /// </summary>
        public override object nativeToJava(TransferData transferData)
        {
            try
            {
                if (!isSupportedType(transferData))
                {
                    FORMATETC formatetc = (transferData == null) ? new FORMATETC() : transferData.formatetc;
                    if (transferData == null)
                    {
                        formatetc.cfFormat = -2;
                    }
                    Log.severe(JTextUtil.format("nativeToJava failed! Format=({0}, {1})'", new object[]
                    {
                        Integer.valueOf(formatetc.cfFormat),
                        Integer.valueOf(formatetc.tymed)
                    }));
                    return null;
                }
                IDataObject data = new IDataObject(transferData.pIDataObject);
                FileContentDnDFileProvider fileContentDnDFileProvider = new FileContentDnDFileProvider();
                if (fileContentDnDFileProvider.getContent(data, transferData.formatetc.cfFormat, -1) != 0)
                {
                    return null;
                }
                ContentInputStream contentInputStream = fileContentDnDFileProvider.open();
                LEDataInputStream ledataInputStream = new LEDataInputStream(contentInputStream);
                int count = ledataInputStream.readInt();
                int wide = 0;
                if (transferData.type == CF_FILEDESCRIPTORWID)
                {
                    wide = 1;
                }
                // The count read from the data is checked against the block size before it is used
                // as an ArrayList capacity or a loop bound.
                count = checkDescriptorCount(count, contentInputStream, wide != 0);
                ArrayList arrayList = new ArrayList(count);
                for (int i = 0; i < count; i++)
                {
                    // One AddRef per provider. It is balanced by the release in
                    // DataObjectFileProvider.disposeInternal, so every provider can outlive the
                    // others and the drop call.
                    data.AddRef();
                    DataObjectFileProvider provider = new DataObjectFileProvider(this, data, i);
                    readFileProperties(provider, ledataInputStream, wide != 0);
                    // In batch mode each item's contents are fetched now, through getFullPath,
                    // instead of on the first open.
                    if (DNDConfiguration.UseFileDescriptorBatchMode.isTrue())
                    {
                        provider.getFullPath();
                    }
                    arrayList.add(provider);
                }
                ledataInputStream.close();
                return (DnDFileProvider[])(arrayList.toArray((object[])new DnDFileProvider[arrayList.size()]));
            }
            catch (Exception exception)
            {
                Log.log(Level.SEVERE, "Handling D&D format CF_FILEDESCRIPTOR caused an exception.", exception);
            }
            return null;
        }

        /// <summary>
        /// Rejects counts that are negative or larger than the number of whole records that fit
        /// after the 4-byte header. The record sizes follow from FILEDESC.write: 72 fixed bytes
        /// plus a 520-byte wide name gives 592, or plus a 260-byte ANSI name gives 332. For
        /// example, an ANSI block of 668 bytes allows (668 - 4) / 332 = 2 records, so a count of 3
        /// throws. A size of 0 or less skips the upper bound.
        /// </summary>
        private static int checkDescriptorCount(int count, ContentInputStream stream, bool isWideFormat)
        {
            long size = stream.getSize();
            long descSize = isWideFormat ? 592L : 332L;
            if (count < 0 || (size > 0L && count > (size - 4L) / descSize))
            {
                throw new IOException("Invalid file descriptor count: " + count);
            }
            return count;
        }

        /// <summary>
        /// Builds the request templates SWT offers for this transfer. lindex -1 asks for the whole
        /// object, and aspect 1 matches the check in isSupportedType.
        /// </summary>
        public override TransferData[] getSupportedTypes()
        {
            int[] typeIds = getTypeIds();
            int[] tymeds = getTypeTymed();
            TransferData[] types = new TransferData[typeIds.Length];
            for (int i = 0; i < typeIds.Length; i++)
            {
                types[i] = new TransferData();
                types[i].type = typeIds[i];
                types[i].formatetc = new FORMATETC();
                types[i].formatetc.cfFormat = typeIds[i];
                types[i].formatetc.dwAspect = 1;
                types[i].formatetc.lindex = -1;
                types[i].formatetc.tymed = tymeds[i];
            }
            return types;
        }

        /// <summary>
        /// The shell format names, in the same order as getTypeIds; the static constructor
        /// registers the same names.
        /// </summary>
        protected internal override string[] getTypeNames()
        {
            return new[]
            {
                Win32Properties.FileGroupDescriptorW,
                Win32Properties.FileGroupDescriptor,
                Win32Properties.FileContents
            };
        }

        private static readonly Logger Log;

        /// <summary>
        /// Created in the static constructor and returned by getInstance.
        /// </summary>
        private static readonly FileDescriptorTransfer _instance;

        /// <summary>
        /// Prefix of the temporary files that getContent creates for IStorage contents.
        /// </summary>
        public const string ExportedItemPrefix = "spexport";

        /// <summary>
        /// The registered format ids are set in the static constructor and are compared with
        /// transferData.type and cfFormat throughout.
        /// </summary>
        private static int CF_FILEDESCRIPTORAID;

        private static int CF_FILEDESCRIPTORWID;

        private static int CF_FILECONTENTSID;

        /// <summary>
        /// Returned by FileContentsStream.Read when the source stream throws before the end of the
        /// data.
        /// </summary>
        private const int STG_E_READFAULT = -2147287010;

        private static int CF_FILENAME;

        private static int CF_FILENAMEW;

        private static int CF_FILENAMEMAPW;

        private static int CF_FILENAMEMAP;

        private static int CF_SHELLIDLIST;

        private static int CF_SHELLIDLISTOFFSET;

        private const int FILE_ATTRIBUTE_DIRECTORY = 16;

        /// <summary>
        /// Set by dragStart and cleared by dragFinished. It is read only when descriptor data is
        /// produced and is passed to the listener's onStart.
        /// </summary>
        private bool _isInDoDragDrop;

        public virtual void dragStart()
        {
            _isInDoDragDrop = true;
        }

        public virtual void dragFinished()
        {
            _isInDoDragDrop = false;
        }

        private const int TYMED_ISTREAM = 4;

        public const int TYMED_ISTORAGE = 8;

        /// <summary>
        /// Copies every element of stg into a new compound file at file's path and returns the
        /// HRESULT. A null argument returns a fixed error code without any COM call. The path is
        /// passed as a NUL-terminated char array. The new storage is released here, while stg stays
        /// owned by the caller.
        /// </summary>
        public static int saveStorageToFile(IStorage stg, File file)
        {
            if (stg == null || file == null)
            {
                return -2147024809;
            }
            long[] storagePointer = new long[1];
            int hr = COM.StgCreateDocfile(String.instancehelper_toCharArray(((new StringBuilder()).append(file.getAbsolutePath())).append("\0").toString()), 4114, 0, storagePointer);
            if (hr == 0)
            {
                hr = stg.CopyTo(0, (GUID)null, (string[])null, storagePointer[0]);
                new IStorage(storagePointer[0]).Release();
            }
            return hr;
        }

        private const int WCHAR_SIZEOF = 2;

        private const int GMEM_HANDLE = 2;

        private const int STATFLAG_DEFAULT = 0;

        /// <summary>
        /// Chunk size for the byte-copy loops in Read, CopyTo and IStreamContentInputStream, and
        /// the size of the native buffers they allocate.
        /// </summary>
        private const int bufSize = 4096;

        /// <summary>
        /// Registers each shell format by name. RegisterClipboardFormat returns the same id for the
        /// same name, so these ids match those used by other applications.
        /// </summary>
        static FileDescriptorTransfer()
        {
            Log = Logger.getLogger(ClassLiteral<FileDescriptorTransfer>.Value.getName());
            _instance = new FileDescriptorTransfer();
            CF_FILEDESCRIPTORAID = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.FileGroupDescriptor, true));
            CF_FILEDESCRIPTORWID = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.FileGroupDescriptorW, true));
            CF_FILECONTENTSID = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.FileContents, true));
            CF_FILENAME = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.FileName, true));
            CF_FILENAMEW = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.FileNameW, true));
            CF_FILENAMEMAPW = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.FileNameMapW, true));
            CF_FILENAMEMAP = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.FileNameMap, true));
            CF_SHELLIDLIST = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.ShellIDListArray, true));
            CF_SHELLIDLISTOFFSET = OS.RegisterClipboardFormat(new TCHAR(0, Win32Properties.ShellObjectOffsets, true));
        }

        /// <summary>
        /// A COM IStream built on SWT's COMObject. The methodN overrides follow the IStream vtable
        /// order: QueryInterface, AddRef, Release, Read, Write, Seek, SetSize, CopyTo, Commit,
        /// Revert, LockRegion, UnlockRegion, Stat, Clone. Read, CopyTo and Stat do the work. Write,
        /// SetSize, Commit, Revert, LockRegion, UnlockRegion and Clone log and defer to the base,
        /// and Seek succeeds only for a move that leaves the position unchanged.
        /// </summary>
        internal class FileContentsStream : COMObject
        {
            /// <summary>
            /// Seek origin values and the failure code are set in the constructor; Seek compares
            /// its dwOrigin argument against them.
            /// </summary>
            public int STREAM_SEEK_SET;

            public int STREAM_SEEK_CUR;

            public int STREAM_SEEK_END;

            public int STG_E_INVALIDFUNCTION;

            /// <summary>
            /// Staging area of bufSize bytes between the Java input stream and the caller's native
            /// memory.
            /// </summary>
            internal byte[] buffer;

            /// <summary>
            /// Starts at 1 for the reference placed in the STGMEDIUM; reaching 0 in method2
            /// disposes the object.
            /// </summary>
            internal int refCount;

            internal bool disposed;

            internal bool closed;

            /// <summary>
            /// Total bytes delivered through Read. Seek compares targets against it, and Read
            /// closes the source once it reaches provider.fileSize.
            /// </summary>
            internal long position;

            /// <summary>
            /// Opened lazily by openStream on the first Read or CopyTo, so providers that are never
            /// read are never opened.
            /// </summary>
            internal ContentInputStream inputStream;

            internal FileDescriptorTransfer transfer;

            private DnDFileProvider provider;

            private ItemPasteToNativeListener listener;

            private int index;

            internal FileContentsStream(FileDescriptorTransfer transfer, int[] argCounts, DnDFileProvider provider, ItemPasteToNativeListener listener, int index) : base(argCounts)
            {
                this.transfer = transfer;
                this.provider = provider;
                this.listener = listener;
                this.index = index;
                STREAM_SEEK_SET = 0;
                STREAM_SEEK_CUR = 1;
                STREAM_SEEK_END = 2;
                STG_E_INVALIDFUNCTION = -2147287039;
                buffer = new byte[FileDescriptorTransfer.bufSize];
                refCount = 1;
                inputStream = null;
            }

            /// <summary>
            /// QueryInterface: answers only IUnknown and IStream, writing this object's address and
            /// adding a reference. Any other interface id gets a null pointer and a failure code,
            /// and null arguments are rejected before any memory is touched.
            /// </summary>
            public override long method0(long[] args)
            {
                long riid = args[0];
                long ppvObject = args[1];
                if (riid == 0L || ppvObject == 0L)
                {
                    return -2147024809L;
                }
                GUID guid = new GUID();
                COM.MoveMemory(guid, riid, GUID.@sizeof);
                if (COM.IsEqualGUID(guid, COM.IIDIUnknown) || COM.IsEqualGUID(guid, COM.IIDIStream))
                {
                    OS.MoveMemory(ppvObject, new long[] { getAddress() }, org.eclipse.swt.@internal.C.PTR_SIZEOF);
                    method1(null);
                    return 0L;
                }
                OS.MoveMemory(ppvObject, new long[1], org.eclipse.swt.@internal.C.PTR_SIZEOF);
                return -2147467262L;
            }

            public override long method1(long[] args)
            {
                refCount++;
                return refCount;
            }

            /// <summary>
            /// Release: at zero it closes the source if Read hasn't already done so, ignores errors
            /// from that close, and disposes the COM object. A count below zero is logged.
            /// </summary>
            public override long method2(long[] args)
            {
                refCount--;
                if (refCount == 0)
                {
                    try
                    {
                        if (inputStream != null && !closed)
                        {
                            inputStream.close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    inputStream = null;
                    disposed = true;
                    dispose();
                }
                if (refCount < 0)
                {
                    FileDescriptorTransfer.Log.severe("FileDescriptorTransfer.Istream has negative reference count!");
                }
                return refCount;
            }

            /// <summary>
            /// Read: a null count pointer is rejected. Otherwise the finally block writes the byte
            /// count back even when Read fails or throws.
            /// </summary>
            public override long method3(long[] args)
            {
                long pv = args[0];
                int bytes = (int)args[1];
                long bytesReadAddress = args[2];
                int[] bytesRead = new int[1];
                if (bytesReadAddress == 0L)
                {
                    return -2147024809L;
                }
                try
                {
                    return Read(pv, bytes, bytesRead);
                }
                finally
                {
                    OS.MoveMemory(bytesReadAddress, bytesRead, 4);
                }
            }

            public override long method4(long[] args)
            {
                FileDescriptorTransfer.Log.severe("Called IStream.Write - not implemented");
                return base.method4(args);
            }

            public override long method5(long[] args)
            {
                // With JUIUtil.Is32Bit set, the offset arrives as two ints (low, high), so every later
                // argument shifts one slot to the right.
                return !JUIUtil.Is32Bit ? Seek(args[0], (int)args[1], args[2]) : Seek(toLong((int)args[0], (int)args[1]), (int)args[2], args[3]);
            }

            public override long method6(long[] args)
            {
                FileDescriptorTransfer.Log.severe("Called IStream.SetSize - not implemented");
                return base.method6(args);
            }

            /// <summary>
            /// CopyTo: a null destination is rejected. On 32-bit the byte limit arrives split into
            /// low and high halves and is joined by toLong.
            /// </summary>
            public override long method7(long[] args)
            {
                if (args[0] == 0L)
                {
                    return -2147024809L;
                }
                return !JUIUtil.Is32Bit ? CopyTo(new IStream(args[0]), args[1], args[2], args[3]) : CopyTo(new IStream(args[0]), toLong((int)args[1], (int)args[2]), args[3], args[4]);
            }

            public override long method8(long[] args)
            {
                FileDescriptorTransfer.Log.severe("Called IStream.Commit - not implemented");
                return base.method8(args);
            }

            public override long method9(long[] args)
            {
                FileDescriptorTransfer.Log.severe("Called IStream.Revert - not implemented");
                return base.method9(args);
            }

            public override long method10(long[] args)
            {
                FileDescriptorTransfer.Log.severe("Called IStream.LockRegion - not implemented");
                return base.method10(args);
            }

            public override long method11(long[] args)
            {
                FileDescriptorTransfer.Log.severe("Called IStream.UnlockRegion - not implemented");
                return base.method11(args);
            }

            /// <summary>
            /// Stat: tells the listener first, then reports getActualFileSize as cbSize. The name
            /// is filled in only when statFlag is STATFLAG_DEFAULT (0). It is copied with a
            /// trailing NUL into CoTaskMemAlloc memory, which by COM convention the caller frees.
            /// </summary>
            public override long method12(long[] args)
            {
                listener.onStat(index);
                long statAddress = args[0];
                int statFlag = (int)args[1];
                STATSTG statstg = new STATSTG();
                statstg.cbSize = provider.getActualFileSize();
                if (statFlag == 0)
                {
                    int length = String.instancehelper_length(provider.fileName);
                    // The extra char holds the NUL, and the byte count is 2 per char: "a.txt"
                    // allocates 12 bytes.
                    char[] chars = new char[length + 1];
                    String.instancehelper_getChars(provider.fileName, 0, length, chars, 0);
                    statstg.pwcsName = OS.CoTaskMemAlloc(2 * chars.Length);
                    OS.MoveMemory(statstg.pwcsName, chars, chars.Length * 2);
                }
                COM.MoveMemory(statAddress, statstg, STATSTG.@sizeof);
                return 0L;
            }

            public override long method13(long[] args)
            {
                FileDescriptorTransfer.Log.severe("Called IStream.Clone - not implemented");
                return base.method13(args);
            }

            /// <summary>
            /// Copies up to bytes bytes to pv in chunks of at most bufSize. It returns 0 when any
            /// byte was copied and 1 when none was, which includes a stream already closed or
            /// disposed. For example, a request of 10000 bytes reads 4096, 4096 and then 1808,
            /// stopping early if the source returns 0 or less.
            /// </summary>
            public virtual int Read(long pv, int bytes, int[] bytesRead)
            {
                if (pv == 0L)
                {
                    return -2147024809;
                }
                if (closed || disposed)
                {
                    return 1;
                }
                int result = openStream();
                if (result != 0)
                {
                    return result;
                }
                bytesRead[0] = 0;
                int count = 0;
                for (; bytes > 0; bytes -= count)
                {
                    int chunk = bytes <= FileDescriptorTransfer.bufSize ? bytes : FileDescriptorTransfer.bufSize;
                    try
                    {
                        count = inputStream.read(buffer, 0, chunk);
                    }
                    catch (Exception exception)
                    {
                        // An exception at the end of the data is treated as normal end of input
                        // when the source reports a size equal to position. Otherwise the read
                        // fails with STG_E_READFAULT.
                        try
                        {
                            if (inputStream.getSize() == position)
                            {
                                FileDescriptorTransfer.Log.log(Level.INFO, "At end of file. InputStream threw IOException", exception);
                                break;
                            }
                        }
                        catch (ContentIOException)
                        {
                        }
                        FileDescriptorTransfer.Log.log(Level.SEVERE, "InputStream threw IOException", exception);
                        return FileDescriptorTransfer.STG_E_READFAULT;
                    }
                    if (count <= 0)
                    {
                        break;
                    }
                    OS.MoveMemory(pv + bytesRead[0], buffer, count);
                    bytesRead[0] += count;
                }
                // The source is closed when it returned nothing or position reaches the
                // descriptor's fileSize. After that, Read returns 1 without touching the source,
                // and Release won't close it again.
                position += bytesRead[0];
                if (count <= 0 || position == provider.fileSize)
                {
                    try
                    {
                        inputStream.close();
                    }
                    catch (Exception exception2)
                    {
                        FileDescriptorTransfer.Log.log(Level.SEVERE, "Failed to close stream", exception2);
                    }
                    closed = true;
                }
                return bytesRead[0] != 0 ? 0 : 1;
            }

            /// <summary>
            /// Opens the provider's stream once and reports onOpen. After the stream is closed it
            /// returns 1, which Read passes on as no more data. If opening throws, it reports
            /// onFailure with code 0 and returns an error code.
            /// </summary>
            private int openStream()
            {
                if (closed)
                {
                    return 1;
                }
                try
                {
                    if (inputStream == null)
                    {
                        inputStream = provider.open();
                        listener.onOpen(index);
                    }
                }
                catch (Exception exception)
                {
                    FileDescriptorTransfer.Log.log(Level.INFO, "Failed opening InputStream", exception);
                    listener.onFailure(index, 0, exception);
                    return -2147287038;
                }
                return 0;
            }

            /// <summary>
            /// Joins two 32-bit halves, masking the low half so its sign bit isn't extended. For
            /// example, low -1 and high 1 give (1 &lt;&lt; 32) + 4294967295 = 8589934591.
            /// </summary>
            private long toLong(int dwLow, int dwHigh)
            {
                long low = dwLow & 4294967295L;
                long high = dwHigh;
                return (high << 32) + low;
            }

            /// <summary>
            /// Computes the target from the origin. A target equal to position succeeds and, when
            /// newPosAddr is non-zero, writes the position there. A target outside 0..fileSize, or
            /// an unknown origin, returns STG_E_INVALIDFUNCTION. Any other target is logged and
            /// returns a failure code. For example, at position 0 a STREAM_SEEK_END move of 0 on a
            /// 100-byte file targets 100, which is in range but different, so it fails.
            /// </summary>
            private long Seek(long dlibMove, int dwOrigin, long newPosAddr)
            {
                long newPosition = position;
                if (dwOrigin == STREAM_SEEK_SET)
                {
                    newPosition = dlibMove;
                }
                else if (dwOrigin == STREAM_SEEK_CUR)
                {
                    newPosition = position + dlibMove;
                }
                else if (dwOrigin == STREAM_SEEK_END)
                {
                    newPosition = provider.fileSize + dlibMove;
                }
                else
                {
                    return STG_E_INVALIDFUNCTION;
                }
                if (newPosition == position)
                {
                    if (newPosAddr != 0L)
                    {
                        OS.MoveMemory(newPosAddr, new long[] { newPosition }, 8);
                    }
                    return 0L;
                }
                if (newPosition < 0L || newPosition > provider.fileSize)
                {
                    return STG_E_INVALIDFUNCTION;
                }
                FileDescriptorTransfer.Log.fine("Called IStream.Seek in non-implemented path");
                return -2147467263L;
            }

            private long CopyTo(IStream pstm, long cb, long cbReadPtr, long cbWrittenPtr)
            {
                int result = openStream();
                if (result != 0)
                {
                    return result;
                }
                // The COM byte limit is unsigned, so a value that looks negative here is taken as
                // unlimited.
                cb = cb < 0L ? long.MaxValue : cb;
                long size = -1L;
                try
                {
                    if (inputStream.getSize() > 0L)
                    {
                        size = inputStream.getSize();
                    }
                }
                catch (ContentIOException)
                {
                }
                // The limit is then capped by the source's size when it is positive, and otherwise
                // by provider.getActualFileSize().
                cb = java.lang.Math.min(cb, size <= 0L ? provider.getActualFileSize() : size);
                long totalRead = 0L;
                long totalWritten = 0L;
                // The native chunk buffer is freed in the finally block. The read and written
                // totals are also reported there, so the caller gets them on failure too.
                long heapBuffer = OS.HeapAlloc(OS.GetProcessHeap(), 0, FileDescriptorTransfer.bufSize);
                try
                {
                    while (cb != 0L)
                    {
                        long chunk = java.lang.Math.min(cb, 4096L);
                        int[] read = new int[1];
                        int readResult = Read(heapBuffer, (int)chunk, read);
                        // A Read result of 1 with zero bytes ends the copy normally. Any other
                        // non-zero result is reported to the listener and returned.
                        if (readResult != 0 && readResult != 1)
                        {
                            listener.onFailure(index, readResult, null);
                            return readResult;
                        }
                        if (read[0] == 0)
                        {
                            break;
                        }
                        totalRead += read[0];
                        cb -= read[0];
                        int offset = 0;
                        // The destination may accept fewer bytes than offered, so each chunk is
                        // written repeatedly, advancing offset, until all of it is taken. Any
                        // write error stops the copy.
                        while (read[0] > 0)
                        {
                            int[] written = new int[1];
                            int writeResult = pstm.Write(heapBuffer + offset, read[0], written);
                            if (writeResult != 0)
                            {
                                listener.onFailure(index, writeResult, null);
                                return writeResult;
                            }
                            totalWritten += written[0];
                            offset += written[0];
                            read[0] -= written[0];
                        }
                    }
                    // onCopyTo is reported only after the copy ends without an error.
                    listener.onCopyTo(index);
                    return 0L;
                }
                catch (Exception exception)
                {
                    listener.onFailure(index, 0, exception);
                    FileDescriptorTransfer.Log.log(Level.SEVERE, "", exception);
                    return -2147024882L;
                }
                finally
                {
                    OS.HeapFree(OS.GetProcessHeap(), 0, heapBuffer);
                    if (cbReadPtr != 0L)
                    {
                        OS.MoveMemory(cbReadPtr, new long[] { totalRead }, 8);
                    }
                    if (cbWrittenPtr != 0L)
                    {
                        OS.MoveMemory(cbWrittenPtr, new long[] { totalWritten }, 8);
                    }
                }
            }
        }

        /// <summary>
        /// One provider per descriptor record received by nativeToJava. It owns one reference on
        /// the data object, added there and released in disposeInternal. Its contents are fetched
        /// on first use through the CF_FILECONTENTSID format for its index.
        /// </summary>
        internal class DataObjectFileProvider : FileContentDnDFileProvider
        {
            internal FileDescriptorTransfer transfer;

            private IDataObject dataObject;

            private int index;

            internal DataObjectFileProvider(FileDescriptorTransfer transfer, IDataObject dataObject, int index)
            {
                this.transfer = transfer;
                this.dataObject = dataObject;
                this.index = index;
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Fetches the contents on the UI thread through ContentLoader, then returns the path.
            /// For IStorage contents this is the temporary file. Because getContent returns early
            /// once data is held, calls after the first do not query the data object again.
            /// </summary>
            public override string getFullPath()
            {
                JUIUtil.syncExec(new ContentLoader(this, dataObject, index));
                return base.getFullPath();
            }

            /// <summary>
            /// Ensures the contents are fetched before the base open takes them over.
            /// </summary>
            public override ContentInputStream open()
            {
                getFullPath();
                return base.open();
            }

            protected internal override void disposeInternal()
            {
                FileDescriptorTransfer.syncIUnknownReleaser(dataObject);
                base.disposeInternal();
            }

            internal class ContentLoader : Object, Runnable
            {
                internal DataObjectFileProvider owner;

                private IDataObject dataObject;

                private int index;

                internal ContentLoader(DataObjectFileProvider owner, IDataObject dataObject, int index)
                {
                    this.owner = owner;
                    this.dataObject = dataObject;
                    this.index = index;
                }

                /// <summary>
                /// Runs on the UI thread, where the data object's GetData is called.
                /// </summary>
                public virtual void run()
                {
                    owner.getContent(dataObject, FileDescriptorTransfer.CF_FILECONTENTSID, index);
                }
            }
        }

        internal class IUnknownReleaser : Object, Runnable
        {
            private IUnknown unknown;

            internal IUnknownReleaser(IUnknown unknown)
            {
                this.unknown = unknown;
            }

            /// <summary>
            /// Releases one reference; a null wrapper does nothing.
            /// </summary>
            public virtual void run()
            {
                if (unknown != null)
                {
                    unknown.Release();
                }
            }
        }

        /// <summary>
        /// Holds at most one fetched content at a time: an IStream in _in, or a ready stream in
        /// _contentIn. _fullPath is set only for an IStorage saved to a temporary file, and
        /// disposeInternal removes that file.
        /// </summary>
        public class FileContentDnDFileProvider : DnDFileProvider
        {
            private IStream _in;

            private ContentInputStream _contentIn;

            private string _fullPath;

            public FileContentDnDFileProvider()
            {
                GC.KeepAlive(this);
            }

            /// <summary>
            /// Fetches data for cfFormat and streamIndex (-1 for the whole object) and keeps it for
            /// open. Returns 0 on success or when data is already held. It returns GetData's
            /// HRESULT when that call fails, and a general failure code for an unsupported medium
            /// or an IStorage that can't be saved.
            /// </summary>
            public virtual int getContent(IDataObject dataObj, int cfFormat, int streamIndex)
            {
                if (_in != null || _contentIn != null)
                {
                    return 0;
                }
                string context = (streamIndex == -1) ? "List of files" : JTextUtil.nullToEmpty(fileName);
                STGMEDIUM stgmedium = new STGMEDIUM();
                int basicData;
                if ((basicData = FileDescriptorTransfer.FileContentDnDFileProvider.getBasicData(dataObj, cfFormat, streamIndex, stgmedium)) != 0)
                {
                    FileDescriptorTransfer.Log.severe(JTextUtil.format("File context: '{0}', COM call to IDataObject.GetData(CF_FILECONTENTSID) failed with HRESULT={1}", new object[]
                    {
                        context,
                        Integer.toHexString(basicData)
                    }));
                    return basicData;
                }
                int tymed = stgmedium.tymed;
                LogUtils.LogMethod(FileDescriptorTransfer.Log, Level.FINER, "FileContentDnDFileProvider.getContent", "processing tymed for " + context, new object[]
                {
                    Integer.valueOf(tymed)
                });
                // The IStream reference taken from the medium is released later by
                // disposeInternal, or by the wrapping stream's close once open has handed it out.
                if (tymed == FileDescriptorTransfer.TYMED_ISTREAM)
                {
                    _in = new IStream(stgmedium.unionField);
                    return 0;
                }
                // Tymed 1 carries a global memory block whose bytes are copied into an array. The
                // block is then freed through pUnkForRelease when one is given, and by GlobalFree
                // otherwise, following the STGMEDIUM ownership rule.
                if (tymed == 1)
                {
                    long unionField = stgmedium.unionField;
                    int size = OS.GlobalSize(unionField);
                    byte[] bytes = new byte[size];
                    long dst = OS.GlobalLock(unionField);
                    OS.MoveMemory(bytes, dst, size);
                    OS.GlobalUnlock(unionField);
                    if (stgmedium.pUnkForRelease != 0L)
                    {
                        new IUnknown(stgmedium.pUnkForRelease).Release();
                    }
                    else
                    {
                        OS.GlobalFree(unionField);
                    }
                    _contentIn = new FileDescriptorTransfer.MemoryContentInputStream(bytes);
                    return 0;
                }
                // 8 is TYMED_ISTORAGE. The storage is copied into a temporary ".msg" file and
                // released, and the file's contents are then served as a file stream. If saving
                // fails, the file is deleted and the HRESULT returned.
                if (tymed == 8)
                {
                    File file = null;
                    try
                    {
                        file = File.createTempFile(FileDescriptorTransfer.ExportedItemPrefix, ".msg");
                        IStorage storage = new IStorage(stgmedium.unionField);
                        basicData = FileDescriptorTransfer.saveStorageToFile(storage, file);
                        storage.Release();
                        if (basicData != 0)
                        {
                            FileDescriptorTransfer.Log.severe((new StringBuilder()).append("saveStorageToFile ").append(file.getAbsolutePath()).append(" failed").toString());
                            file.delete();
                            return basicData;
                        }
                        _fullPath = file.getAbsolutePath();
                        _contentIn = new FileContentInputStream(file);
                        return 0;
                    }
                    catch (Exception exception)
                    {
                        FileDescriptorTransfer.Log.log(Level.SEVERE, JTextUtil.format("Could not read IStorage data for {0}.", new object[]
                        {
                            context
                        }), exception);
                        // The file is deleted only if no stream was built on it yet; once
                        // _contentIn exists, disposeInternal removes it instead.
                        if (file != null && _contentIn == null)
                        {
                            file.delete();
                        }
                    }
                }
                else
                {
                    FileDescriptorTransfer.Log.severe(JTextUtil.format("File context: '{0}'. COM call to IDataObject.GetData(CF_FILECONTENTSID) returned with unsupported TYMED={1}", new object[]
                    {
                        context,
                        Integer.valueOf(tymed)
                    }));
                }
                return -2147467259;
            }

            /// <summary>
            /// Hands the fetched content to the caller and clears both fields, so a second open
            /// without a new getContent throws IOException. A held IStream is wrapped together with
            /// the descriptor's fileSize; when that size is -1, the wrapper's getSize asks the
            /// stream.
            /// </summary>
            public override ContentInputStream open()
            {
                if (_in == null && _contentIn == null)
                {
                    string text = JTextUtil.format("Could not load '{0}'.", new object[]
                    {
                        fileName
                    });
                    throw new IOException(text);
                }
                object stream = null;
                if (_in != null)
                {
                    stream = new FileDescriptorTransfer.FileContentDnDFileProvider.IStreamContentInputStream(_in, fileSize);
                }
                else
                {
                    stream = _contentIn;
                }
                _in = null;
                _contentIn = null;
                return (ContentInputStream)stream;
            }

            public override string getFullPath()
            {
                return (_fullPath == null) ? base.getFullPath() : _fullPath;
            }

            /// <summary>
            /// Asks the data object for one format and index. Tymed 13 combines bit 1 with
            /// TYMED_ISTREAM (4) and TYMED_ISTORAGE (8), so the source may answer with any of the
            /// three media that getContent handles. The medium is written into stgmedium.
            /// </summary>
            public static int getBasicData(IDataObject data, int cfFormat, int streamIndex, STGMEDIUM stgmedium)
            {
                FORMATETC formatetc = new FORMATETC();
                formatetc.tymed = 13;
                formatetc.dwAspect = 1;
                formatetc.cfFormat = cfFormat;
                formatetc.lindex = streamIndex;
                LogUtils.LogMethod(FileDescriptorTransfer.Log, Level.FINER, "FileContentDnDFileProvider.ctor", "getting data for index", new object[]
                {
                    Integer.valueOf(cfFormat),
                    Integer.valueOf(streamIndex)
                });
                return data.GetData(formatetc, stgmedium);
            }

            /// <summary>
            /// Runs IStream Stat on the display thread into a native buffer that is larger than
            /// STATSTG. It copies the result out, returning null on a non-zero HRESULT. The buffer
            /// is freed on every path: here when syncExec throws, before returning null, and in the
            /// last finally.
            /// </summary>
            private static STATSTG Stat(IStream s, int flags)
            {
                STATSTG statstg = new STATSTG();
                int size = STATSTG.@sizeof + 1000;
                long buffer = OS.CoTaskMemAlloc(size);
                bool called = false;
                int[] result = new int[1];
                try
                {
                    long address = s.getAddress();
                    Display.getDefault().syncExec(new FileDescriptorTransfer.FileContentDnDFileProvider.StatCall(result, address, buffer, flags));
                    called = true;
                }
                finally
                {
                    if (!called)
                    {
                        OS.CoTaskMemFree(buffer);
                    }
                }
                if (result[0] != 0)
                {
                    OS.CoTaskMemFree(buffer);
                    return null;
                }
                try
                {
                    COM.MoveMemory(statstg, buffer, STATSTG.@sizeof);
                    return statstg;
                }
                finally
                {
                    OS.CoTaskMemFree(buffer);
                }
            }

            /// <summary>
            /// Calls vtable slot 5, IStream Seek, with origin 0 (STREAM_SEEK_SET in STATFLAG's
            /// neighbour constants on FileContentsStream), so pos is an absolute offset.
            /// </summary>
            private static int Seek(IStream s, long pos)
            {
                return COM.VtblCall(5, s.getAddress(), pos, 0, new long[1]);
            }

            /// <summary>
            /// Finalization disposes as well, so the held COM reference and temporary file are
            /// released even without an explicit dispose.
            /// </summary>
            protected internal override void finalize()
            {
                dispose();
            }

            /// <summary>
            /// Releases the IStream on the UI thread, closes any unopened stream, and removes the
            /// temporary file named by _fullPath.
            /// </summary>
            protected internal override void disposeInternal()
            {
                FileDescriptorTransfer.syncIUnknownReleaser(_in);
                _in = null;
                if (_contentIn != null)
                {
                    JContentLibraryUtils.closeInputStream(_contentIn);
                    _contentIn = null;
                }
                JFileUtil.try2RemoveFile(_fullPath);
            }

            internal class StatCall : Object, Runnable
            {
                private int[] result;

                private long streamAddress;

                private long statAddress;

                private int flags;

                internal StatCall(int[] result, long streamAddress, long statAddress, int flags)
                {
                    this.result = result;
                    this.streamAddress = streamAddress;
                    this.statAddress = statAddress;
                    this.flags = flags;
                }

                public virtual void run()
                {
                    // Slot 12 is IStream Stat; its HRESULT goes back to Stat through the shared
                    // array.
                    result[0] = OS.VtblCall(12, streamAddress, statAddress, flags);
                }
            }

            /// <summary>
            /// A ContentInputStream over a received IStream. Each read is marshalled to the display
            /// thread with syncExec, and close releases the stream and the lazily allocated native
            /// buffer pv asynchronously on that thread.
            /// </summary>
            internal class IStreamContentInputStream : Object, ContentInputStream
            {
                private long pv;

                private long position;

                private long fileSize;

                private int[] bytesWritten;

                private byte[] buffer;

                private bool released;

                private int result;

                private IStream @in;

                private bool _closed;

                private bool didStat;

                public IStreamContentInputStream(IStream @in, long fileSize)
                {
                    position = 0L;
                    bytesWritten = new int[1];
                    buffer = new byte[FileDescriptorTransfer.bufSize];
                    released = false;
                    _closed = false;
                    didStat = false;
                    this.@in = @in;
                    this.fileSize = fileSize;
                }

                private void releaseCOMResources()
                {
                    Display.getDefault().asyncExec(new FileDescriptorTransfer.FileContentDnDFileProvider.IStreamContentInputStream.ComResourceReleaser(this));
                    @in = null;
                    pv = 0L;
                }

                /// <summary>
                /// Reads up to len bytes in chunks of at most bufSize through the native buffer pv.
                /// It stops at end of stream or on the first short chunk. For example, len 5000
                /// asks for 4096; if only 1000 arrive, the method returns 1000 without a second
                /// call. position advances by the total.
                /// </summary>
                private int internalRead(byte[] b, int off, int len)
                {
                    int total = 0;
                    if (pv == 0L)
                    {
                        pv = OS.CoTaskMemAlloc(FileDescriptorTransfer.bufSize);
                    }
                    while (len > 0)
                    {
                        int chunk = (len <= FileDescriptorTransfer.bufSize) ? len : FileDescriptorTransfer.bufSize;
                        bytesWritten[0] = 0;
                        int hr = @in.Read(pv, chunk, bytesWritten);
                        // A result of 1 with zero bytes means end of stream; a result of 1 with
                        // some bytes still copies them.
                        if (hr == 1 && bytesWritten[0] == 0)
                        {
                            break;
                        }
                        if (hr != 0 && hr != 1)
                        {
                            FileDescriptorTransfer.Log.severe((new StringBuilder()).append("COM call to IStream.read returned HRESULT=").append(Integer.toHexString(hr)).toString());
                            // The low 16 bits of the HRESULT select one of two messages from
                            // Win32Properties. Other codes are reported with the HRESULT in hex.
                            if ((short)hr == 2)
                            {
                                throw new ContentIOException(Win32Properties.FileDescriptorTransferFileNotFound);
                            }
                            if ((short)hr == 30)
                            {
                                throw new ContentIOException(Win32Properties.FileDescriptorTransferReadFailed);
                            }
                            throw new ContentIOException((new StringBuilder()).append("COM call to IStream.read returned HRESULT=0x").append(Integer.toHexString(hr)).toString());
                        }
                        // With offset 0 the bytes go straight into b; otherwise they are staged in
                        // buffer and copied to the offset.
                        if (off == 0)
                        {
                            OS.MoveMemory(b, pv, bytesWritten[0]);
                        }
                        else
                        {
                            OS.MoveMemory(buffer, pv, bytesWritten[0]);
                            Array.Copy(buffer, 0, b, off, bytesWritten[0]);
                        }
                        total += bytesWritten[0];
                        if (bytesWritten[0] != chunk)
                        {
                            break;
                        }
                        len -= chunk;
                        off += chunk;
                    }
                    position += total;
                    return total;
                }

                /// <summary>
                /// Closing twice does nothing the second time.
                /// </summary>
                public virtual void close()
                {
                    if (!_closed)
                    {
                        _closed = true;
                        releaseCOMResources();
                    }
                }

                /// <summary>
                /// Exceptions thrown on the display thread are carried back in ioex and rethrown on
                /// the calling thread.
                /// </summary>
                public virtual int read(byte[] b, int off, int len)
                {
                    if (@in == null)
                    {
                        throw new ContentIOException(Win32Properties.FileDescriptorTransferFileNotFound);
                    }
                    int[] ia = new int[1];
                    ContentIOException[] ioex = new ContentIOException[1];
                    Display.getDefault().syncExec(new FileDescriptorTransfer.FileContentDnDFileProvider.IStreamContentInputStream.ReadCall(this, ia, b, off, len, ioex));
                    if (ioex[0] != null)
                    {
                        throw ioex[0];
                    }
                    return ia[0];
                }

                /// <summary>
                /// When the descriptor gave no size, the stream is asked once through Stat with
                /// STATFLAG_NONAME. If that fails, -1 is kept and Stat isn't retried.
                /// </summary>
                public virtual long getSize()
                {
                    if (fileSize == -1L && @in != null && !didStat)
                    {
                        didStat = true;
                        STATSTG statstg = FileDescriptorTransfer.FileContentDnDFileProvider.Stat(@in, 1);
                        if (statstg != null)
                        {
                            fileSize = statstg.cbSize;
                        }
                    }
                    return fileSize;
                }

                public virtual bool hasPosition()
                {
                    return true;
                }

                public virtual long getPosition()
                {
                    return position;
                }

                /// <summary>
                /// A call with the current position does nothing. Otherwise position is updated
                /// before the seek, and a failed seek throws ContentIOException.
                /// </summary>
                public virtual void setPosition(long pos)
                {
                    if (position == pos)
                    {
                        return;
                    }
                    position = pos;
                    result = FileDescriptorTransfer.FileContentDnDFileProvider.Seek(@in, pos);
                    if (result != 0)
                    {
                        FileDescriptorTransfer.Log.severe((new StringBuilder()).append("COM call to IStream.seek returned HRESULT=").append(Integer.toHexString(result)).toString());
                        throw new ContentIOException((new StringBuilder()).append("COM call to IStream.Seek returned HRESULT=0x").append(Integer.toHexString(result)).toString());
                    }
                }

                internal class ReadCall : Object, Runnable
                {
                    internal IStreamContentInputStream stream;

                    private int[] bytesRead;

                    private byte[] buffer;

                    private int offset;

                    private int length;

                    private ContentIOException[] exception;

                    internal ReadCall(IStreamContentInputStream stream, int[] bytesRead, byte[] buffer, int offset, int length, ContentIOException[] exception)
                    {
                        this.stream = stream;
                        this.bytesRead = bytesRead;
                        this.buffer = buffer;
                        this.offset = offset;
                        this.length = length;
                        this.exception = exception;
                    }

                    public virtual void run()
                    {
                        try
                        {
                            // Runs on the display thread; a ContentIOException is logged and
                            // handed back to read through the shared array instead of escaping
                            // syncExec.
                            bytesRead[0] = stream.internalRead(buffer, offset, length);
                        }
                        catch (ContentIOException ex)
                        {
                            FileDescriptorTransfer.Log.log(Level.SEVERE, "An IO exception occurred while reading from COM stream.", ex);
                            exception[0] = ex;
                        }
                    }
                }

                internal class ComResourceReleaser : Object, Runnable
                {
                    internal IStream s;

                    internal long combuf;

                    internal IStreamContentInputStream owner;

                    internal ComResourceReleaser(IStreamContentInputStream owner)
                    {
                        this.owner = owner;
                        s = owner.@in;
                        combuf = owner.pv;
                    }

                    /// <summary>
                    /// Runs later on the display thread with the references copied at construction;
                    /// either one may be absent.
                    /// </summary>
                    public virtual void run()
                    {
                        if (s != null)
                        {
                            s.Release();
                        }
                        if (combuf != 0L)
                        {
                            OS.CoTaskMemFree(combuf);
                        }
                    }
                }
            }

            /// <summary>
            /// Flag values for Stat. STATFLAG_NONAME (1) is the one used by
            /// IStreamContentInputStream.getSize.
            /// </summary>
            public class STATFLAG : Object
            {
                public STATFLAG(FileContentDnDFileProvider provider)
                {
                    this.provider = provider;
                }

                public const int STATFLAG_DEFAULT = 0;

                public const int STATFLAG_NONAME = 1;

                public const int STATFLAG_NOOPEN = 2;

                internal FileContentDnDFileProvider provider;
            }
        }

        /// <summary>
        /// The shell FILEDESCRIPTOR record as read and written in little-endian field order. It has
        /// 72 fixed bytes, followed by a 260-character name that takes 520 bytes in wide form and
        /// 260 in ANSI form. checkDescriptorCount relies on these sizes.
        /// </summary>
        internal class FILEDESC : Object
        {
            public FILEDESC()
            {
                clsid = new GUID();
                sizel = new POINT();
                pointl = new POINT();
            }

            /// <summary>
            /// Reads fields in the same order write emits them. The 64-bit size is stored high half
            /// first.
            /// </summary>
            internal void read(LEDataInputStream readIn, bool isWideFormat)
            {
                dwFlags = readIn.readInt();
                clsid.Data1 = readIn.readInt();
                clsid.Data2 = readIn.readShort();
                clsid.Data3 = readIn.readShort();
                clsid.Data4[0] = (byte)readIn.readByte();
                clsid.Data4[1] = (byte)readIn.readByte();
                clsid.Data4[2] = (byte)readIn.readByte();
                clsid.Data4[3] = (byte)readIn.readByte();
                clsid.Data4[4] = (byte)readIn.readByte();
                clsid.Data4[5] = (byte)readIn.readByte();
                clsid.Data4[6] = (byte)readIn.readByte();
                clsid.Data4[7] = (byte)readIn.readByte();
                sizel.x = readIn.readInt();
                sizel.y = readIn.readInt();
                pointl.x = readIn.readInt();
                pointl.y = readIn.readInt();
                dwFileAttributes = readIn.readInt();
                ftCreationTime = readIn.readLong();
                ftLastAccessTime = readIn.readLong();
                ftLastWriteTime = readIn.readLong();
                long high = (long)readIn.readInt();
                // Masking keeps the low half unsigned: high 0 and low -1 give 4294967295, not -1.
                long low = (long)readIn.readInt() & 4294967295L;
                nFileSize = (high << 32) + low;
                FileDescriptorTransfer.Log.fine((new StringBuilder()).append("Wide format: ").append(isWideFormat).toString());
                if (isWideFormat)
                {
                    // The wide name field is always 260 chars; the name ends at the first NUL.
                    char[] wideName = new char[260];
                    for (int i = 0; i < wideName.Length; i++)
                    {
                        wideName[i] = readIn.readChar();
                    }
                    int j = 0;
                    while (wideName[j] != '\0')
                    {
                        j++;
                    }
                    sFileName = String.newhelper(wideName, 0, j);
                    return;
                }
                // The ANSI field is converted to chars with MultiByteToWideChar, and the name is
                // cut at the first NUL of the converted text.
                byte[] ansiBytes = new byte[260];
                readIn.read(ansiBytes);
                int k = 0;
                while (ansiBytes[k] != 0)
                {
                    k++;
                }
                char[] ansiName = new char[ansiBytes.Length];
                OS.MultiByteToWideChar(0, 1, ansiBytes, ansiBytes.Length, ansiName, ansiName.Length);
                int l;
                for (l = 0; l < ansiName.Length; l++)
                {
                    if (ansiName[l] == '\0')
                    {
                        break;
                    }
                }
                sFileName = String.newhelper(ansiName, 0, l);
            }

            internal bool hasFlag(int val)
            {
                return (dwFlags & val) != 0;
            }

            /// <summary>
            /// Writes the record field by field, the mirror of read. The wide name is written as
            /// chars and padded with NUL up to 260. The ANSI name uses String.getBytes in the
            /// default encoding and is padded with zero bytes up to 260.
            /// </summary>
            internal void write(LEDataOutputStream writeOut, bool isWideFormat)
            {
                writeOut.writeInt(dwFlags);
                writeOut.writeInt(clsid.Data1);
                writeOut.writeShort(clsid.Data2);
                writeOut.writeShort(clsid.Data3);
                writeOut.writeByte((byte)clsid.Data4[0]);
                writeOut.writeByte((byte)clsid.Data4[1]);
                writeOut.writeByte((byte)clsid.Data4[2]);
                writeOut.writeByte((byte)clsid.Data4[3]);
                writeOut.writeByte((byte)clsid.Data4[4]);
                writeOut.writeByte((byte)clsid.Data4[5]);
                writeOut.writeByte((byte)clsid.Data4[6]);
                writeOut.writeByte((byte)clsid.Data4[7]);
                writeOut.writeInt(sizel.x);
                writeOut.writeInt(sizel.y);
                writeOut.writeInt(pointl.x);
                writeOut.writeInt(pointl.y);
                writeOut.writeInt(dwFileAttributes);
                writeOut.writeLong(ftCreationTime);
                writeOut.writeLong(ftLastAccessTime);
                writeOut.writeLong(ftLastWriteTime);
                writeOut.writeInt((int)(nFileSize >> 32));
                writeOut.writeInt((int)(nFileSize & 4294967295L));
                if (isWideFormat)
                {
                    for (int i = 0; i < String.instancehelper_length(sFileName); i++)
                    {
                        writeOut.writeChar(String.instancehelper_charAt(sFileName, i));
                    }
                    for (int j = String.instancehelper_length(sFileName); j < 260; j++)
                    {
                        writeOut.writeChar('\0');
                    }
                    return;
                }
                byte[] bytes = String.instancehelper_getBytes(sFileName);
                writeOut.write(bytes);
                for (int k = bytes.Length; k < 260; k++)
                {
                    writeOut.writeByte(0);
                }
            }

            internal int dwFlags;

            private GUID clsid;

            private POINT sizel;

            private POINT pointl;

            internal int dwFileAttributes;

            internal long ftCreationTime;

            internal long ftLastAccessTime;

            internal long ftLastWriteTime;

            internal long nFileSize;

            internal string sFileName;

            private const int FD_CREATETIME = 8;

            private const int FD_ACCESSTIME = 16;

            private const int FD_WRITESTIME = 32;

            private const int FD_ATTRIBUTES = 4;

            private const int FD_FILESIZE = 64;

            private const int FD_PROGRESSUI = 16384;

            private const int FD_LINKUI = 32768;
        }

        /// <summary>
        /// The object that callers pass to javaToNative. Its constructor builds the listener as a
        /// proxy over ItemPasteToNativeListener extensions and reports onCreation with the owner
        /// and providers before any transfer happens.
        /// </summary>
        public class FileDescriptorDnDContent : Object
        {
            public FileDescriptorDnDContent(object owner, DnDFileProvider[] descs)
            {
                java.lang.Class key = ClassLiteral<ItemPasteToNativeListener>.Value;
                _publisher = (ItemPasteToNativeListener)ExtensionPointInstantiator.createProxyForInstancesOf(key, FileDescriptorTransfer.Log);
                _descs = descs;
                _publisher.onCreation(owner, _descs);
            }

            public ItemPasteToNativeListener publisher
            {
                get => _publisher;
                private set => _publisher = value;
            }

            public DnDFileProvider[] descs
            {
                get => _descs;
                private set => _descs = value;
            }

            internal ItemPasteToNativeListener _publisher;

            internal DnDFileProvider[] _descs;
        }

        /// <summary>
        /// A ContentInputStream over a byte array copied out of a global memory block. close does
        /// nothing, getSize returns the array length, and setPosition accepts any value from 0 to
        /// that length.
        /// </summary>
        internal class MemoryContentInputStream : Object, ContentInputStream
        {
            public MemoryContentInputStream(byte[] buffer)
            {
                this.buffer = buffer;
                pos = 0L;
            }

            public virtual void close()
            {
            }

            public virtual long getPosition()
            {
                return pos;
            }

            public virtual long getSize()
            {
                return buffer.Length;
            }

            public virtual bool hasPosition()
            {
                return true;
            }

            public virtual int read(byte[] buffer, int off, int len)
            {
                if (pos + off + len > this.buffer.Length)
                {
                    len = (int)(this.buffer.Length - pos - off);
                }
                if (len < 0)
                {
                    return -1;
                }
                for (int i = 0; i < len; i++)
                {
                    buffer[i] = (byte)this.buffer[pos + off + i];
                }
                pos += off + len;
                return len;
            }

            public virtual void setPosition(long newpos)
            {
                if (newpos < 0L || newpos > (long)buffer.Length)
                {
                    throw new IllegalArgumentException();
                }
                pos = newpos;
            }

            private readonly byte[] buffer;

            private long pos;
        }
    }
}
