// Helper of the Outlook stand-in (no Outlook type): what Outlook hands to the system's drag when items are dragged out of
// its explorer (an OLE data object): the items as files, one "<subject>.msg" each, named in FileGroupDescriptor(W) (global
// memory) and given by index in FileContents as a structured storage (a COM IStorage): the message file SaveAs(olMSG)
// writes (see MsgFile), opened as a storage.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Com = System.Runtime.InteropServices.ComTypes;

namespace Microsoft.Office.Interop.Outlook
{
    public class DragData : Com.IDataObject
    {
        private const int DV_E_FORMATETC = unchecked((int)0x80040064);
        private static readonly short Ansi = Register("FileGroupDescriptor"), Wide = Register("FileGroupDescriptorW"), Contents = Register("FileContents");
        private readonly string[] _names;
        private readonly byte[][] _files;

        internal DragData(OlItemClass[] items)
        {
            _names = items.Select(i => new string((i.Subject ?? "").Where(c => c >= ' ' && "\\/:*?\"<>|".IndexOf(c) < 0).ToArray()).Trim())
                .Select(n => (n.Length == 0 ? "Untitled" : n) + ".msg").ToArray();
            _files = items.Select(MsgFile.ToBytes).ToArray();
        }

        public Com.IEnumFORMATETC EnumFormatEtc(Com.DATADIR direction) => new Formats(new[]
        {
            Format(Ansi, Com.TYMED.TYMED_HGLOBAL, -1), Format(Wide, Com.TYMED.TYMED_HGLOBAL, -1), Format(Contents, Com.TYMED.TYMED_ISTORAGE, -1)
        }, 0);

        public int QueryGetData(ref Com.FORMATETC format) =>
            (format.cfFormat == Ansi || format.cfFormat == Wide) && (format.tymed & Com.TYMED.TYMED_HGLOBAL) != 0
            || format.cfFormat == Contents && (format.tymed & Com.TYMED.TYMED_ISTORAGE) != 0 && format.lindex >= 0 && format.lindex < _files.Length ? 0 : DV_E_FORMATETC;

        /// <summary>The descriptors (a count, then a FILEDESCRIPTOR of 332 bytes, or 592 wide, per file: flags, name; no size,
        /// a storage has none) in global memory the receiver frees; an item's contents as a storage.</summary>
        public void GetData(ref Com.FORMATETC format, out Com.STGMEDIUM medium)
        {
            if (QueryGetData(ref format) != 0) throw new COMException("Format not offered.", DV_E_FORMATETC);
            medium = new Com.STGMEDIUM();
            if (format.cfFormat == Contents)
            {
                medium.tymed = Com.TYMED.TYMED_ISTORAGE;
                medium.unionmember = Marshal.GetComInterfaceForObject(new Storage(OpenMcdf.RootStorage.Open(new System.IO.MemoryStream(_files[format.lindex]))), typeof(IStorage));
                return;
            }
            bool wide = format.cfFormat == Wide;
            var bytes = new byte[4 + _files.Length * (wide ? 592 : 332)];
            BitConverter.GetBytes(_files.Length).CopyTo(bytes, 0);
            for (int i = 0, at = 4; i < _files.Length; i++, at += wide ? 592 : 332)
            {
                byte[] name = (wide ? Encoding.Unicode : Encoding.Default).GetBytes(_names[i]);
                Array.Copy(name, 0, bytes, at + 72, Math.Min(name.Length, wide ? 518 : 259));
            }
            medium.tymed = Com.TYMED.TYMED_HGLOBAL;
            medium.unionmember = GlobalAlloc(0, (UIntPtr)bytes.Length);
            Marshal.Copy(bytes, 0, GlobalLock(medium.unionmember), bytes.Length);
            GlobalUnlock(medium.unionmember);
        }

        public void GetDataHere(ref Com.FORMATETC format, ref Com.STGMEDIUM medium) => throw new COMException("", DV_E_FORMATETC);
        public int GetCanonicalFormatEtc(ref Com.FORMATETC formatIn, out Com.FORMATETC formatOut) { formatOut = formatIn; return DV_E_FORMATETC; }
        public void SetData(ref Com.FORMATETC formatIn, ref Com.STGMEDIUM medium, bool release) => throw new NotSupportedException();
        public int DAdvise(ref Com.FORMATETC pFormatetc, Com.ADVF advf, Com.IAdviseSink adviseSink, out int connection) => throw new NotSupportedException();
        public void DUnadvise(int connection) => throw new NotSupportedException();
        public int EnumDAdvise(out Com.IEnumSTATDATA enumAdvise) => throw new NotSupportedException();

        private static Com.FORMATETC Format(short id, Com.TYMED tymed, int index) =>
            new Com.FORMATETC { cfFormat = id, dwAspect = Com.DVASPECT.DVASPECT_CONTENT, lindex = index, tymed = tymed };

        private static short Register(string name) => unchecked((short)RegisterClipboardFormatW(name));

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegisterClipboardFormatW(string name);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalAlloc(int flags, UIntPtr bytes);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr mem);
        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr mem);

        // The formats offered, one at a time.
        private sealed class Formats : Com.IEnumFORMATETC
        {
            private readonly Com.FORMATETC[] _all;
            private int _next;

            internal Formats(Com.FORMATETC[] all, int next) { _all = all; _next = next; }

            public int Next(int celt, Com.FORMATETC[] rgelt, int[] pceltFetched)
            {
                int n = 0;
                for (; n < celt && _next < _all.Length; n++) rgelt[n] = _all[_next++];
                if (pceltFetched != null && pceltFetched.Length > 0) pceltFetched[0] = n;
                return n == celt ? 0 : 1;
            }

            public int Skip(int celt) { _next = Math.Min(_all.Length, _next + celt); return _next < _all.Length ? 0 : 1; }
            public int Reset() { _next = 0; return 0; }
            public void Clone(out Com.IEnumFORMATETC newEnum) => newEnum = new Formats(_all, _next);
        }

        // COM's IStorage as far as it is called: OpenStream (slot 4) and EnumElements (11); the others keep their slots.
        [ComVisible(true), Guid("0000000B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IStorage
        {
            void CreateStream();
            [PreserveSig] int OpenStream([MarshalAs(UnmanagedType.LPWStr)] string name, IntPtr reserved1, int mode, int reserved2, out Com.IStream stream);
            void CreateStorage(); void OpenStorage(); void CopyTo(); void MoveElementTo(); void Commit(); void Revert();
            [PreserveSig] int EnumElements(int reserved1, IntPtr reserved2, int reserved3, out IEnumSTATSTG elements);
        }

        // COM's IEnumSTATSTG: Next (slot 3), an element at a time.
        [ComVisible(true), Guid("0000000D-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IEnumSTATSTG
        {
            [PreserveSig] int Next(int count, out Com.STATSTG element, out int fetched);
        }

        // An item's message file as a storage; a stream is read from the start when opened.
        private sealed class Storage : IStorage
        {
            private const int STG_E_FILENOTFOUND = unchecked((int)0x80030002);
            private readonly OpenMcdf.Storage _storage;

            internal Storage(OpenMcdf.Storage storage) { _storage = storage; }

            public int OpenStream(string name, IntPtr reserved1, int mode, int reserved2, out Com.IStream stream)
            {
                stream = null;
                if (!_storage.TryOpenStream(name, out var found)) return STG_E_FILENOTFOUND;
                using (found)
                using (var bytes = new System.IO.MemoryStream())
                {
                    found.CopyTo(bytes);
                    stream = new Stream(bytes.ToArray());
                }
                return 0;
            }

            public int EnumElements(int reserved1, IntPtr reserved2, int reserved3, out IEnumSTATSTG elements)
            {
                elements = new Elements(_storage.EnumerateEntries().ToArray());
                return 0;
            }

            void IStorage.CreateStream() => throw new NotSupportedException();
            void IStorage.CreateStorage() => throw new NotSupportedException();
            void IStorage.OpenStorage() => throw new NotSupportedException();
            void IStorage.CopyTo() => throw new NotSupportedException();
            void IStorage.MoveElementTo() => throw new NotSupportedException();
            void IStorage.Commit() => throw new NotSupportedException();
            void IStorage.Revert() => throw new NotSupportedException();
        }

        // A storage's elements (type 1 a storage, 2 a stream), one at a time.
        private sealed class Elements : IEnumSTATSTG
        {
            private readonly OpenMcdf.EntryInfo[] _all;
            private int _next;

            internal Elements(OpenMcdf.EntryInfo[] all) { _all = all; }

            public int Next(int count, out Com.STATSTG element, out int fetched)
            {
                element = default;
                fetched = _next < _all.Length ? 1 : 0;
                if (fetched == 0) return 1;
                element.pwcsName = _all[_next].Name;
                element.type = _all[_next].Type == OpenMcdf.EntryType.Storage ? 1 : 2;
                element.cbSize = _all[_next++].Length;
                return 0;
            }
        }

        // An item's contents, read from the start.
        private sealed class Stream : Com.IStream
        {
            private readonly byte[] _bytes;
            private long _at;

            internal Stream(byte[] bytes) { _bytes = bytes; }

            public void Read(byte[] pv, int cb, IntPtr pcbRead)
            {
                int n = (int)Math.Max(0, Math.Min(cb, _bytes.Length - _at));
                Array.Copy(_bytes, _at, pv, 0, n);
                _at += n;
                if (pcbRead != IntPtr.Zero) Marshal.WriteInt32(pcbRead, n);
            }

            public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition) => throw new NotSupportedException();
            public void Stat(out Com.STATSTG pstatstg, int grfStatFlag) => throw new NotSupportedException();
            public void Write(byte[] pv, int cb, IntPtr pcbWritten) => throw new NotSupportedException();
            public void SetSize(long libNewSize) => throw new NotSupportedException();
            public void CopyTo(Com.IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) => throw new NotSupportedException();
            public void Commit(int grfCommitFlags) => throw new NotSupportedException();
            public void Revert() => throw new NotSupportedException();
            public void LockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();
            public void UnlockRegion(long libOffset, long cb, int dwLockType) => throw new NotSupportedException();
            public void Clone(out Com.IStream ppstm) => throw new NotSupportedException();
        }
    }
}
