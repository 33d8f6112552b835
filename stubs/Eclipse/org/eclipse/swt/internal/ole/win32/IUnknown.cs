// Stand-in for org.eclipse.swt.internal.ole.win32.IUnknown (a COM interface pointer; calls reach only objects made in
// this process, anything else answers E_NOTIMPL).
namespace org.eclipse.swt.@internal.ole.win32
{
    public class IUnknown : java.lang.Object
    {
        protected internal long address;

        public IUnknown(long address) { this.address = address; }

        public virtual long getAddress() => address;

        public virtual int QueryInterface(GUID riid, long[] ppvObject) => COM.E_NOINTERFACE;

        public virtual int AddRef() => COMObject.call(1, address);

        public virtual int Release() => COMObject.call(2, address);

        /// <summary>Calls vtable slot index with a pointer argument and an int out-parameter (read back into the array).</summary>
        internal int callWithCount(int index, long pointer, int count, int[] outCount)
        {
            long mem = System.Runtime.InteropServices.Marshal.AllocHGlobal(4).ToInt64();
            try
            {
                System.Runtime.InteropServices.Marshal.WriteInt32((System.IntPtr)mem, 0);
                int hr = COMObject.call(index, address, pointer, count, mem);
                if (outCount != null && outCount.Length > 0) outCount[0] = System.Runtime.InteropServices.Marshal.ReadInt32((System.IntPtr)mem);
                return hr;
            }
            finally { System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)mem); }
        }
    }
}
