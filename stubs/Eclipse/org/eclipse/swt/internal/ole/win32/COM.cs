// Stand-in for org.eclipse.swt.internal.ole.win32.COM (COM/OLE entry points). There is no COM here: object creation
// fails with the usual HRESULT; structured storage is compound files (Docfile); BSTRs and memory copies work on process
// memory.
using System.Runtime.InteropServices;

namespace org.eclipse.swt.@internal.ole.win32
{
    public class COM : java.lang.Object
    {
        public const int S_OK = 0, S_FALSE = 1, E_NOTIMPL = unchecked((int)0x80004001), E_NOINTERFACE = unchecked((int)0x80004002),
            E_POINTER = unchecked((int)0x80004003), E_FAIL = unchecked((int)0x80004005), E_INVALIDARG = unchecked((int)0x80070057),
            E_OUTOFMEMORY = unchecked((int)0x8007000E), REGDB_E_CLASSNOTREG = unchecked((int)0x80040154),
            STG_E_FILENOTFOUND = unchecked((int)0x80030002), DV_E_FORMATETC = unchecked((int)0x80040064);
        public const int STGM_READ = 0, STGM_WRITE = 1, STGM_READWRITE = 2, STGM_SHARE_EXCLUSIVE = 0x10, STGM_SHARE_DENY_WRITE = 0x20,
            STGM_CREATE = 0x1000, STGM_TRANSACTED = 0x10000, STGM_DIRECT = 0, STGM_DELETEONRELEASE = 0x4000000;
        public const int TYMED_HGLOBAL = 1, TYMED_FILE = 2, TYMED_ISTREAM = 4, TYMED_ISTORAGE = 8, DVASPECT_CONTENT = 1,
            CLSCTX_INPROC_SERVER = 1, CLSCTX_LOCAL_SERVER = 4, CF_TEXT = 1, CF_UNICODETEXT = 13, CF_HDROP = 15;
        public static readonly GUID IIDIUnknown = IIDFromString("{00000000-0000-0000-C000-000000000046}");
        public static readonly GUID IIDIStream = IIDFromString("{0000000C-0000-0000-C000-000000000046}");
        public static readonly GUID IIDIStorage = IIDFromString("{0000000B-0000-0000-C000-000000000046}");
        public static readonly GUID IIDIDataObject = IIDFromString("{0000010E-0000-0000-C000-000000000046}");

        public static GUID IIDFromString(string lpsz)
        {
            System.Guid g;
            if (lpsz == null || !System.Guid.TryParse(lpsz.TrimEnd('\0'), out g)) return null;
            var b = g.ToByteArray();
            var r = new GUID { Data1 = System.BitConverter.ToInt32(b, 0), Data2 = System.BitConverter.ToInt16(b, 4), Data3 = System.BitConverter.ToInt16(b, 6) };
            System.Array.Copy(b, 8, r.Data4, 0, 8);
            return r;
        }

        public static int IIDFromString(char[] lpsz, GUID lpiid)
        {
            var g = IIDFromString(new string(lpsz));
            if (g == null) return E_INVALIDARG;
            lpiid.Data1 = g.Data1; lpiid.Data2 = g.Data2; lpiid.Data3 = g.Data3; lpiid.Data4 = g.Data4;
            return S_OK;
        }

        public static bool IsEqualGUID(GUID rguid1, GUID rguid2) => rguid1 != null && rguid1.equals(rguid2);

        public static int CoCreateInstance(GUID rclsid, long pUnkOuter, int dwClsContext, GUID riid, long[] ppv) => REGDB_E_CLASSNOTREG;

        /// <summary>A new compound file at the path, replacing any file there, open for writing (grfMode is not read).</summary>
        public static int StgCreateDocfile(char[] pwcsName, int grfMode, int reserved, long[] ppstgOpen) =>
            Docfile.open(() => OpenMcdf.RootStorage.Create(path(pwcsName), OpenMcdf.Version.V3, OpenMcdf.StorageModeFlags.None), ppstgOpen);

        /// <summary>The compound file at the path, open for reading (grfMode is not read).</summary>
        public static int StgOpenStorage(char[] pwcsName, long pstgPriority, int grfMode, long snbExclude, int reserved, long[] ppstgOpen) =>
            Docfile.open(() => OpenMcdf.RootStorage.OpenRead(path(pwcsName), OpenMcdf.StorageModeFlags.None), ppstgOpen);

        private static string path(char[] name) => new string(name).TrimEnd('\0');

        public static long SysAllocString(char[] sz)
        {
            if (sz == null) return 0;
            int n = System.Array.IndexOf(sz, '\0');
            return (long)Marshal.StringToBSTR(new string(sz, 0, n < 0 ? sz.Length : n));
        }

        public static void SysFreeString(long bstr)
        {
            if (bstr != 0) Marshal.FreeBSTR((System.IntPtr)bstr);
        }

        public static int SysStringByteLen(long bstr) => bstr == 0 ? 0 : Marshal.ReadInt32((System.IntPtr)(bstr - 4));

        public static void MoveMemory(GUID dst, long src, int size)
        {
            if (src == 0) return;
            var b = new byte[16];
            Marshal.Copy((System.IntPtr)src, b, 0, 16);
            dst.Data1 = System.BitConverter.ToInt32(b, 0); dst.Data2 = System.BitConverter.ToInt16(b, 4); dst.Data3 = System.BitConverter.ToInt16(b, 6);
            System.Array.Copy(b, 8, dst.Data4, 0, 8);
        }

        /// <summary>Copies a STATSTG to memory (pwcsName, type, cbSize at their Win64 offsets).</summary>
        public static void MoveMemory(long dst, STATSTG src, int size)
        {
            if (dst == 0) return;
            Marshal.WriteInt64((System.IntPtr)dst, 0, src.pwcsName);
            Marshal.WriteInt32((System.IntPtr)dst, 8, src.type);
            Marshal.WriteInt64((System.IntPtr)dst, 16, src.cbSize);
        }

        public static void MoveMemory(STATSTG dst, long src, int size)
        {
            if (src == 0) return;
            dst.pwcsName = Marshal.ReadInt64((System.IntPtr)src, 0);
            dst.type = Marshal.ReadInt32((System.IntPtr)src, 8);
            dst.cbSize = Marshal.ReadInt64((System.IntPtr)src, 16);
        }

        public static int VtblCall(int fnNumber, long ppVtbl, long arg0, int arg1, long[] arg2) => COMObject.call(fnNumber, ppVtbl, arg0, arg1);
        public static int VtblCall(int fnNumber, long ppVtbl, long arg0, long arg1) => COMObject.call(fnNumber, ppVtbl, arg0, arg1);
    }
}
