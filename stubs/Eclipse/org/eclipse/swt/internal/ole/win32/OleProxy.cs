// Helper of the Eclipse stand-in (no SWT type): what OLE does between a drag's source in another program and a drop
// target here. The source's data object (a COM object of .NET's interop) is known by its COM address; its formats are
// listed as SWT lists them for its transfers, and its data is fetched in the format asked: a global memory medium is
// copied into this program's memory, a stream medium is handed on as a stream here (a COMObject whose IStream calls go
// to the source's stream), a storage medium as a storage here (its streams copied into a compound file in memory).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using org.eclipse.swt.dnd;
using org.eclipse.swt.@internal.win32;
using Com = System.Runtime.InteropServices.ComTypes;

namespace org.eclipse.swt.@internal.ole.win32
{
    internal static class OleProxy
    {
        // The formats the data object offers (IDataObject.EnumFormatEtc), each with the data object's address.
        internal static TransferData[] Formats(Com.IDataObject data)
        {
            long address = (long)Marshal.GetIUnknownForObject(data);
            var formats = new List<TransferData>();
            Com.IEnumFORMATETC e = data.EnumFormatEtc(Com.DATADIR.DATADIR_GET);
            var one = new Com.FORMATETC[1];
            var fetched = new int[1];
            while (e.Next(1, one, fetched) == COM.S_OK && fetched[0] == 1)
                formats.Add(new TransferData
                {
                    type = one[0].cfFormat & 0xFFFF, pIDataObject = address,
                    formatetc = new FORMATETC { cfFormat = one[0].cfFormat & 0xFFFF, dwAspect = (int)one[0].dwAspect, lindex = one[0].lindex, tymed = (int)one[0].tymed }
                });
            return formats.ToArray();
        }

        // IDataObject.GetData on the data object at the address (none there: the format is refused).
        internal static int GetData(long address, FORMATETC format, STGMEDIUM medium)
        {
            var data = address == 0 ? null : Marshal.GetObjectForIUnknown((IntPtr)address) as Com.IDataObject;
            if (data == null) return COM.DV_E_FORMATETC;
            var asked = new Com.FORMATETC { cfFormat = (short)format.cfFormat, dwAspect = (Com.DVASPECT)format.dwAspect, lindex = format.lindex, tymed = (Com.TYMED)format.tymed };
            Com.STGMEDIUM got;
            try { data.GetData(ref asked, out got); }
            catch (COMException e) { return e.ErrorCode; }
            medium.tymed = (int)got.tymed;
            medium.pUnkForRelease = 0;
            if (got.tymed == Com.TYMED.TYMED_HGLOBAL)
            {
                int size = (int)GlobalSize(got.unionmember);
                var bytes = new byte[size];
                Marshal.Copy(GlobalLock(got.unionmember), bytes, 0, size);
                GlobalUnlock(got.unionmember);
                GlobalFree(got.unionmember);
                medium.unionField = OS.GlobalAlloc(OS.GMEM_MOVEABLE, size);
                OS.MoveMemory(OS.GlobalLock(medium.unionField), bytes, size);
                return COM.S_OK;
            }
            if (got.tymed == Com.TYMED.TYMED_ISTREAM)
            {
                var stream = (Com.IStream)Marshal.GetObjectForIUnknown(got.unionmember);
                Marshal.Release(got.unionmember);
                medium.unionField = new Stream(stream).getAddress();
                return COM.S_OK;
            }
            if (got.tymed == Com.TYMED.TYMED_ISTORAGE)
            {
                var copy = OpenMcdf.RootStorage.CreateInMemory(OpenMcdf.Version.V3, OpenMcdf.StorageModeFlags.None);
                try { pull(got.unionmember, copy); }
                catch (COMException e) { copy.Dispose(); return e.ErrorCode; }
                finally { Marshal.Release(got.unionmember); }
                medium.unionField = new Docfile.Storage(copy).getAddress();
                return COM.S_OK;
            }
            return COM.DV_E_FORMATETC;
        }

        private delegate int EnumElements(IntPtr self, int reserved1, IntPtr reserved2, int reserved3, out IntPtr elements);
        private delegate int Next(IntPtr self, int count, out Com.STATSTG element, out int fetched);
        private delegate int OpenStream(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string name, IntPtr reserved1, int mode, int reserved2, out IntPtr stream);

        // The method at a slot of a COM object's vtable.
        private static T slot<T>(IntPtr com, int index) => Marshal.GetDelegateForFunctionPointer<T>(Marshal.ReadIntPtr(Marshal.ReadIntPtr(com), index * IntPtr.Size));

        // The source's streams, listed by its IStorage.EnumElements (slot 11) and IEnumSTATSTG.Next (3), opened by
        // IStorage.OpenStream (4) and read, into the storage here (a dragged message's storage holds streams).
        private static void pull(IntPtr source, OpenMcdf.Storage into)
        {
            Marshal.ThrowExceptionForHR(slot<EnumElements>(source, 11)(source, 0, IntPtr.Zero, 0, out IntPtr list));
            try
            {
                while (slot<Next>(list, 3)(list, 1, out Com.STATSTG element, out int fetched) == COM.S_OK && fetched == 1)
                {
                    if (element.type != 2) continue;
                    Marshal.ThrowExceptionForHR(slot<OpenStream>(source, 4)(source, element.pwcsName, IntPtr.Zero, COM.STGM_SHARE_EXCLUSIVE, 0, out IntPtr found));
                    var stream = (Com.IStream)Marshal.GetObjectForIUnknown(found);
                    Marshal.Release(found);
                    using (var to = into.CreateStream(element.pwcsName))
                    {
                        var bytes = new byte[4096];
                        IntPtr read = Marshal.AllocHGlobal(4);
                        try
                        {
                            int n;
                            do
                            {
                                stream.Read(bytes, bytes.Length, read);
                                to.Write(bytes, 0, n = Marshal.ReadInt32(read));
                            } while (n > 0);
                        }
                        finally { Marshal.FreeHGlobal(read); }
                    }
                }
            }
            finally { Marshal.Release(list); }
        }

        [DllImport("kernel32.dll")]
        private static extern UIntPtr GlobalSize(IntPtr mem);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalLock(IntPtr mem);
        [DllImport("kernel32.dll")]
        private static extern bool GlobalUnlock(IntPtr mem);
        [DllImport("kernel32.dll")]
        private static extern IntPtr GlobalFree(IntPtr mem);

        // The source's stream as a stream here: Release and Read (IStream's slots 2 and 3).
        private sealed class Stream : COMObject
        {
            private readonly Com.IStream _source;
            private int _refs = 1;

            internal Stream(Com.IStream source) : base(new int[14]) { _source = source; }

            public override long method2(long[] args)
            {
                if (--_refs == 0) dispose();
                return _refs;
            }

            // Read(pv, cb, pcbRead): at most cb bytes into pv, their count at pcbRead; S_FALSE when none are left.
            public override long method3(long[] args)
            {
                var bytes = new byte[(int)args[1]];
                try { _source.Read(bytes, bytes.Length, (IntPtr)args[2]); }
                catch (COMException e) { return e.ErrorCode; }
                int read = Marshal.ReadInt32((IntPtr)args[2]);
                Marshal.Copy(bytes, 0, (IntPtr)args[0], read);
                return read > 0 ? COM.S_OK : COM.S_FALSE;
            }
        }
    }
}
