using java.lang;
using java.util.logging;
using org.eclipse.swt.@internal.ole.win32;
using org.eclipse.swt.@internal.win32;
using com.daltedor.contentlibrary;
using com.daltedor.utils;
using StringBuilder = System.Text.StringBuilder;

namespace com.daltedor.common.win32.mapi
{
	/// <summary>
	/// wrapper to COM classes
	/// </summary>
	internal class ComWrapper : Object
	{
        private static Logger Log;

        internal const short PT_UNSPECIFIED = 0;
        private const short PT_NULL = 1;
        internal const short PT_I2 = 2;
        internal const short PT_LONG = 3;
        internal const short PT_R4 = 4;
        internal const short PT_DOUBLE = 5;
        internal const short PT_CURRENCY = 6;
        internal const short PT_APPTIME = 7;
        internal const short PT_ERROR = 10;
        internal const short PT_BOOLEAN = 11;
        internal const short PT_OBJECT = 13;
        internal const short PT_I8 = 20;
        internal const short PT_STRING8 = 30;
        internal const short PT_UNICODE = 31;
        internal const short PT_SYSTIME = 64;
        internal const short PT_ARRAY = 0x1000;
        private const short PT_CLSID = 72;
        internal const short PT_BINARY = 258;


        static ComWrapper()
        {

            Log = Logger.getLogger(typeof(ComWrapper).FullName);
        }

        internal ComWrapper()
        {
        }

        public static IStorage openStorage(string storageFilePath)
        {
            long[] addrStorge = new long[1];
            int CURRENT_TRANSACTION = 32;
            // The path is passed as a '\0'-terminated char array, as the native call expects a
            // terminated wide string.
            long hr = COM.StgOpenStorage(new StringBuilder(storageFilePath).Append("\0").ToString().ToCharArray(), 0x00000000, CURRENT_TRANSACTION, 0x00000000, 0, addrStorge);
            if (hr != COM.S_OK)
            {
                string ss = "COM call to StgCreateDocfile() returned HRESULT=" + Integer.toHexString((int)hr);
                Log.severe(ss);
                Utils.rethrow(new ContentIOException(ss));
            }
            return new IStorage(addrStorge[0]);
        }

        /**
         * Read the contents of the IStream with the given name inside the provided IStorage and return the data
         * of the stream as a byte array.
         *
         * @param storage The IStorage where the IStream resides.  It cannot be closed or released while the
         * IStream is being used.
         * @param streamName The name of the IStream.
         * @return A byte array containing the contents of the IStream.
         * @throws ContentIOException Thrown if a COM error occurs.
         */
        public static byte[] readStream(IStorage storage, string streamName)
        {
            IStream s = null;

            try
            {
                s = openStream(storage, streamName);

                return readStream(s);
            }
            finally
            {
                // The stream is released even if reading throws. The storage stays open and
                // remains the caller's to release.
                if (s != null)
                {
                    s.Release();
                }
            }
        }

        /**
         * Get the IEnumSTATSTG object from the provided IStorage that allows iteration of all of the stats of the
         * IStorage's containing elements.
         *
         * @param storage The IStorage to be operated on.
         * @return The IEnumSTATSTG instance of this IStorage.
         */
        public static IEnumSTATSTG getEnumElements(IStorage storage)
        {
            long[] addrEnum = new long[1];
            storage.EnumElements(0, 0, 0, addrEnum);
            return new IEnumSTATSTG(addrEnum[0]);
        }

        /**
         * Return the next STATSTG element from the iteration of STATSTGs in the provided IEnumSTATSTG.
         * @param storageElementEnum The IEnumSTATSTG which contains a collection of STATSTGs.
         * @return The next STATSTG or null if there are no more elements in the IEnumSTATSTG.
         */
        public static STATSTG getNextStatElement(IEnumSTATSTG storageElementEnum)
        {
            int[] element = new int[1];
            long ptrMemory = OS.GlobalAlloc(OS.GMEM_ZEROINIT, STATSTG.@sizeof);
            storageElementEnum.Next(1, ptrMemory, element);

            // Fewer than one element returned means the enumeration is finished. The block is
            // still freed before returning null.
            if (element[0] != 1 /* Next() did not return a single element! */)
            {
                OS.GlobalFree(ptrMemory);

                return null;
            }

            STATSTG elementStat = new STATSTG();

            // The STATSTG is copied into a managed object first, because the global block is freed
            // right after.
            COM.MoveMemory(elementStat, ptrMemory, STATSTG.@sizeof);

            OS.GlobalFree(ptrMemory);

            return elementStat;
        }

        /**
         * Return the trimmed name of the element from the passed-in COM STATSTG object.
         *
         * @param elementStat The STATSTG which contains the raw COM name for this element.
         * @return The String version of the name of this STATSTG element.
         */
        public static string getElementName(STATSTG elementStat)
        {
            // GlobalSize gives the size in bytes, but it is used as a char count, so the array is
            // twice as long as needed and only its first half is filled. For example, a 5-char
            // name with its terminator is 12 bytes, giving 12 chars of which 6 are copied and the
            // rest stay '\0'. The trim below strips that trailing padding, since Java trim removes
            // every char up to ' '.
            int nameLength = OS.GlobalSize(elementStat.pwcsName);
            long ptrMemory = OS.GlobalLock(elementStat.pwcsName);
            char[] chars = new char[nameLength];

            OS.MoveMemory(chars, ptrMemory, nameLength);

            OS.GlobalUnlock(elementStat.pwcsName);

            return java.lang.String.instancehelper_trim(new string(chars));
        }
        public static IStorage openStorage(IStorage storage, string storageName)
        {

            long[] ppstg = new long[1];
            int hr = OpenStorage(storage, storageName, 0, COM.STGM_SHARE_EXCLUSIVE, null, 0, ppstg);

            if (hr != COM.S_OK)
            {
                // Unlike opening a storage file, a missing sub-storage is only logged at fine
                // level and gives null. Callers must check for null.
                Log.fine(JTextUtil.format("COM call to OpenStorage() storageName={0} returned HRESULT={1}", new object[] { storageName, Integer.valueOf(hr) }));

                return null;
            }
            else
                return new IStorage(ppstg[0]);
        }

        private static int OpenStorage(IStorage storage, string pwcsName, long pstgPriority, int grfMode, string[] snbExclude, int reserved, long[] ppStg)
        {
            if (snbExclude != null)
                return COM.E_INVALIDARG;

            long ptr = toBSTR(pwcsName);

            try
            {
                // Slot 6 of the IStorage vtable is OpenStorage. snbExclude is passed as 0 because
                // a non-null value is rejected above.
                return Shell32Wrapper.VtblCall(6, storage.getAddress(), ptr, pstgPriority, grfMode, 0, reserved, ppStg);
            }
            finally
            {
                // The BSTR is freed in finally, so it does not outlive the call even when the
                // vtable call throws.
                COM.SysFreeString(ptr);
            }
        }

        public static long toBSTR(string str)
        {
            return (str != null) ? COM.SysAllocString((new StringBuilder(str)).Append('\0').ToString().ToCharArray()) : (long)0;
        }
        /**
		 * Get the size in bytes of the IStream.
		 * @param s The IStream whose size must be determined.
		 * @return The size, or -1 if it cannot be determined.
		 */
        private static int getSize(IStream s)
        {
            STATSTG statstg = new STATSTG();

            int STREAM_STAT_INDEX = 12;
            int STATFLAG_NONAME = 1;
            int ptrSize = STATSTG.@sizeof + 1000;
            long ptrMemory = OS.CoTaskMemAlloc(ptrSize);
            // Slot 12 of the IStream vtable is Stat. STATFLAG_NONAME keeps Stat from allocating a
            // name, so only ptrMemory has to be freed.
            int hr = OS.VtblCall(STREAM_STAT_INDEX, s.getAddress(), ptrMemory, STATFLAG_NONAME);

            if (hr != COM.S_OK)
            {
                OS.CoTaskMemFree(ptrMemory);
                return -1;
            }

            try
            {
                COM.MoveMemory(statstg, ptrMemory, STATSTG.@sizeof);
                return (int)statstg.cbSize;
            }
            finally
            {
                OS.CoTaskMemFree(ptrMemory);
            }
        }
        private static IStream openStream(IStorage storage, string streamName)
        {
            long[] addrStream = new long[1];
            long hr = storage.OpenStream(streamName, 0, COM.STGM_SHARE_EXCLUSIVE, 0, addrStream);

            if (hr != COM.S_OK)
            {
                string ss = "COM call to OpenStream() returned HRESULT=" + Integer.toHexString((int)hr);

                Log.severe(ss);

                // rethrow() never returns. The return only satisfies the compiler.
                Utils.rethrow(new ContentIOException(ss));

                // rethrow() never returns
                return null;
            }
            else
            {
                return new IStream(addrStream[0]);
            }
        }
        /**
		 * Read the contents of the passed-in IStream and return the data. The caller
		 * must close the IStream.
		 *
		 * @param stream The IStream to be read. It cannot be closed while being used.
		 * @return A byte array containing all data from the IStream.
		 * @throws ContentIOException Thrown if a COM error occurs.
		 */
        public static byte[] readStream(IStream stream)
        {

            // getSize returns -1 when Stat fails, so max() falls back to 10. The size is only a
            // starting capacity, and the buffer grows as needed.
            ReusableByteOutputStream buffer =
                    new ReusableByteOutputStream(Math.max(getSize(stream), 10));

            int ptrByteBuff = 4096;
            long ptrMemory = OS.CoTaskMemAlloc(ptrByteBuff);
            int result = COM.S_OK;

            int[] bytesReadPtr = new int[1];

            byte[] theBytes;

            // The loop ends on a zero-byte read or on any result other than S_OK. The second case
            // is raised as an error below.
            while ((result = stream.Read(ptrMemory, ptrByteBuff, bytesReadPtr)) == COM.S_OK && bytesReadPtr[0] != 0)
            {
                // Only the bytes actually read are copied. The rest of the native buffer may hold
                // data from an earlier pass.
                theBytes = new byte[bytesReadPtr[0]];
                OS.MoveMemory(theBytes, ptrMemory, bytesReadPtr[0]);
                buffer.write(theBytes);
            }

            // The native buffer is freed before the result check, so it is released on both the
            // success path and the error path.
            OS.CoTaskMemFree(ptrMemory);

            if (result != COM.S_OK)
            {
                string ss = "COM call to Read() returned HRESULT=" + Integer.toHexString(result);

                Log.severe(ss);

                Utils.rethrow(new ContentIOException(ss));
                // rethrow() never returns

                return null;
            }
            else
            {
                return buffer.toByteArray();
            }
        }

        /**
         * Implements a ByteArrayOutputStream that allows reuse of the underlying byte[].  When the stream is established
         * it requests a preferred size which is used to create the underlying byte[].  As the stream is written to the
         * byte[] is resized if needed.  When the data from the stream is required use the toByteArray() method to
         * return a byte[] of the exact size.
         */

        internal class ReusableByteOutputStream : Object
        {
            private byte[] _buffer;
            /// <summary>
            /// _loc is the count of valid bytes at the start of _buffer.
            /// </summary>
            internal int _loc;

            public ReusableByteOutputStream(int initialSize)
            {

                _loc = 0;
                _buffer = new byte[initialSize];
            }

            public virtual void write(byte[] inp)
            {
                if (_buffer.Length < _loc + inp.Length)
                {
                    // The buffer grows to at least double its size to limit reallocations. For
                    // example, with a 10-byte buffer, _loc 8 and a 4096-byte write, it grows to
                    // max(4104, 20) = 4104.
                    byte[] _buf = new byte[Math.max(_loc + inp.Length, _buffer.Length * 2)];

                    java.lang.System.arraycopy(_buffer, 0, _buf, 0, _loc);
                    _buffer = _buf;
                }

                java.lang.System.arraycopy(inp, 0, _buffer, _loc, inp.Length);
                _loc += inp.Length;
            }

            public virtual byte[] toByteArray()
            {
                // When the buffer is exactly full, it is returned without copying. Any later
                // non-empty write must then reallocate, so this stream never changes the returned
                // array.
                if (_loc == _buffer.Length)
                {
                    return _buffer;
                }

                byte[] ret = new byte[_loc];

                java.lang.System.arraycopy(_buffer, 0, ret, 0, _loc);
                return ret;
            }
        }
    }
}
