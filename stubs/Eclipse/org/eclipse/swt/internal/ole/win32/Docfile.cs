// Helper of the Eclipse stand-in (no SWT type): OLE's compound files ("docfiles", structured storage) on OpenMcdf: a
// storage, its streams and its element list as COM objects here (COMObject), their calls at the vtable slots of
// IStorage, IStream and IEnumSTATSTG. A root storage's file is written and closed when its last reference goes.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using org.eclipse.swt.@internal.win32;

namespace org.eclipse.swt.@internal.ole.win32
{
    internal static class Docfile
    {
        // Runs a storage call; a missing element or a file that can't be had answers as OLE does.
        private static long run(Func<long> call)
        {
            try { return call(); }
            catch (System.IO.FileNotFoundException) { return COM.STG_E_FILENOTFOUND; }
            catch (System.IO.DirectoryNotFoundException) { return COM.STG_E_FILENOTFOUND; }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is FormatException) { return COM.E_FAIL; }
        }

        // A file's storage: the root storage opened or created as OpenMcdf reads it, its address in ppstg.
        internal static int open(Func<OpenMcdf.RootStorage> open, long[] ppstg) =>
            (int)run(() => { ppstg[0] = new Storage(open()).getAddress(); return COM.S_OK; });

        // Writes a STATSTG (name, type 1 storage or 2 stream, size) at the address; the name in global memory (the
        // product reads its length with GlobalSize and frees it with CoTaskMemFree), none for STATFLAG_NONAME (1).
        private static void stat(long at, string name, OpenMcdf.EntryType type, long size, bool noName)
        {
            long text = 0;
            if (!noName)
            {
                text = OS.GlobalAlloc(OS.GMEM_ZEROINIT, (name.Length + 1) * 2);
                Marshal.Copy(name.ToCharArray(), 0, (IntPtr)text, name.Length);
            }
            COM.MoveMemory(at, new STATSTG { pwcsName = text, type = type == OpenMcdf.EntryType.Storage ? 1 : 2, cbSize = size }, STATSTG.@sizeof);
        }

        // A COM object released when its last reference goes.
        internal abstract class Counted : COMObject
        {
            private int refs = 1;

            protected Counted() : base(new int[18]) { }

            protected abstract void close();

            public override long method2(long[] args)
            {
                if (--refs == 0)
                {
                    close();
                    dispose();
                }
                return refs;
            }
        }

        // IStorage: OpenStream (slot 4), CopyTo (7), EnumElements (11).
        internal sealed class Storage : Counted
        {
            internal readonly OpenMcdf.Storage storage;

            internal Storage(OpenMcdf.Storage storage) { this.storage = storage; }

            protected override void close() => (storage as OpenMcdf.RootStorage)?.Dispose();

            // OpenStream(pwcsName, reserved1, grfMode, reserved2, ppstm)
            public override long method4(long[] args) => run(() =>
            {
                Marshal.WriteInt64((IntPtr)args[4], new Stream(storage.OpenStream(Marshal.PtrToStringUni((IntPtr)args[0]))).getAddress());
                return COM.S_OK;
            });

            // CopyTo(ciidExclude, rgiidExclude, snbExclude, pstgDest): every element into the destination storage.
            public override long method7(long[] args)
            {
                if (!(find(args[3]) is Storage dest)) return COM.E_POINTER;
                return run(() => { storage.CopyTo(dest.storage); return COM.S_OK; });
            }

            // EnumElements(reserved1, reserved2, reserved3, ppenum)
            public override long method11(long[] args)
            {
                Marshal.WriteInt64((IntPtr)args[3], new Elements(storage.EnumerateEntries().ToArray()).getAddress());
                return COM.S_OK;
            }
        }

        // IStream: Read (slot 3), Stat (12).
        private sealed class Stream : Counted
        {
            private readonly OpenMcdf.CfbStream stream;

            internal Stream(OpenMcdf.CfbStream stream) { this.stream = stream; }

            protected override void close() => stream.Dispose();

            // Read(pv, cb, pcbRead): at most cb bytes into pv, their count at pcbRead (none at the end, still S_OK).
            public override long method3(long[] args)
            {
                var bytes = new byte[(int)args[1]];
                int read = stream.Read(bytes, 0, bytes.Length);
                Marshal.Copy(bytes, 0, (IntPtr)args[0], read);
                if (args[2] != 0) Marshal.WriteInt32((IntPtr)args[2], read);
                return COM.S_OK;
            }

            // Stat(pstatstg, grfStatFlag)
            public override long method12(long[] args)
            {
                stat(args[0], stream.EntryInfo.Name, OpenMcdf.EntryType.Stream, stream.Length, (args[1] & 1) != 0);
                return COM.S_OK;
            }
        }

        // IEnumSTATSTG: Next (slot 3), as IEnumSTATSTG.Next hands it on: (rgelt, celt, pceltFetched).
        private sealed class Elements : Counted
        {
            private readonly OpenMcdf.EntryInfo[] entries;
            private int next;

            internal Elements(OpenMcdf.EntryInfo[] entries) { this.entries = entries; }

            protected override void close() { }

            public override long method3(long[] args)
            {
                int n = 0;
                for (; n < args[1] && next < entries.Length; n++, next++)
                    stat(args[0] + n * STATSTG.@sizeof, entries[next].Name, entries[next].Type, entries[next].Length, false);
                if (args[2] != 0) Marshal.WriteInt32((IntPtr)args[2], n);
                return n == args[1] ? COM.S_OK : COM.S_FALSE;
            }
        }
    }
}
