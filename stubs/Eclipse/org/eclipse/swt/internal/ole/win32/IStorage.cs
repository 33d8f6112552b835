// Stand-in for org.eclipse.swt.internal.ole.win32.IStorage (COM structured storage pointer; see IUnknown): the calls
// go to the storage's COM object here (Docfile, or a dragged storage handed on by OleProxy).
using System.Runtime.InteropServices;

namespace org.eclipse.swt.@internal.ole.win32
{
    public class IStorage : IUnknown
    {
        public IStorage(long address) : base(address) { }

        /// <summary>Exclusions are not handed on (the product gives none).</summary>
        public virtual int CopyTo(int ciidExclude, GUID rgiidExclude, string[] snbExclude, long pstgDest) => COMObject.call(7, address, ciidExclude, 0, 0, pstgDest);

        public virtual int EnumElements(int reserved1, long reserved2, int reserved3, long[] ppenum) => callWithOut(11, ppenum, reserved1, reserved2, reserved3);

        public virtual int OpenStream(string pwcsName, long reserved1, int grfMode, int reserved2, long[] ppStm)
        {
            long name = (long)Marshal.StringToHGlobalUni(pwcsName);
            try { return callWithOut(4, ppStm, name, reserved1, grfMode, reserved2); }
            finally { Marshal.FreeHGlobal((System.IntPtr)name); }
        }

        // Calls the slot with the arguments and a pointer's place after them, read back into result.
        private int callWithOut(int index, long[] result, params long[] args)
        {
            long at = (long)Marshal.AllocHGlobal(8);
            try
            {
                Marshal.WriteInt64((System.IntPtr)at, 0);
                var all = new long[args.Length + 1];
                args.CopyTo(all, 0);
                all[args.Length] = at;
                int hr = COMObject.call(index, address, all);
                result[0] = Marshal.ReadInt64((System.IntPtr)at);
                return hr;
            }
            finally { Marshal.FreeHGlobal((System.IntPtr)at); }
        }
    }
}
